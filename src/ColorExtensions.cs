/*
 * Scales a colour's lightness by converting RGB to HSL, multiplying L, and converting back, with
 * HueToChannel rebuilding each channel from a shifted hue.
 */
using UnityEngine;

/// <summary>
/// Helpers on Color.
/// </summary>
public static class ColorExtensions
{
    /// <summary>
    /// The same hue and saturation with the lightness multiplied by factor: above 1 is lighter,
    /// below 1 darker, 1 leaves the colour as it is. Alpha is kept.
    /// </summary>
    public static Color ChangeLightness(this Color color, float factor)
    {
        // For pure red (1,0,0), max is 1 and min is 0, so lightness is 0.5.
        float max = System.Math.Max(color.r, System.Math.Max(color.g, color.b));
        float min = System.Math.Min(color.r, System.Math.Min(color.g, color.b));
        float lightness = (max + min) / 2f;
        float hue = 0f;
        float saturation = 0f;
        // Equal channels mean grey, so hue and saturation stay 0 and the grey return below is
        // used.
        if (max > min)
        {
            float delta = max - min;
            saturation = lightness > 0.5f ? delta / (2f - max - min) : delta / (max + min);
            if (max == color.r)
            {
                // Adding 6 when blue exceeds green keeps hue non-negative, so dividing by 6 lands
                // it in 0..1.
                hue = (color.g - color.b) / delta + (color.g < color.b ? 6f : 0f);
            }
            else if (max == color.g)
            {
                hue = (color.b - color.r) / delta + 2f;
            }
            else
            {
                hue = (color.r - color.g) / delta + 4f;
            }
            hue /= 6f;
        }

        // Clamping keeps lightness in 0..1; for example, 0.8 times 2 becomes 1, which is white.
        lightness = Mathf.Clamp01(lightness * factor);
        if (saturation == 0f)
        {
            return new Color(lightness, lightness, lightness, color.a);
        }

        float q = lightness < 0.5f ? lightness * (1f + saturation) : lightness + saturation - lightness * saturation;
        float p = 2f * lightness - q;
        // Red, green and blue sample the hue shifted by +1/3, 0 and -1/3.
        return new Color(HueToChannel(p, q, hue + 1f / 3f), HueToChannel(p, q, hue), HueToChannel(p, q, hue - 1f / 3f), color.a);
    }

    private static float HueToChannel(float p, float q, float t)
    {
        // Wraps the shifted hue back into 0..1.
        if (t < 0f)
        {
            t += 1f;
        }
        if (t > 1f)
        {
            t -= 1f;
        }
        if (t < 1f / 6f)
        {
            return p + (q - p) * 6f * t;
        }
        if (t < 1f / 2f)
        {
            return q;
        }
        if (t < 2f / 3f)
        {
            return p + (q - p) * (2f / 3f - t) * 6f;
        }
        return p;
    }
}
