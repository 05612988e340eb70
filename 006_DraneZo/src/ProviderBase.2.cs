/// <summary>
/// Holds seven shared instances, each of a different ProviderBase subclass, created when the type
/// is initialized, and a protected table of seven names from StringDecoder that subclasses can
/// read.
/// </summary>
internal class ProviderBase : lgh
{
    public static readonly ProviderBase First = new csy();
    public static readonly ProviderBase Second = new bjy();
    public static readonly ProviderBase Third = new yus();
    public static readonly ProviderBase Fourth = new NamedNode();
    public static readonly ProviderBase Fifth = new yrb();
    public static readonly ProviderBase Sixth = new tbz();
    public static readonly ProviderBase Seventh = new qeh();

    protected static readonly string[] Names = new string[]{
        StringDecoder.cnxq(-1297719584),
        StringDecoder.cnxq(-1297262382),
        StringDecoder.cnxq(-1297262375),
        StringDecoder.cnxq(-1297246281),
        StringDecoder.cnxq(-1297493057),
        StringDecoder.cnxq(-1297280288),
        StringDecoder.cnxq(-1297261291)
    };
}
