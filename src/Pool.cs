/*
 * Keeps a fixed-size array of inactive copies of one prefab and hands them out by activating the
 * first inactive one. CreatePool must run before GetObject.
 */
using UnityEngine;

public class Pool : MonoBehaviour
{

    private GameObject[] ObjectPool;
    private GameObject ObjectToPool; 
    public void CreatePool(GameObject ObjectToPool, int numberOfObjects){
        ObjectPool = new GameObject[numberOfObjects];
        this.ObjectToPool = ObjectToPool;

        for (int i = 0; i < ObjectPool.Length; i++)
        {
            ObjectPool[i] = Instantiate(ObjectToPool) as GameObject;
            ObjectPool[i].SetActive(false);
        }
    }

    public GameObject GetObject(){
        for (int i = 0; i < ObjectPool.Length; i++){ 
            // An entry destroyed elsewhere reads as false here. It is refilled with a new inactive
            // copy, but the scan moves on, so that copy is handed out on a later call.
            if(ObjectPool[i]){
                if(!ObjectPool[i].activeSelf){
                    ObjectPool[i].SetActive(true);
                    return ObjectPool[i];
                }
            }else{
                ObjectPool[i] = Instantiate(ObjectToPool) as GameObject;
                ObjectPool[i].SetActive(false);
            }
        }
        // Reached when no live entry was inactive; the array never grows.
        return null; 
    }
}
