/*
 * Declares a fixed set of ObjectIdentifier constants built during type initialisation. Three roots
 * come from StringTable strings, and every other constant is made by calling ausj on an identifier
 * declared above it with another StringTable string. These calls all run once, before any constant
 * is first read. The class is abstract and holds only static fields, so callers read the constants
 * directly rather than creating an instance.
 */
using Aspose.Cells;

internal abstract class WellKnownNames
{
	/// <summary>
	/// Root comes first because static readonly fields initialise in textual order. A field placed
	/// above its parent would see null, and the type initialiser would fail with a
	/// TypeInitializationException.
	/// </summary>
	public static readonly ObjectIdentifier Root = new ObjectIdentifier(StringTable.xjd(-301959308));

	/// <summary>
	/// Name01 to Name35 all descend directly from Root, each through its own StringTable entry.
	/// </summary>
	public static readonly ObjectIdentifier Name01 = Root.ausj(StringTable.xjd(-301959330));

	public static readonly ObjectIdentifier Name02 = Root.ausj(StringTable.xjd(-301959350));

	public static readonly ObjectIdentifier Name03 = Root.ausj(StringTable.xjd(-301959354));

	public static readonly ObjectIdentifier Name04 = Root.ausj(StringTable.xjd(-301960014));

	public static readonly ObjectIdentifier Name05 = Root.ausj(StringTable.xjd(-301960018));

	public static readonly ObjectIdentifier Name06 = Root.ausj(StringTable.xjd(-301960038));

	public static readonly ObjectIdentifier Name07 = Root.ausj(StringTable.xjd(-301960042));

	public static readonly ObjectIdentifier Name08 = Root.ausj(StringTable.xjd(-301960062));

	public static readonly ObjectIdentifier Name09 = Root.ausj(StringTable.xjd(-301959938));

	public static readonly ObjectIdentifier Name10 = Root.ausj(StringTable.xjd(-301959958));

	public static readonly ObjectIdentifier Name11 = Root.ausj(StringTable.xjd(-301959962));

	public static readonly ObjectIdentifier Name12 = Root.ausj(StringTable.xjd(-301959982));

	public static readonly ObjectIdentifier Name13 = Root.ausj(StringTable.xjd(-301959986));

	public static readonly ObjectIdentifier Name14 = Root.ausj(StringTable.xjd(-301960134));

	public static readonly ObjectIdentifier Name15 = Root.ausj(StringTable.xjd(-301960138));

	public static readonly ObjectIdentifier Name16 = Root.ausj(StringTable.xjd(-301960158));

	public static readonly ObjectIdentifier Name17 = Root.ausj(StringTable.xjd(-301960162));

	public static readonly ObjectIdentifier Name18 = Root.ausj(StringTable.xjd(-301960182));

	public static readonly ObjectIdentifier Name19 = Root.ausj(StringTable.xjd(-301960186));

	public static readonly ObjectIdentifier Name20 = Root.ausj(StringTable.xjd(-301960078));

	public static readonly ObjectIdentifier Name21 = Root.ausj(StringTable.xjd(-301960082));

	public static readonly ObjectIdentifier Name22 = Root.ausj(StringTable.xjd(-301960102));

	public static readonly ObjectIdentifier Name23 = Root.ausj(StringTable.xjd(-301960106));

	public static readonly ObjectIdentifier Name24 = Root.ausj(StringTable.xjd(-301960126));

	public static readonly ObjectIdentifier Name25 = Root.ausj(StringTable.xjd(-301959746));

	public static readonly ObjectIdentifier Name26 = Root.ausj(StringTable.xjd(-301959766));

	public static readonly ObjectIdentifier Name27 = Root.ausj(StringTable.xjd(-301959771));

	public static readonly ObjectIdentifier Name28 = Root.ausj(StringTable.xjd(-301959792));

	public static readonly ObjectIdentifier Name29 = Root.ausj(StringTable.xjd(-301959805));

	public static readonly ObjectIdentifier Name30 = Root.ausj(StringTable.xjd(-301168860));

	public static readonly ObjectIdentifier Name31 = Root.ausj(StringTable.xjd(-301959683));

	public static readonly ObjectIdentifier Name32 = Root.ausj(StringTable.xjd(-301959701));

	public static readonly ObjectIdentifier Name33 = Root.ausj(StringTable.xjd(-301959705));

