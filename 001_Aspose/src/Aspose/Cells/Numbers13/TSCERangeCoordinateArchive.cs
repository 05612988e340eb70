/*
 * Decodes a rectangular cell range from a length-prefixed protobuf message into four unsigned
 * corner coordinates, and skips any field it does not know.
 */
namespace Aspose.Cells.Numbers13
{
	/// <summary>
	/// iWork12 protobuf org::apache::iWork13::TSCE::RangeCoordinateArchive 
	/// </summary>
	internal class TSCERangeCoordinateArchive
	{
		public TSCERangeCoordinateArchive() {}

		internal static TSCERangeCoordinateArchive Read(Aspose.Cells.Protobufs.ImpProtobuf impProtobuf)
		{
			var newObj = new TSCERangeCoordinateArchive();
				// Consumes the length prefix. The loop ends only when ReadTag reports field index
				// 0, and then returns the filled object.
				int num = impProtobuf.ReadLength();
				while (true)
				{
				   var tag = impProtobuf.ReadTag();

				   switch (tag.FieldIndex)
				   {
					   case 0:
						   return newObj;

					   case 1:
						   // A repeated field overwrites the earlier value, and any absent field
						   // stays 0.
						   newObj.top_left_column = impProtobuf.ReadUInt32();
						   break;
					   case 2:
						   newObj.top_left_row = impProtobuf.ReadUInt32();
						   break;
					   case 3:
						   newObj.bottom_right_column = impProtobuf.ReadUInt32();
						   break;
					   case 4:
						   newObj.bottom_right_row = impProtobuf.ReadUInt32();
						   break;
					   default:
						   impProtobuf.SkipField(tag.WireType);
						   break;
				   }
				}
		}

		internal uint top_left_column;

		internal uint top_left_row;

		internal uint bottom_right_column;

		internal uint bottom_right_row;
	}
}
