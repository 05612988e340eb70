/*
 * Decodes a protobuf map between column and row UUIDs and header indexes. The constructor sizes
 * the two index arrays from the caller's header column and row counts. Read then appends each UUID
 * from fields 1 and 4 to growing lists. It fills the index arrays in arrival order from fields 2
 * and 5, and returns the same instance once a tag with field index 0 arrives.
 */
using System.Collections.Generic;
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
	internal class ColumnRowUIDMapArchive
	{
		/// <summary>
		/// Holds only the most recently read column UUID; the full sequence is in
		/// sorted_column_uids_list.
		/// </summary>
		internal TSPUUID sorted_column_uids;

		internal uint column_index_for_uid;

		/// <summary>
		/// Holds only the most recently read row UUID; the full sequence is in
		/// sorted_row_uids_list.
		/// </summary>
		internal TSPUUID sorted_row_uids;

		internal uint row_index_for_uid;

		internal List<TSPUUID> sorted_column_uids_list;

		internal List<TSPUUID> sorted_row_uids_list;

		internal uint[] column_index_for_uid_array;

		internal uint[] row_index_for_uid_array;

		internal ColumnRowUIDMapArchive(int number_of_header_columns, int number_of_header_rows)
		{
			this.column_index_for_uid_array = new uint[number_of_header_columns];
			this.row_index_for_uid_array = new uint[number_of_header_rows];
			this.sorted_column_uids_list = new List<TSPUUID>();
			this.sorted_row_uids_list = new List<TSPUUID>();
		}

		/// <summary>
		/// The counters start at zero on each call, so index values are written from slot 0 of each
		/// array, while the UUID lists keep whatever they already hold.
		/// </summary>
		internal ColumnRowUIDMapArchive Read(ImpProtobuf impProtobuf)
		{
			int columnCount = 0;
			int rowCount = 0;
			for (;;)
			{
				ProtobufTag protobufTag = impProtobuf.ReadTag();
				switch (protobufTag.FieldIndex)
				{
				case 0:
					return this;
				case 1:
					this.sorted_column_uids = TSPUUID.Read(impProtobuf);
					this.sorted_column_uids_list.Add(this.sorted_column_uids);
					break;
				case 2:
					this.column_index_for_uid = impProtobuf.ReadUInt32();
					// More column indexes than header columns would overrun the array, so the file
					// is rejected. For example, with 3 header columns a fourth field-2 value
					// throws.
					if (columnCount >= this.column_index_for_uid_array.Length)
					{
						throw new CellsException(ExceptionType.IO, "Corrupted file.");
					}
					this.column_index_for_uid_array[columnCount] = this.column_index_for_uid;
					columnCount++;
					break;
				case 4:
					this.sorted_row_uids = TSPUUID.Read(impProtobuf);
					this.sorted_row_uids_list.Add(this.sorted_row_uids);
					break;
				case 5:
					this.row_index_for_uid = impProtobuf.ReadUInt32();
					// The same bound applies to rows: the number of field-5 values may not exceed
					// the header row count passed to the constructor.
					if (rowCount >= this.row_index_for_uid_array.Length)
					{
						throw new CellsException(ExceptionType.IO, "Corrupted file.");
					}
					this.row_index_for_uid_array[rowCount] = this.row_index_for_uid;
					rowCount++;
					break;
				default:
					impProtobuf.SkipField(protobufTag.WireType);
					break;
				}
			}
		}
	}
}
