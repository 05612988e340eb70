/// <summary>
/// Holds a fixed set of object identifiers as shared static fields. There are 24 named NameTokenA
/// to NameTokenX, each built from a StringTable.xjd entry, plus NameTokenDerived, obtained from
/// NameTokenX through ausj. The class is abstract and has only static members, so callers read the
/// fields directly rather than creating instances. All of them are created once, when the type is
/// first initialized.
/// </summary>
internal abstract class TokenTable
{
	/// <summary>
	/// Each identifier's text is looked up in the string table during type initialization. The
	/// fields are readonly, so the references cannot be replaced later.
	/// </summary>
	public static readonly ObjectIdentifier NameTokenA = new ObjectIdentifier(StringTable.xjd(-301970905));

	public static readonly ObjectIdentifier NameTokenB = new ObjectIdentifier(StringTable.xjd(-301970931));

	public static readonly ObjectIdentifier NameTokenC = new ObjectIdentifier(StringTable.xjd(-301970837));

	public static readonly ObjectIdentifier NameTokenD = new ObjectIdentifier(StringTable.xjd(-301970857));

	public static readonly ObjectIdentifier NameTokenE = new ObjectIdentifier(StringTable.xjd(-301970511));

	public static readonly ObjectIdentifier NameTokenF = new ObjectIdentifier(StringTable.xjd(-301970529));

	public static readonly ObjectIdentifier NameTokenG = new ObjectIdentifier(StringTable.xjd(-301970556));

	public static readonly ObjectIdentifier NameTokenH = new ObjectIdentifier(StringTable.xjd(-301970457));

	public static readonly ObjectIdentifier NameTokenI = new ObjectIdentifier(StringTable.xjd(-301970484));

	public static readonly ObjectIdentifier NameTokenJ = new ObjectIdentifier(StringTable.xjd(-301970641));

	public static readonly ObjectIdentifier NameTokenK = new ObjectIdentifier(StringTable.xjd(-301970680));

	public static readonly ObjectIdentifier NameTokenL = new ObjectIdentifier(StringTable.xjd(-301970583));

	public static readonly ObjectIdentifier NameTokenM = new ObjectIdentifier(StringTable.xjd(-301970614));

	public static readonly ObjectIdentifier NameTokenN = new ObjectIdentifier(StringTable.xjd(-301971285));

	public static readonly ObjectIdentifier NameTokenO = new ObjectIdentifier(StringTable.xjd(-301971317));

	public static readonly ObjectIdentifier NameTokenP = new ObjectIdentifier(StringTable.xjd(-301971221));

	public static readonly ObjectIdentifier NameTokenQ = new ObjectIdentifier(StringTable.xjd(-301971253));

	public static readonly ObjectIdentifier NameTokenR = new ObjectIdentifier(StringTable.xjd(-301971413));

	public static readonly ObjectIdentifier NameTokenS = new ObjectIdentifier(StringTable.xjd(-301971445));

	public static readonly ObjectIdentifier NameTokenT = new ObjectIdentifier(StringTable.xjd(-301971349));

	public static readonly ObjectIdentifier NameTokenU = new ObjectIdentifier(StringTable.xjd(-301971381));

	public static readonly ObjectIdentifier NameTokenV = new ObjectIdentifier(StringTable.xjd(-301971029));

	public static readonly ObjectIdentifier NameTokenW = new ObjectIdentifier(StringTable.xjd(-301971056));

	public static readonly ObjectIdentifier NameTokenX = new ObjectIdentifier(StringTable.xjd(-301970957));

	/// <summary>
	/// Static initializers run in declaration order, so this field must stay below NameTokenX. If
	/// moved above it, NameTokenX would still be null when ausj is called.
	/// </summary>
	public static readonly ObjectIdentifier NameTokenDerived = NameTokenX.ausj(StringTable.xjd(-301362082));
}
