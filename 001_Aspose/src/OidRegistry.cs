/*
 * Defines a tree of ObjectIdentifier constants rooted at RootOid, built from table strings when
 * the type is first initialised. RegistryOid01 to RegistryOid31 sit under BaseOid, RegistryOid32
 * and RegistryOid33 are taken from AttributeKeyProvider, and RegistryOid34 to RegistryOid69 form a
 * second branch under RootOid with sub-branches of their own. Static readonly initialisers run in
 * textual order, so each field must stay below the fields it is built from; moving a child above
 * its parent would make it read null and fail the type initialiser.
 */
using Aspose.Cells.Charts;

internal abstract class OidRegistry
{
	//constructor
	protected OidRegistry()
	{

	}

	//公共常量定义
	public static readonly ObjectIdentifier RootOid = new ObjectIdentifier(StringTable.xjd(-301756931));
	/// <summary>
	/// BaseOid and RegistryOid34 both come directly from RootOid through ausj, each with its own
	/// table string.
	/// </summary>
	public static readonly ObjectIdentifier BaseOid = RootOid.ausj(StringTable.xjd(-301355666));
	/// <summary>
	/// Entries 01 to 31 are made by appending a table string to the text of BaseOid.ToString() and
	/// parsing the result into a new ObjectIdentifier rather than through ausj, so their values
	/// depend on the text BaseOid.ToString() returns.
	/// </summary>
	public static readonly ObjectIdentifier RegistryOid01 = new ObjectIdentifier(string.Concat(BaseOid.ToString(), StringTable.xjd(-301957321)));
	public static readonly ObjectIdentifier RegistryOid02 = new ObjectIdentifier(string.Concat(BaseOid.ToString(), StringTable.xjd(-301957330)));
	public static readonly ObjectIdentifier RegistryOid03 = new ObjectIdentifier(string.Concat(BaseOid.ToString(), StringTable.xjd(-301957373)));
	public static readonly ObjectIdentifier RegistryOid04 = new ObjectIdentifier(string.Concat(BaseOid.ToString(), StringTable.xjd(-301957254)));
	public static readonly ObjectIdentifier RegistryOid05 = new ObjectIdentifier(string.Concat(BaseOid.ToString(), StringTable.xjd(-301957263)));
	public static readonly ObjectIdentifier RegistryOid06 = new ObjectIdentifier(string.Concat(BaseOid.ToString(), StringTable.xjd(-301969575)));
	public static readonly ObjectIdentifier RegistryOid07 = new ObjectIdentifier(string.Concat(BaseOid.ToString(), StringTable.xjd(-301969584)));
	public static readonly ObjectIdentifier RegistryOid08 = new ObjectIdentifier(string.Concat(BaseOid.ToString(), StringTable.xjd(-301969585)));
	public static readonly ObjectIdentifier RegistryOid09 = new ObjectIdentifier(string.Concat(BaseOid.ToString(), StringTable.xjd(-301969594)));
	public static readonly ObjectIdentifier RegistryOid10 = new ObjectIdentifier(string.Concat(BaseOid.ToString(), StringTable.xjd(-301970243)));
	public static readonly ObjectIdentifier RegistryOid11 = new ObjectIdentifier(string.Concat(BaseOid.ToString(), StringTable.xjd(-301970301)));
	public static readonly ObjectIdentifier RegistryOid12 = new ObjectIdentifier(string.Concat(BaseOid.ToString(), StringTable.xjd(-301756945)));
	public static readonly ObjectIdentifier RegistryOid13 = new ObjectIdentifier(string.Concat(BaseOid.ToString(), StringTable.xjd(-301756955)));
	public static readonly ObjectIdentifier RegistryOid14 = new ObjectIdentifier(string.Concat(BaseOid.ToString(), StringTable.xjd(-301756973)));
	public static readonly ObjectIdentifier RegistryOid15 = new ObjectIdentifier(string.Concat(BaseOid.ToString(), StringTable.xjd(-301756983)));
	public static readonly ObjectIdentifier RegistryOid16 = new ObjectIdentifier(string.Concat(BaseOid.ToString(), StringTable.xjd(-301756985)));
	public static readonly ObjectIdentifier RegistryOid17 = new ObjectIdentifier(string.Concat(BaseOid.ToString(), StringTable.xjd(-301757123)));
	public static readonly ObjectIdentifier RegistryOid18 = new ObjectIdentifier(string.Concat(BaseOid.ToString(), StringTable.xjd(-301757141)));
	public static readonly ObjectIdentifier RegistryOid19 = new ObjectIdentifier(string.Concat(BaseOid.ToString(), StringTable.xjd(-301757151)));
	public static readonly ObjectIdentifier RegistryOid20 = new ObjectIdentifier(string.Concat(BaseOid.ToString(), StringTable.xjd(-301757153)));
	public static readonly ObjectIdentifier RegistryOid21 = new ObjectIdentifier(string.Concat(BaseOid.ToString(), StringTable.xjd(-301757163)));
	public static readonly ObjectIdentifier RegistryOid22 = new ObjectIdentifier(string.Concat(BaseOid.ToString(), StringTable.xjd(-301757181)));
	public static readonly ObjectIdentifier RegistryOid23 = new ObjectIdentifier(string.Concat(BaseOid.ToString(), StringTable.xjd(-301757063)));
	public static readonly ObjectIdentifier RegistryOid24 = new ObjectIdentifier(string.Concat(BaseOid.ToString(), StringTable.xjd(-301757065)));
	public static readonly ObjectIdentifier RegistryOid25 = new ObjectIdentifier(string.Concat(BaseOid.ToString(), StringTable.xjd(-301757075)));
	public static readonly ObjectIdentifier RegistryOid26 = new ObjectIdentifier(string.Concat(BaseOid.ToString(), StringTable.xjd(-301757093)));
	public static readonly ObjectIdentifier RegistryOid27 = new ObjectIdentifier(string.Concat(BaseOid.ToString(), StringTable.xjd(-301757103)));
	public static readonly ObjectIdentifier RegistryOid28 = new ObjectIdentifier(string.Concat(BaseOid.ToString(), StringTable.xjd(-301757105)));
	public static readonly ObjectIdentifier RegistryOid29 = new ObjectIdentifier(string.Concat(BaseOid.ToString(), StringTable.xjd(-301757115)));
	public static readonly ObjectIdentifier RegistryOid30 = new ObjectIdentifier(string.Concat(BaseOid.ToString(), StringTable.xjd(-301759821)));
	public static readonly ObjectIdentifier RegistryOid31 = new ObjectIdentifier(string.Concat(BaseOid.ToString(), StringTable.xjd(-301759831)));
	/// <summary>
	/// These two are shared instances read from AttributeKeyProvider when this type initialises,
	/// not objects built here.
	/// </summary>
	public static readonly ObjectIdentifier RegistryOid32 = AttributeKeyProvider.aawr;
	public static readonly ObjectIdentifier RegistryOid33 = AttributeKeyProvider.aawx;
	/// <summary>
	/// RegistryOid34 has fifteen direct children: RegistryOid35 to RegistryOid43, 48, 49, 50, 55,
	/// 60 and 65. Unlike BaseOid's children, this whole branch is built with ausj on the parent
	/// object.
	/// </summary>
	public static readonly ObjectIdentifier RegistryOid34 = RootOid.ausj(StringTable.xjd(-301362082));
	/// <summary>
	/// RegistryOid35 applies to RegistryOid34 the same table string that produced RegistryOid34
	/// from RootOid.
	/// </summary>
	public static readonly ObjectIdentifier RegistryOid35 = RegistryOid34.ausj(StringTable.xjd(-301362082));
	public static readonly ObjectIdentifier RegistryOid36 = RegistryOid34.ausj(StringTable.xjd(-301377800));
	public static readonly ObjectIdentifier RegistryOid37 = RegistryOid34.ausj(StringTable.xjd(-301262335));
	public static readonly ObjectIdentifier RegistryOid38 = RegistryOid34.ausj(StringTable.xjd(-301293011));
	public static readonly ObjectIdentifier RegistryOid39 = RegistryOid34.ausj(StringTable.xjd(-301075442));
	/// <summary>
	/// RegistryOid39 to RegistryOid42 have no children here; RegistryOid43 starts the first
	/// four-child sub-branch.
	/// </summary>
	public static readonly ObjectIdentifier RegistryOid40 = RegistryOid34.ausj(StringTable.xjd(-300957604));
	public static readonly ObjectIdentifier RegistryOid41 = RegistryOid34.ausj(StringTable.xjd(-300956103));
	public static readonly ObjectIdentifier RegistryOid42 = RegistryOid34.ausj(StringTable.xjd(-300955727));
	public static readonly ObjectIdentifier RegistryOid43 = RegistryOid34.ausj(StringTable.xjd(-300942414));
	/// <summary>
	/// RegistryOid43, 50, 55, 60 and 65 each get four children built in the same order from the
	/// same four table strings that also produce BaseOid, RegistryOid35, RegistryOid36 and
	/// RegistryOid37, so matching children of different sub-branches differ only in their parent.
	/// </summary>
	public static readonly ObjectIdentifier RegistryOid44 = RegistryOid43.ausj(StringTable.xjd(-301355666));
	public static readonly ObjectIdentifier RegistryOid45 = RegistryOid43.ausj(StringTable.xjd(-301362082));
	public static readonly ObjectIdentifier RegistryOid46 = RegistryOid43.ausj(StringTable.xjd(-301377800));
	public static readonly ObjectIdentifier RegistryOid47 = RegistryOid43.ausj(StringTable.xjd(-301262335));
	/// <summary>
	/// No field in this class is built from RegistryOid48 or RegistryOid49.
	/// </summary>
	public static readonly ObjectIdentifier RegistryOid48 = RegistryOid34.ausj(StringTable.xjd(-301973530));
	public static readonly ObjectIdentifier RegistryOid49 = RegistryOid34.ausj(StringTable.xjd(-301319801));
	public static readonly ObjectIdentifier RegistryOid50 = RegistryOid34.ausj(StringTable.xjd(-301973539));
	/// <summary>
	/// Children 51 to 54 of RegistryOid50 use the same suffix order as 44 to 47.
	/// </summary>
	public static readonly ObjectIdentifier RegistryOid51 = RegistryOid50.ausj(StringTable.xjd(-301355666));
	public static readonly ObjectIdentifier RegistryOid52 = RegistryOid50.ausj(StringTable.xjd(-301362082));
	public static readonly ObjectIdentifier RegistryOid53 = RegistryOid50.ausj(StringTable.xjd(-301377800));
	public static readonly ObjectIdentifier RegistryOid54 = RegistryOid50.ausj(StringTable.xjd(-301262335));
	public static readonly ObjectIdentifier RegistryOid55 = RegistryOid34.ausj(StringTable.xjd(-301973548));
	/// <summary>
	/// Same four-child pattern under RegistryOid55.
	/// </summary>
	public static readonly ObjectIdentifier RegistryOid56 = RegistryOid55.ausj(StringTable.xjd(-301355666));
	public static readonly ObjectIdentifier RegistryOid57 = RegistryOid55.ausj(StringTable.xjd(-301362082));
	public static readonly ObjectIdentifier RegistryOid58 = RegistryOid55.ausj(StringTable.xjd(-301377800));
	public static readonly ObjectIdentifier RegistryOid59 = RegistryOid55.ausj(StringTable.xjd(-301262335));
	public static readonly ObjectIdentifier RegistryOid60 = RegistryOid34.ausj(StringTable.xjd(-301973565));
	/// <summary>
	/// Same pattern under RegistryOid60.
	/// </summary>
	public static readonly ObjectIdentifier RegistryOid61 = RegistryOid60.ausj(StringTable.xjd(-301355666));
	public static readonly ObjectIdentifier RegistryOid62 = RegistryOid60.ausj(StringTable.xjd(-301362082));
	public static readonly ObjectIdentifier RegistryOid63 = RegistryOid60.ausj(StringTable.xjd(-301377800));
	public static readonly ObjectIdentifier RegistryOid64 = RegistryOid60.ausj(StringTable.xjd(-301262335));
	public static readonly ObjectIdentifier RegistryOid65 = RegistryOid34.ausj(StringTable.xjd(-301973702));
	/// <summary>
	/// Same pattern under RegistryOid65; RegistryOid69 is the last field initialised.
	/// </summary>
	public static readonly ObjectIdentifier RegistryOid66 = RegistryOid65.ausj(StringTable.xjd(-301355666));
	public static readonly ObjectIdentifier RegistryOid67 = RegistryOid65.ausj(StringTable.xjd(-301362082));
	public static readonly ObjectIdentifier RegistryOid68 = RegistryOid65.ausj(StringTable.xjd(-301377800));
	public static readonly ObjectIdentifier RegistryOid69 = RegistryOid65.ausj(StringTable.xjd(-301262335));
}
