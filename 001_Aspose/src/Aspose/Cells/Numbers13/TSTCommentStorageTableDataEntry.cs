/*
 * Handles comment-storage entries. Field 10 is read as a reference into r. AfterRead then files
 * any reference that was read under key1 in the table model's comment_storage map.
 */
using Aspose.Cells.Numbers13;
using Aspose.Cells.Protobufs;
namespace Aspose.Cells.Numbers13;

internal class TSTCommentStorageTableDataEntry : TSTTableDataEntry
{
	internal override void ReadCommentStorage(ImpProtobuf impProtobuf, ProtobufTag tag)
	{
        r = TSPReference.Read(impProtobuf);
	}

	internal override void AfterRead(Numbers13Data numbersData, TSTTableModelArchive tableModelArchive)
	{
		if (this.r != null)
		{
			tableModelArchive.comment_storage.Add(key1, this.r);
		}
	}
}
