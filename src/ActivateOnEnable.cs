/*
 * Calls OpenCloseObjectAnimation on the assigned EasyTween once, at the end of the first frame
 * after Start.
 */
using System.Collections;
using UnityEngine;

public class ActivateOnEnable : MonoBehaviour
{
    public EasyTween EasyTweenStart;
    IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();
        EasyTweenStart.OpenCloseObjectAnimation();
    }
}
