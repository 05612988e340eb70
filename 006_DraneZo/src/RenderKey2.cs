/*
 * A value-type key that bundles a cached PointStyleSet with fill, stroke, transform and clip modes
 * parsed from a CssStyleDeclaration. Equals and GetHashCode both cover all five parts, so two keys
 * built from equal style inputs compare equal and hash alike. Setters change single parts after
 * construction.
 */
using System;

internal struct RenderKey2 : IEquatable<RenderKey2>
{
    private CachedResult<PointStyleSet> key;
    private JustifyMode2 fill;
    private JustifyMode2 stroke;
    private DisplayMode transform;
    private OverflowMode2 clip;

    public RenderKey2(NodeOptions shadowControl, CssStyleDeclaration shadowAgent)
    {
        // The PointStyleSet is passed through MfySingleton's Get, which returns a CachedResult.
        // Comparisons and hashing use the wrapped value, not the wrapper.
        this.key = MfySingleton.GetInstance().Get(new PointStyleSet(shadowControl, shadowAgent));
        // Fill and stroke are both parsed by ParseBoxSizing, each with its own property key. Clip
        // is read from the Overflow value.
        this.fill = NodeOptions.ParseBoxSizing(shadowAgent, StringDecoder2.GetString(1580378207));
        this.stroke = NodeOptions.ParseBoxSizing(shadowAgent, StringDecoder2.GetString(1580381347));
        this.transform = NodeOptions.ParseDisplayMode(shadowAgent);
        this.clip = NodeOptions.ParseOverflow(shadowAgent.GetValueByKey(ValueKind2.Overflow));
    }

    internal JustifyMode2 GetFill()
    {
        return fill;
    }

    internal void SetFill(JustifyMode2 value)
    {
        this.fill = value;
    }

    internal JustifyMode2 GetStroke()
    {
        return stroke;
    }

    internal void SetStroke(JustifyMode2 value)
    {
        this.stroke = value;
    }

    internal DisplayMode GetTransform()
    {
        return transform;
    }

    internal void SetTransform(DisplayMode value)
    {
        this.transform = value;
    }

    internal OverflowMode2 GetClip()
    {
        return clip;
    }

    internal void SetClip(OverflowMode2 value)
    {
        this.clip = value;
    }

    internal PointStyleSet GetKey()
    {
        return key.GetValue();
    }

    internal void SetKey(PointStyleSet value)
    {
        // The cached wrapper is replaced only when the new set differs by Equals, so assigning an
        // equal set keeps the current entry.
        if (!this.key.GetValue().Equals(value))
        {
            this.key = MfySingleton.GetInstance().Get(value);
        }
    }

    public override bool Equals(object obj)
    {
        // A null argument or any other type gives false. A boxed RenderKey2 is unboxed and
        // compared by value.
        if (obj == null)
            return false;
        if (obj is RenderKey2)
            return this.Equals((RenderKey2)obj);
        return false;
    }

    public bool Equals(RenderKey2 obj)
    {
        return this.key.GetValue().Equals(obj.key.GetValue()) && this.transform == obj.transform && this.stroke == obj.stroke && this.clip == obj.clip && this.fill == obj.fill;
    }

    public override int GetHashCode()
    {
        // Uses multiply by 397 then XOR, and multiplication wraps on overflow in the default
        // unchecked context. Each mode is cast to byte, so only its low 8 bits count. Example:
        // with a key hash of 1 and fill 2, the first step gives 1*397 ^ 2 = 399.
        int hashCode = key.GetValue().GetHashCode();
        hashCode = (hashCode * 397) ^ (byte)fill;
        hashCode = (hashCode * 397) ^ (byte)stroke;
        hashCode = (hashCode * 397) ^ (byte)transform;
        hashCode = (hashCode * 397) ^ (byte)clip;

        return hashCode;
    }
}
