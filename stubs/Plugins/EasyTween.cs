// Stand-in for the EasyTween UI-animation plug-in: OpenCloseObjectAnimation opens or closes the
// object it animates (rectTransform, here the GameObject itself) by switching it active or
// inactive; no tween is played.
using UnityEngine;

public class EasyTween : MonoBehaviour
{
    public GameObject rectTransform;

    public void OpenCloseObjectAnimation()
    {
        if (rectTransform == null)
        {
            Debug.LogWarning("EasyTween on '" + name + "' has no rectTransform to open or close.");
            return;
        }
        rectTransform.SetActive(!rectTransform.activeSelf);
    }
}
