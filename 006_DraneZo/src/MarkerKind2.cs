/// <summary>
/// Exposes four shared instances, each of a different MarkerKind2 subclass, and a protected table
/// of four decoded entry names for subclasses.
/// </summary>
internal class MarkerKind2 : Signature2 {
    public static readonly MarkerKind2 Standard = new ProviderName2();
    public static readonly MarkerKind2 Compact = new NameProvider7();
    public static readonly MarkerKind2 Extended = new GridLayoutDescriptor();
    public static readonly MarkerKind2 Legacy = new TypeLabelProvider2();
    protected static readonly string[] EntryNames = new string[]{StringDecoder2.GetString(1579437312), StringDecoder2.GetString(1580928768), StringDecoder2.GetString(1579437335), StringDecoder2.GetString(1580928801)};
}
