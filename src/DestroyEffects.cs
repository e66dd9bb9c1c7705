/*
 * Removes its own GameObject five seconds after it starts, so spawned effects clean themselves up.
 */
using UnityEngine;

public class DestroyEffects : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Invoke("DestroyMe", 5);
    }
    void DestroyMe()
    {
        Destroy(gameObject);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
