/*
 * Shifts the second colour component and keeps the other three.
 */
using System;

#nullable disable
internal sealed class ShadeTransform : nyj
{
    public override Color2 Shade(Color2 color)
    {
        // Adds Math.Round(255 × gnny()) with no clamping here: 0.5 gives 127.5, which rounds to
        // 128.
        return new Color2(color.fyle(), color.fylf() + (int)Math.Round(255.0 * dnlt().gnny()), color.fylg(), color.fylh());
    }

    protected override nyj CreateInstance()
    {
        return new ShadeTransform();
    }
}
