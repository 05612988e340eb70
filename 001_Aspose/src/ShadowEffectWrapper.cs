/*
 * A shadow effect of the preset kind that also carries a preset name. Copying and matching defer
 * to the base class, then extend it with the name.
 */
using Aspose.Cells.Drawing;

internal sealed class ShadowEffectWrapper : ShadowEffectBase
{
    internal string presetName;

    internal ShadowEffectWrapper(ShadowEffect effect) : base(effect)
    {
        this.sh = effect;
    }

    internal override ShadowKind GetKind()
    {
        return ShadowKind.Preset;
    }

    /// <summary>
    /// other is cast to this type, so passing another shadow subclass throws InvalidCastException.
    /// </summary>
    internal override void CopyFrom(ShadowEffectBase other, Aspose.Cells.CopyOptions options)
    {
        base.CopyFrom(other, options);
        this.presetName = ((ShadowEffectWrapper) other).presetName;
    }

    /// <summary>
    /// Two shadows match only if the base comparison passes and their preset names are equal; two
    /// null names count as equal.
    /// </summary>
    internal override bool MatchesShadow(ShadowEffectBase other)
    {
        if (base.MatchesShadow(other))
        {
            if (this.presetName != ((ShadowEffectWrapper) other).presetName)
            {
                return false;
            }
            return true;
        }
        return false;
    }
}
