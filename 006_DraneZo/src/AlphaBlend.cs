/*
 * Adjusts a colour over three Execute calls on the same EvalStack, returning false until the final
 * call. A starter instance with no components converts the current colour and pushes a new
 * AlphaBlend holding the result. That new instance then reads alpha, then blackLevel, and finally
 * pushes its adjusted components.
 */
using System;

[Serializable]
internal sealed class AlphaBlend : ActionRegistry3
{
    private float[] components;
    private float alpha;
    private float blackLevel;

    /// <summary>
    /// -1 marks alpha and blackLevel as not yet read; Execute uses alpha &lt; 0 to choose its
    /// second step.
    /// </summary>
    private AlphaBlend(float[] a)
    {
        components = a;
        alpha = -1f;
        blackLevel = -1f;
    }

    public override string GetName()
    {
        return StringTable5.Lookup(-845033061);
    }

    public override bool Execute(EvalStack a)
    {
        if (components == null)
        {
            float[] array = ColorConvert.ConvertFromRgb(StringTable5.Lookup(-844685094), ColorConvert.ToNormalizedRgb(a.__n9ceaa4ac80af10b144b7e2f3().dgzo()));
            a.__nabea2c66d3e909f4f17241a1().__n6759cbaf1b2fc70a34d41d40();
            ((ObjectList)a.__nabea2c66d3e909f4f17241a1()).Push((object)new AlphaBlend(array));
            a.Push((double)array[3]);
            ((ObjectList)a.__nabea2c66d3e909f4f17241a1()).Push((object)a.__n9ceaa4ac80af10b144b7e2f3().__n9ea496747bc34a46b5d7b0eb().__n4a77c56d047cdd27f4c5e674());
            return false;
        }

        if (alpha < 0f)
        {
            alpha = a.PeekAsStringValue().__n45e1e132ab7d4f0057d922af();
            a.Push((double)components[3]);
            ((ObjectList)a.__nabea2c66d3e909f4f17241a1()).Push((object)a.__n9ceaa4ac80af10b144b7e2f3().__ne53210f8be7e0490f27333e6().__n4a77c56d047cdd27f4c5e674());
            return false;
        }

        blackLevel = a.PeekAsStringValue().__n45e1e132ab7d4f0057d922af();
        // Each of the first three components loses blackLevel and is clamped to [0,1]; 0.3 with
        // blackLevel 0.5 gives -0.2, so the result is 0.
        components[0] = Math.Min(1f, Math.Max(0f, components[0] - blackLevel));
        components[1] = Math.Min(1f, Math.Max(0f, components[1] - blackLevel));
        components[2] = Math.Min(1f, Math.Max(0f, components[2] - blackLevel));
        components[3] = Math.Min(1f, Math.Max(0f, alpha));
        for (int i = 0; i < components.Length; i++)
        {
            a.Push((double)components[i]);
        }

        return true;
    }
}
