/*
 * Passes hue around a colour picker: a new colour's hue is sent to this object's SetDragPoint as a
 * vector's x, and a drag's x is broadcast to the parent's whole hierarchy as SetHue.
 */
using UnityEngine;

public class ColorHuePicker: MonoBehaviour {
    //Message to SatValBrightPicker that the hue has been updated
    void SetColor(HSBColor color) {
        SendMessage("SetDragPoint", new Vector3(color.h,0,0));
    }
    
    //Message to parent color picker
    //The methods SendMessage is a way to call a method are transfer data to another gameobject
    //Here you transfer Hue value in Vector3 form. Because when we call SetDragPoint from HueDragHandle
    //we give vector3
    void OnDrag(Vector3 point) {
        transform.parent.BroadcastMessage("SetHue",point.x);
    }
}
