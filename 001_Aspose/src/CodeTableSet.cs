/// <summary>
/// Builds a font face set from eight code tables covering standard and alternate faces in regular,
/// bold, italic and bold-italic. The constructor only pairs each static code array with its face
/// property, together with three integer arguments.
/// </summary>
internal sealed class CodeTableSet : FontFaceSet
{
	private static readonly uint[] standardRegularCodes;

	private static readonly uint[] standardItalicCodes;

	private static readonly uint[] standardBoldCodes;

	private static readonly uint[] alternateRegularCodes;

	private static readonly uint[] alternateItalicCodes;

	private static readonly uint[] standardBoldItalicCodes;

	private static readonly uint[] alternateBoldCodes;

	private static readonly uint[] alternateBoldItalicCodes;

	/// <summary>
	/// The third argument is 8 for every table, while the first two vary from face to face.
	/// </summary>
	public CodeTableSet()
	{
		StandardRegular = new CodeTable(38, 256, 8, standardRegularCodes);
		StandardBold = new CodeTable(39, 256, 8, standardBoldCodes);
		StandardItalic = new CodeTable(38, 1, 8, standardItalicCodes);
		AlternateRegular = new CodeTable(4, 255, 8, alternateRegularCodes);
		AlternateBold = new CodeTable(4, 255, 8, alternateBoldCodes);
		AlternateItalic = new CodeTable(5, 255, 8, alternateItalicCodes);
		StandardBoldItalic = new CodeTable(1, 255, 8, standardBoldItalicCodes);
		AlternateBoldItalic = new CodeTable(4, 1, 8, alternateBoldItalicCodes);
	}
}
