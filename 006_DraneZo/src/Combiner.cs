internal sealed class Combiner : BlendModeMath
{
    /// <summary>
    /// Keeps the hue of cs and takes saturation and luminosity from cb.
    /// </summary>
    protected override Vector3 __nadf360d33bc4d00937851c23(Vector3 cs, Vector3 cb)
    {
        return SetLuminosity(SetSaturation(cs, Saturation(cb)), Luminosity(cb));
    }
}
