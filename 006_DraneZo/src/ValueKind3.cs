/// <summary>
/// Kinds of values.
/// </summary>
internal class ValueKind3 : Signature2
{
    /// <summary>
    /// Three shared instances of subclasses are created once, when the type is initialized.
    /// </summary>
    public static readonly ValueKind3 DefaultKind = new DefaultValueKind();

    public static readonly ValueKind3 TriangleKind = new TriangleNameProvider();

    public static readonly ValueKind3 LutKind = new LutDescriptor();

    /// <summary>
    /// The four kind names are decoded once, when the type is initialized, and subclasses can read
    /// them.
    /// </summary>
    protected static readonly string[] KindNames = new string[]
    {
        StringDecoder2.GetString(1579381443),
        StringDecoder2.GetString(1579381457),
        StringDecoder2.GetString(1579381478),
        StringDecoder2.GetString(1580245519)
    };

    /// <summary>
    /// Creates a new BoxedValue around any object on each call, including null.
    /// </summary>
    public static ValueKind3 Wrap(object value)
    {
        return new BoxedValue(value);
    }
}
