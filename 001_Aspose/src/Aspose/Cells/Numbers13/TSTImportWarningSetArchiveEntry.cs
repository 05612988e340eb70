/*
 * Handles import-warning entries. Field 11 is parsed into a new TSTImportWarningSetArchive, and
 * AfterRead files it under key1 in the table model's WarningSetArchiveMap.
 */
using Aspose.Cells.Numbers13;
using Aspose.Cells.Protobufs;
namespace Aspose.Cells.Numbers13;

internal class TSTImportWarningSetArchiveEntry : TSTTableDataEntry
{
    private TSTImportWarningSetArchive WarningSetArchive = null;

	internal override void ReadImportWarningSet(ImpProtobuf impProtobuf, ProtobufTag tag)
	{
		WarningSetArchive = new TSTImportWarningSetArchive();
		WarningSetArchive.Read(impProtobuf);
	}

    internal override void AfterRead(Numbers13Data numbersData, TSTTableModelArchive tableModelArchive)
    {
        // An entry without field 11 leaves the archive null, so nothing is added to the map.
        if (WarningSetArchive != null)
		{
			tableModelArchive.WarningSetArchiveMap.Add(this.key1, WarningSetArchive);
		}
    }
}
