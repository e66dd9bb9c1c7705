/*
 * Plays one random clip on every child's Animation when the object wakes, dance_1 to dance_3,
 * since the integer Random.Range excludes its maximum.
 */
using UnityEngine;

public class DancingGirlsManager : MonoBehaviour
{
    void Awake()
    {
        startDancing();
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    public void startDancing()
    {
        int danceNo = Random.Range(1, 4);
        for(int i=0;i<this.transform.childCount;i++)
        {
            GameObject cheerling = this.transform.GetChild(i).gameObject;
            cheerling.GetComponent<Animation>().Play("dance_"+danceNo);
        }
    }
}
