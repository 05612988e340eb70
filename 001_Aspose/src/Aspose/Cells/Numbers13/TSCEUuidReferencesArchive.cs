/*
 * Decodes a message whose field 1 holds a table reference. Each occurrence replaces table_refs, so
 * only the last one survives, and unknown fields are skipped.
 */
namespace Aspose.Cells.Numbers13
{
	/// <summary>
	/// iWork12 protobuf org::apache::iWork13::TSCE::UuidReferencesArchive 
	/// </summary>
	internal class TSCEUuidReferencesArchive
	{
		internal TSCETableRef table_refs;

		/// <summary>
		/// Returns a fresh object rather than filling the receiver.
		/// </summary>
		internal TSCEUuidReferencesArchive Read(Aspose.Cells.Protobufs.ImpProtobuf impProtobuf)
		{
			var newObj = new TSCEUuidReferencesArchive();
			int num = impProtobuf.ReadLength();
			while (true)
			{
			    var tag = impProtobuf.ReadTag();

			    switch (tag.FieldIndex)
			    {
						  case 0:
							   return newObj;

						  case 1:
							   var tSCETableRef = new TSCETableRef();
							   newObj.table_refs = tSCETableRef.Read(impProtobuf);
							   break;
						  default:
							   impProtobuf.SkipField(tag.WireType);
							   break;
			    }
			}
		}
	}
}
