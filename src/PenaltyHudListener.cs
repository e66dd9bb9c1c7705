/*
 * Turns a penalty swipe into a shot: press records the touch point, release pushes the ball along
 * -z minus the swipe.
 */
using UnityEngine;
using ControlFreak2;
public class PenaltyHudListener : MonoBehaviour
{
    public Vector3 initialTouch;
    public Vector3 finalTouch;

    public Rigidbody ball;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void buttonPressed()
    {
        Debug.Log("it:" + initialTouch);
        initialTouch = CF2Input.mousePosition;
    }

    public void buttonReleased()
    {
        finalTouch = CF2Input.mousePosition;
        Vector3 differeceOfTouch = finalTouch - initialTouch;
        Debug.Log("it:" + initialTouch);
        Debug.Log("ft:" + finalTouch);
        Debug.Log("df:" + differeceOfTouch);
        // Swiping from (100,200) to (300,500) gives a delta of (200,300,0) and a force of
        // (-200,-300,-5000).
        ball.AddForce((Vector3.forward * -5000) - differeceOfTouch);
        Debug.Log("bv:" + ball.velocity);
    }
}
