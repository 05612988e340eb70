/*
 * Sized-property value made of a one-byte kind and a CssValue, with equality and hashing over both
 * fields. The shared Auto, Fixed, Percent and Stretch instances hold kinds 0, 2, 3 and 4 with an
 * empty value, and kind 1 comes only from the private constructor that stores a CssValue.
 */
using System;

internal struct Dimension : IAnchorToken, IKeywordValue2, IKeywordValue, IEquatable<IKeywordValue2>, IEquatable<Dimension>
{
    public const string Name = "height";
    private readonly byte kind;
    private readonly CssValue value;

    private Dimension(byte a)
    {
        this.kind = a;
        this.value = CssValue.Empty;
    }

    private Dimension(CssValue a)
    {
        this.kind = (byte) 1;
        this.value = a;
    }

    public static readonly Dimension Auto = new Dimension((byte) 0);
    public static readonly Dimension Fixed = new Dimension((byte) 2);
    public static readonly Dimension Percent = new Dimension((byte) 3);
    public static readonly Dimension Stretch = new Dimension((byte) 4);

    public bool Equals(Dimension a) => (int) this.kind == (int) a.kind && this.value == a.value;

    public override bool Equals(object a) => a != null && a is Dimension && this.Equals((Dimension) a);

    /// <summary>
    /// Multiplying the kind's hash by 397 before the XOR spreads instances with the same value but
    /// different kinds apart.
    /// </summary>
    public override int GetHashCode() => (int) this.kind.GetHashCode() * 397 ^ this.value.GetHashCode();

    public static bool operator ==(Dimension a, Dimension b) => a.Equals(b);

    public static bool operator !=(Dimension a, Dimension b) => !a.Equals(b);
}