	/// <summary>
	/// Name34 is itself a parent: Name36 to Name48 below are derived from it, so it must stay
	/// declared above them.
	/// </summary>
	public static readonly ObjectIdentifier Name34 = Root.ausj(StringTable.xjd(-301959725));

	public static readonly ObjectIdentifier Name35 = Root.ausj(StringTable.xjd(-301959729));

	/// <summary>
	/// AltRoot1 and AltRoot2 are separate roots built from their own strings rather than from Root,
	/// and no constant here is derived from them.
	/// </summary>
	public static readonly ObjectIdentifier AltRoot1 = new ObjectIdentifier(StringTable.xjd(-301959879));

	public static readonly ObjectIdentifier AltRoot2 = new ObjectIdentifier(StringTable.xjd(-301959897));

	/// <summary>
	/// Name37 and Name54 pass the same StringTable entry to ausj, but on different parents, Name34
	/// and Name53.
	/// </summary>
	public static readonly ObjectIdentifier Name36 = Name34.ausj(StringTable.xjd(-301362082));

	public static readonly ObjectIdentifier Name37 = Name34.ausj(StringTable.xjd(-301377800));

	public static readonly ObjectIdentifier Name38 = Name34.ausj(StringTable.xjd(-301973596));

	public static readonly ObjectIdentifier Name39 = Name34.ausj(StringTable.xjd(-301973614));

	public static readonly ObjectIdentifier Name40 = Name34.ausj(StringTable.xjd(-301973624));

	public static readonly ObjectIdentifier Name41 = Name34.ausj(StringTable.xjd(-301973626));

	public static readonly ObjectIdentifier Name42 = Name34.ausj(StringTable.xjd(-301959933));

	public static readonly ObjectIdentifier Name43 = Name34.ausj(StringTable.xjd(-301959815));

	public static readonly ObjectIdentifier Name44 = Name34.ausj(StringTable.xjd(-301959817));

	public static readonly ObjectIdentifier Name45 = Name34.ausj(StringTable.xjd(-301959827));

	public static readonly ObjectIdentifier Name46 = Name34.ausj(StringTable.xjd(-301959845));

	public static readonly ObjectIdentifier Name47 = Name34.ausj(StringTable.xjd(-301959855));

	public static readonly ObjectIdentifier Name48 = Name34.ausj(StringTable.xjd(-301959858));

	/// <summary>
	/// Name49 to Name64 go back to Root as their parent, apart from Name54.
	/// </summary>
	public static readonly ObjectIdentifier Name49 = Root.ausj(StringTable.xjd(-301970757));

	public static readonly ObjectIdentifier Name50 = Root.ausj(StringTable.xjd(-301970767));

	public static readonly ObjectIdentifier Name51 = Root.ausj(StringTable.xjd(-301970771));

	public static readonly ObjectIdentifier Name52 = Root.ausj(StringTable.xjd(-301970791));

	public static readonly ObjectIdentifier Name53 = Root.ausj(StringTable.xjd(-301970795));

	/// <summary>
	/// Name54 is derived from Name53, so it relies on Name53 being initialised just above it.
	/// </summary>
	public static readonly ObjectIdentifier Name54 = Name53.ausj(StringTable.xjd(-301377800));

	public static readonly ObjectIdentifier Name55 = Root.ausj(StringTable.xjd(-301970813));

	public static readonly ObjectIdentifier Name56 = Root.ausj(StringTable.xjd(-301970695));

	public static readonly ObjectIdentifier Name57 = Root.ausj(StringTable.xjd(-301970697));

	public static readonly ObjectIdentifier Name58 = Root.ausj(StringTable.xjd(-301970707));

	public static readonly ObjectIdentifier Name59 = Root.ausj(StringTable.xjd(-301970725));

	public static readonly ObjectIdentifier Name60 = Root.ausj(StringTable.xjd(-301970735));

	public static readonly ObjectIdentifier Name61 = Root.ausj(StringTable.xjd(-301970737));

	public static readonly ObjectIdentifier Name62 = Root.ausj(StringTable.xjd(-301970747));

	public static readonly ObjectIdentifier Name63 = Root.ausj(StringTable.xjd(-301970893));

	public static readonly ObjectIdentifier Name64 = Root.ausj(StringTable.xjd(-301970903));
}
