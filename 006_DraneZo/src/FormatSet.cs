/// <summary>
/// Shares three preset instances of FormatSet subclasses and a three-entry name table from the
/// string table.
/// </summary>
internal class FormatSet : BaseConverter
{
	public static readonly FormatSet Primary = new DefaultNameProvider6();

	public static readonly FormatSet Secondary = new TextFormat();

	public static readonly FormatSet Tertiary = new BinaryFormat();

	/// <summary>
	/// Static initializers run in textual order, so KnownNames is assigned only after Primary,
	/// Secondary and Tertiary have been constructed.
	/// </summary>
	protected static readonly string[] KnownNames = new string[3] { StringTable5.Lookup(-844767623), StringTable5.Lookup(-843723155), StringTable5.Lookup(-844929189) };
}
