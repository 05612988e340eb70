/*
 * Builds a value-type key from a style declaration. The constructor resolves the primary and
 * secondary values against the options, builds a range style from offset, color and offset value,
 * and parses visibility flags and mode. Equality and hashing both use all five fields. The setters
 * change fields in place, so a key changed after it was added to a hash-based collection no longer
 * matches the hash it was stored under.
 */
using System;

internal struct CacheKey3 : System.IEquatable<CacheKey3>
{
    private CssValue primary;
    private CssValue secondary;
    private ColorOffsetStyle range;
    private VisibilityKind flags;
    private ModeKind mode;

    /// <summary>
    /// Only the primary value is normalized before it is resolved. The range color is cast to
    /// CssPrimitiveValue, so a non-primitive value throws InvalidCastException here.
    /// </summary>
    public CacheKey3(NodeOptions options, CssStyleDeclaration style)
    {
        this.primary = CssValue.Resolve(NodeOptions.NormalizeDisplayValue(style.GetValueByKey(ValueKind2.PrimaryColor)), options);
        this.secondary = CssValue.Resolve(style.GetValueByKey(ValueKind2.SecondaryColor), options);
        this.range = new ColorOffsetStyle(NodeOptions.ParseOffsetValue(style.GetValueByKey(ValueKind2.RangeStyle)), ((CssPrimitiveValue)style.GetValueByKey(ValueKind2.RangeColor)).GetRGBColorValue().GetColor(), CssValue.Resolve(style.GetValueByKey(ValueKind2.RangeOffset), options));
        this.flags = NodeOptions.ParseVisibilityValue(style);
        this.mode = NodeOptions.ParseModeValue(style);
    }

    internal CssValue GetPrimary()
    {
        var result = this.primary;
        return result;
    }

    internal void SetPrimary(CssValue value)
    {
        this.primary = value;
    }

    internal CssValue GetSecondary()
    {
        var result = this.secondary;
        return result;
    }

    internal void SetSecondary(CssValue value)
    {
        this.secondary = value;
    }

    internal ColorOffsetStyle GetRange()
    {
        var result = this.range;
        return result;
    }

    internal void SetRange(ColorOffsetStyle value)
    {
        this.range = value;
    }

    internal VisibilityKind GetFlags()
    {
        var result = this.flags;
        return result;
    }

    internal void SetFlags(VisibilityKind value)
    {
        this.flags = value;
    }

    internal ModeKind GetMode()
    {
        var result = this.mode;
        return result;
    }

    internal void SetMode(ModeKind value)
    {
        this.mode = value;
    }

    public override System.Int32 GetHashCode()
    {
        unchecked
        {
            // Each step multiplies the running hash by 397 and XORs in the next field. The casts
            // mean flags and mode add only their low byte. Unchecked makes overflow wrap instead
            // of throwing inside a checked context.
            return ((((this.primary.GetHashCode() * 397) ^ this.secondary.GetHashCode()) * 397 ^ this.range.GetHashCode()) * 397 ^ (byte)this.flags) * 397 ^ (byte)this.mode;
        }
    }

    public override System.Boolean Equals(System.Object obj)
    {
        if (obj == null)
        {
            return false;
        }
        if (obj is CacheKey3)
        {
            return this.Equals((CacheKey3)obj);
        }
        return false;
    }

    public System.Boolean Equals(CacheKey3 other)
    {
        // All five fields must match. Primary and mode are compared first, then secondary and
        // flags, and the range style's Equals runs last.
        if (this.primary == other.primary && this.mode == other.mode)
        {
            if (this.secondary == other.secondary && this.flags == other.flags)
            {
                return this.range.Equals(other.range);
            }
        }
        return false;
    }
}
