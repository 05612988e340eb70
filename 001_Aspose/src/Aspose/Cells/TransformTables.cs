/*
 * Builds one set of eight code tables, covering standard and alternate forms in regular, bold,
 * italic and bold-italic. Each table wraps its own static uint array together with three numeric
 * arguments.
 */
namespace Aspose.Cells
{
	internal sealed partial class TransformTables : FontFaceSet
	{
		/// <summary>
		/// Each new instance creates fresh CodeTable objects, but every instance passes in the same
		/// static arrays.
		/// </summary>
		public TransformTables()
		{
			StandardRegular = new CodeTable(30, 192, 6, standardRegularData);
			StandardBold = new CodeTable(31, 192, 6, standardBoldData);
			StandardItalic = new CodeTable(30, 1, 6, standardItalicData);
			AlternateRegular = new CodeTable(4, 192, 6, alternateRegularData);
			AlternateBold = new CodeTable(4, 192, 6, alternateBoldData);
			AlternateItalic = new CodeTable(5, 192, 6, alternateItalicData);
			StandardBoldItalic = new CodeTable(1, 192, 6, standardBoldItalicData);
			AlternateBoldItalic = new CodeTable(4, 1, 6, alternateBoldItalicData);
		}

		/// <summary>
		/// Static readonly, so each array reference is fixed once the type is initialized and is
		/// common to all instances.
		/// </summary>
		private static readonly uint[] standardRegularData;
		private static readonly uint[] standardItalicData;
		private static readonly uint[] standardBoldData;
		private static readonly uint[] alternateRegularData;
		private static readonly uint[] alternateItalicData;
		private static readonly uint[] standardBoldItalicData;
		private static readonly uint[] alternateBoldData;
		private static readonly uint[] alternateBoldItalicData;
	}
}
