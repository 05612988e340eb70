/*
 * Holds per-character fields: basechar, mark1, vowel, lignum and numshapes, which starts at one.
 */
using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.PdfFD
{
	internal class Charstruct
	{
		internal char basechar;

		internal char mark1;

		internal char vowel;

		internal int lignum;

		internal int numshapes = 1;
}
}
