/*
 * Exposes a list of PdfObject children and one ColorSpaceType summary.
 */
using System.Collections.Generic;

internal interface IChildCollection
{
	IList<PdfObject> GetChildren();

	ColorSpaceType GetSummary();
}
