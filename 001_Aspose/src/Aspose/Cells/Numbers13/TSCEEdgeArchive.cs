/*
 * Parses one dependency edge: a column, a row, a precedent flag and an owner UUID. Field 4 has no
 * case and is skipped like any unknown field. Field index 0 returns the edge, with absent members
 * left at 0, false or null.
 */
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    /// <summary>
    /// .TSCEEdgeArchive
    /// </summary>
    /// <remarks/>
    internal class TSCEEdgeArchive
    {
        /// <remarks/>
        internal uint column;

        /// <remarks/>
        internal uint row;

        /// <remarks/>
        internal bool is_precedent;

        /// <remarks/>
        internal TSPCFUUIDArchive owner_id;

        /// <remarks/>
        internal static TSCEEdgeArchive Read(ImpProtobuf impProtobuf)
        {
            TSCEEdgeArchive tscEdgeArchive = new TSCEEdgeArchive();
            // Consumes the edge's length prefix before its fields.
            int length = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return tscEdgeArchive;
                    case 1:
                        // Column is field 1 and row is field 2, as in TSCECellRecordArchive.
                        tscEdgeArchive.column = impProtobuf.ReadUInt32();
                        break;
                    case 2:
                        tscEdgeArchive.row = impProtobuf.ReadUInt32();
                        break;
                    case 3:
                        tscEdgeArchive.is_precedent = impProtobuf.ReadBool();
                        break;
                    case 5:
                        // The UUID reader consumes its own nested message.
                        tscEdgeArchive.owner_id = TSPCFUUIDArchive.Read(impProtobuf);
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType); break;
                }
            }
        }

        public TSCEEdgeArchive()
        {
        }
    }
}
