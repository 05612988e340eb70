/*
 * Reads a cell reference (row, column and table UUID) into this existing instance rather than
 * returning a new one. Unknown fields are skipped, and field index 0 ends the read.
 */
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    /// <summary>
    /// .TSCECellReferenceArchive
    /// </summary>
    /// <remarks/>
    internal class TSCECellReferenceArchive
    {
        /// <remarks/>
        internal uint column;

        /// <remarks/>
        internal uint row;

        /// <remarks/>
        internal TSPCFUUIDArchive table_id;

        /// <remarks/>
        internal void Read(ImpProtobuf impProtobuf)
        {
            int length = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return;
                    case 1:
                        // Row is field 1 and column is field 2, the reverse of the cell record and
                        // edge messages.
                        this.row = impProtobuf.ReadUInt32();
                        break;
                    case 2:
                        this.column = impProtobuf.ReadUInt32();
                        break;
                    case 3:
                        // Repeated fields overwrite; fields absent from the stream keep whatever
                        // value the instance already had.
                        this.table_id = TSPCFUUIDArchive.Read(impProtobuf);
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType); break;
                }
            }
        }

        public TSCECellReferenceArchive()
        {
        }
    }
}
