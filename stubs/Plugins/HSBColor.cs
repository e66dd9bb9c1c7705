// Stand-in for the HSBColor colour-picker helper: hue, saturation, brightness and alpha in 0..1,
// with ToColor converting to RGB by the hue-sector formula.
using System;
using UnityEngine;

public struct HSBColor
{
    public float h;
    public float s;
    public float b;
    public float a;

    public HSBColor(float h, float s, float b, float a = 1f)
    {
        this.h = h;
        this.s = s;
        this.b = b;
        this.a = a;
    }

    public Color ToColor()
    {
        float value = Mathf.Clamp01(b);
        float saturation = Mathf.Clamp01(s);
        if (saturation <= 0f)
        {
            return new Color(value, value, value, a);
        }
        float hue = h - (float)Math.Floor(h);
        float sector = hue * 6f;
        int index = (int)Math.Floor(sector) % 6;
        float fraction = sector - (float)Math.Floor(sector);
        float p = value * (1f - saturation);
        float q = value * (1f - saturation * fraction);
        float t = value * (1f - saturation * (1f - fraction));
        switch (index)
        {
            case 0:
                return new Color(value, t, p, a);
            case 1:
                return new Color(q, value, p, a);
            case 2:
                return new Color(p, value, t, a);
            case 3:
                return new Color(p, q, value, a);
            case 4:
                return new Color(t, p, value, a);
            default:
                return new Color(value, p, q, a);
        }
    }
}
