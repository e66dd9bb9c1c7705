/*
 * Shows the last colour from OnColorChange as a hex label beside the main camera's centre, redrawn
 * every GUI pass.
 */
using UnityEngine;

public class ExampleColorReceiver: MonoBehaviour {
    Color color;
    void OnColorChange(HSBColor color) {
        this.color = color.ToColor();
    }
    
    void OnGUI() {
        Rect camRect = Camera.main.pixelRect;
        
        Rect forePosition = new Rect(
                                     (camRect.center.x + camRect.height/6) + 50,
                                     camRect.center.y,
                                     100,
                                     100);
        GUI.Label(forePosition,"#"+ToHex(color.r)+ToHex(color.g)+ToHex(color.b));
    }
    
    string ToHex(float n) {
        // Truncates n*255 and pads to two hex digits: 0.5 gives 127, "7F"; 0.02 gives 5, "05".
        return ((int)(n*255)).ToString("X").PadLeft(2,'0');
    }
}
