/// <summary>
/// Base type whose static methods build its subclasses: FromText, FromPair and FromSequence wrap
/// plain values, and Wrap layers a CacheKey around an inner factory with a name, index and optional
/// value. Default is one shared DefaultLabel3 instance, and Names is filled once with five decoded
/// strings for subclasses to use.
/// </summary>
internal class QueryFactory : Signature2
{
    #region Static Fields
    public static readonly QueryFactory Default = new DefaultLabel3();
    protected static readonly string[] Names;
    #endregion

    #region Static Methods
    public static QueryFactory FromText(string text) => new LookupKey5(text);

    public static QueryFactory Wrap(QueryFactory inner, string name, int index, OptionalValue<int> value) => new CacheKey(inner, name, index, value);

    public static QueryFactory FromPair(string first, string second) => new CompositeKey4(first, second);

    public static QueryFactory FromSequence(OptionalValue<int> value) => new ValueKey2(value);
    #endregion

    #region Static Constructor
    static QueryFactory()
    {
        Names = new string[] { StringDecoder2.GetString(1579380951), StringDecoder2.GetString(1579501743), StringDecoder2.GetString(1579380967), StringDecoder2.GetString(1579380981), StringDecoder2.GetString(1579380872) };
    }
    #endregion
}
