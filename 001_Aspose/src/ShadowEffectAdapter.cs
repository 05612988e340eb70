/*
 * Shadow effect of kind 1 that keeps its distance as an integer EMU value and exposes it in points
 * through UnitConverter3. CopyFrom and MatchesShadow cast the other effect to ShadowEffectAdapter,
 * so both expect an argument of this type.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;
using System.Runtime.CompilerServices;
internal sealed class ShadowEffectAdapter : ShadowEffectBase
{
    /// <summary>
    /// Distance in EMU; the Get and Set methods convert on every call.
    /// </summary>
    internal int distanceEmu;
    internal ShadowEffectAdapter(ShadowEffect effect) : base(effect) { }
    [SpecialName]
    internal override ShadowKind GetKind()
    {
        return (ShadowKind)1;
    }
    [SpecialName]
    public override double GetDistance()
    {
        return UnitConverter3.EmuToPoints(this.distanceEmu);
    }
    [SpecialName]
    public override void SetDistance(double value)
    {
        this.distanceEmu = UnitConverter3.PointsToEmu(value);
    }
    internal override void CopyFrom(ShadowEffectBase source, CopyOptions options)
    {
        base.CopyFrom(source, options);
        // The base state is copied first, then the distance that only this type holds.
        this.distanceEmu = ((ShadowEffectAdapter)source).distanceEmu;
    }
    internal override bool MatchesShadow(ShadowEffectBase other)
    {
        // Distances are compared before the base comparison, so a difference returns false without
        // running it.
        if (this.distanceEmu != ((ShadowEffectAdapter)other).distanceEmu)
        {
            return false;
        }
        if (!base.MatchesShadow(other))
        {
            return false;
        }
        return true;
    }
}
