/*
 * Groups six CSS values (outline, fill, hover, focus, shadow and glow) that are resolved from one
 * style declaration, and compares them as a value type. The constructor reads each key with
 * GetValueByKey and resolves it through CssValue.Resolve, using the same options for all six.
 * Focus and glow also turn an integer 1 into positive infinity. Getters and setters expose each
 * field, and both equality and hashing use all six fields.
 */
using System;

internal struct BorderSet : IEquatable<BorderSet>
{
    private CssValue outline;

    private CssValue fill;

    private CssValue hover;

    private CssValue focus;

    private CssValue shadow;

    private CssValue glow;

    public BorderSet(NodeOptions options, CssStyleDeclaration declaration)
    {
        outline = CssValue.Resolve(declaration.GetValueByKey(ValueKind2.Outline), options, true);
        fill = CssValue.Resolve(declaration.GetValueByKey(ValueKind2.Fill), options, true);
        hover = CssValue.Resolve(declaration.GetValueByKey(ValueKind2.Hover), options, true);
        focus = CssValue.Resolve(declaration.GetValueByKey(ValueKind2.Focus), options, true);
        // Only focus and glow get this mapping. A resolved integer 1 becomes
        // CssValue.PositiveInfinity, so after the constructor neither field holds 1; SetFocus or
        // SetGlow can still store one later.
        if (focus.IsInteger(1))
        {
            focus = CssValue.PositiveInfinity;
        }

        shadow = CssValue.Resolve(declaration.GetValueByKey(ValueKind2.Shadow), options, true);
        glow = CssValue.Resolve(declaration.GetValueByKey(ValueKind2.Glow), options, true);
        if (glow.IsInteger(1))
        {
            glow = CssValue.PositiveInfinity;
        }
    }

    internal CssValue GetOutline()
    {
        return this.outline;
    }

    /// <summary>
    /// BorderSet is a struct, so a setter changes only the instance it is called on. Calling it on
    /// a copy returned by a method or property leaves the original unchanged.
    /// </summary>
    internal void SetOutline(CssValue value)
    {
        this.outline = value;
    }

    internal CssValue GetFill()
    {
        return this.fill;
    }

    internal void SetFill(CssValue value)
    {
        this.fill = value;
    }

    internal CssValue GetHover()
    {
        return this.hover;
    }

    internal void SetHover(CssValue value)
    {
        this.hover = value;
    }

    internal CssValue GetFocus()
    {
        return this.focus;
    }

    internal void SetFocus(CssValue value)
    {
        this.focus = value;
    }

    internal CssValue GetShadow()
    {
        return this.shadow;
    }

    internal void SetShadow(CssValue value)
    {
        this.shadow = value;
    }

    internal CssValue GetGlow()
    {
        return this.glow;
    }

    internal void SetGlow(CssValue value)
    {
        this.glow = value;
    }

    /// <summary>
    /// 获取对象的散列代码。
    /// </summary>
    public override int GetHashCode()
    {
        // Mixes the six field hashes in the order outline, fill, shadow, hover, glow, focus. It
        // starts from 391 and multiplies by 23 before adding each next hash.
        return (((((391 + this.outline.GetHashCode()) * 23 + this.fill.GetHashCode()) * 23 + this.shadow.GetHashCode()) * 23 + this.hover.GetHashCode()) * 23 + this.glow.GetHashCode()) * 23 + this.focus.GetHashCode();
    }

    /// <summary>
    /// 判断相等否。
    /// </summary>
    /// <param name="obj">对象。</param>
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        // A boxed BorderSet is unboxed and compared field by field through the typed overload.
        // Null or any other type gives false.
        if (obj is BorderSet)
        {
            return this.Equals((BorderSet)obj);
        }

        return false;
    }

    /// <summary>
    /// 判断相等否。
    /// </summary>
    /// <param name="data">对象。</param>
    public bool Equals(BorderSet data)
    {
        // All six fields must match under CssValue's == operator; a single differing field makes
        // the sets unequal.
        if ((((((this.outline == data.outline) && (this.fill == data.fill)) && (this.shadow == data.shadow)) && (this.hover == data.hover)) && (this.glow == data.glow)) && (this.focus == data.focus))
        {
            return true;
        }

        return false;
    }
}
