/*
 * Pairs a one-byte mode with a Ratio and exposes the pair as a selector part. CreateAuto stores
 * mode 0, CreateFixed stores 1 and CreateInherit stores 2, and the private constructor is reached
 * only through these three. Text output joins a resolved keyword for the mode with the ratio's
 * default serialization.
 */
using System;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal struct AspectRatioMode : ICaseSensitiveSelector, ISelectorPart, IEquatable<ISelectorPart>, IEquatable<AspectRatioMode>
{
    private readonly byte mode;
    private readonly Ratio ratio;
    private AspectRatioMode(byte mode, Ratio ratio)
    {
        this.mode = mode;
        this.ratio = ratio;
    }
    /// <summary>
    /// True only for mode 1, the value CreateFixed stores.
    /// </summary>
    public bool IsCaseSensitive()
    {
        return mode == 1;
    }
    public bool IsInherit()
    {
        return mode == 2;
    }
    private string GetKeyword()
    {
        if (mode == 1)
        {
            return StringResolver.bsm(-1069046293);
        }
        if (mode == 2)
        {
            return StringResolver.bsm(-1069046276);
        }
        // Mode 0, and any byte other than 1 or 2, falls through to this keyword.
        return StringResolver.bsm(-1069046395);
    }
    public string GetSuffix()
    {
        return ratio.SerializeDefault();
    }
    public string GetPrefix()
    {
        // Keyword first, then a resolved separator, then the same text GetSuffix returns.
        return GetKeyword() + StringResolver.bsm(-1069069650) + GetSuffix();
    }
    public bool Equals(ISelectorPart other)
    {
        // Only a boxed AspectRatioMode can be equal; any other selector part returns false.
        return other is AspectRatioMode && Equals((AspectRatioMode)other);
    }
    public bool Equals(AspectRatioMode other)
    {
        return mode == other.mode && ratio == other.ratio;
    }
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        return obj is AspectRatioMode && Equals((AspectRatioMode)obj);
    }
    public override int GetHashCode()
    {
        // The ratio hash is multiplied by 397 and then XORed with the mode, so modes 1 and 2 on
        // one ratio differ in the low bits.
        return ratio.GetHashCode() * 397 ^ mode.GetHashCode();
    }
    public static AspectRatioMode CreateAuto(Ratio ratio)
    {
        return new AspectRatioMode(0, ratio);
    }
    public static AspectRatioMode CreateFixed(Ratio ratio)
    {
        return new AspectRatioMode(1, ratio);
    }
    public static AspectRatioMode CreateInherit(Ratio ratio)
    {
        return new AspectRatioMode(2, ratio);
    }
}
