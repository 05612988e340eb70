/// <summary>
/// Typed writers over the inherited Write: each one passes its own looked-up key with its argument.
/// Strings are interned through Pool first, and quads are packed into four-element arrays in
/// argument order.
/// </summary>
internal abstract class ValueWriterBase : ScopedLogger
{
    public virtual void WriteString(string value)
    {
        Write(StringTable5.Lookup(-845047438), Pool.Intern(value));
    }

    public virtual void WriteFirstQuad(double a, double b, double c, double d)
    {
        double[] values = new double[] { a, b, c, d };
        Write(StringTable5.Lookup(-845035635), values);
    }

    public virtual void WriteSecondQuad(double a, double b, double c, double d)
    {
        double[] values = new double[] { a, b, c, d };
        Write(StringTable5.Lookup(-845035618), values);
    }

    public virtual void WriteInt(int value)
    {
        Write(StringTable5.Lookup(-845035616), value);
    }
}
