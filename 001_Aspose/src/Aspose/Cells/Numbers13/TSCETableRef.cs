/*
 * Decodes a table reference that holds one owner UUID, read through TSPUUID.Read when field 1
 * appears; other fields are skipped, and a later field 1 replaces an earlier one.
 */
namespace Aspose.Cells.Numbers13
{
	/// <summary>
	/// iWork12 protobuf org::apache::iWork13::TSCE::TableRef 
	/// </summary>
	internal class TSCETableRef
	{
		internal TSPUUID owner_uuid;

		internal TSCETableRef Read(Aspose.Cells.Protobufs.ImpProtobuf impProtobuf)
		{
			var newObj = new TSCETableRef();
			int num = impProtobuf.ReadLength();
			while (true)
			{
			    var tag = impProtobuf.ReadTag();

			    switch (tag.FieldIndex)
			    {
						  case 0:
							   return newObj;
						  case 1:
							   newObj.owner_uuid = TSPUUID.Read(impProtobuf);
							   break;
						  default:
							   impProtobuf.SkipField(tag.WireType);
							   break;
			    }
			}
		}
	}
}
