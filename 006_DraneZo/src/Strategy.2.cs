/// <summary>
/// Exposes eight shared Strategy instances, each created from a different subclass, along with a
/// protected table of eight decoded key names for subclasses to use.
/// </summary>
internal class Strategy : Signature2
{
    #region Fields

    public static readonly Strategy Standard = new DisplayNameProvider5();

    public static readonly Strategy Compact = new DefaultVectorPainter();

    public static readonly Strategy Extended = new DefaultLabel();

    public static readonly Strategy Legacy = new TypeLabelProvider();

    public static readonly Strategy Modern = new LabelProvider7();

    public static readonly Strategy Strict = new DisplayName();

    public static readonly Strategy Relaxed = new NameProvider4();

    public static readonly Strategy Custom = new IdentifierProvider();

    /// <summary>
    /// Static initializers run in textual order, so this array is still null while the eight
    /// instances above are being constructed.
    /// </summary>
    protected static readonly string[] KeyNames = new string[]
    {
        StringDecoder2.GetString(1579421529),
        StringDecoder2.GetString(1579421536),
        StringDecoder2.GetString(1579421557),
        StringDecoder2.GetString(1579421454),
        StringDecoder2.GetString(1579421440),
        StringDecoder2.GetString(1579421466),
        StringDecoder2.GetString(1580393579),
        StringDecoder2.GetString(1579421487),
    };

    #endregion // Fields
}
