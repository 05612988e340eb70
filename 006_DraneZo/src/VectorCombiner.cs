/// <summary>
/// Blends colors by giving the second color the first's saturation, then restoring the second's own
/// luminance.
/// </summary>
internal sealed class VectorCombiner : ColorBlendBase {
    protected override System.Numerics.Vector3 BlendColors(System.Numerics.Vector3 first, System.Numerics.Vector3 second) {
        System.Numerics.Vector3 result = this.SetLuminance(this.SetSaturation(second, this.GetSaturation(first)), this.GetLuminance(second));
        return result;
    }
}
