/*
 * Blends by giving the base class's SetLuminance the source color and the backdrop's luminance.
 */
using System.Numerics;

internal sealed class ReflectVector : ColorBlendBase
{
    protected override Vector3 BlendColors(Vector3 source, Vector3 backdrop)
    {
        return SetLuminance(source, GetLuminance(backdrop));
    }
}
