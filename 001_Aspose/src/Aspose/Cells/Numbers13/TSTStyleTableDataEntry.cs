/*
 * Maps key1 to the reference r in the table model's styleMap; the base class reads r from field 4.
 */
using Aspose.Cells.Numbers13;

namespace Aspose.Cells.Numbers13;

internal class TSTStyleTableDataEntry : TSTTableDataEntry
{
	internal override void AfterRead(Numbers13Data numbersData, TSTTableModelArchive tableModelArchive)
	{
		tableModelArchive.styleMap.Add(key1, r);
	}
}
