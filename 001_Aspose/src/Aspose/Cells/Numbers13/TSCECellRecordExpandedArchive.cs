/*
 * Parses the expanded form of a cell record: coordinates, a dirty count, cycle and precedent
 * flags, and one expanded edges message. Unknown fields are skipped by wire type. Field index 0
 * returns the object, with unread members left at their defaults.
 */
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    /// <summary>
    /// .TSCECellRecordExpandedArchive
    /// </summary>
    /// <remarks/>
    internal class TSCECellRecordExpandedArchive
    {
        /// <remarks/>
        internal uint column;

        /// <remarks/>
        internal uint row;

        /// <remarks/>
        internal uint dirty_self_plus_precedents_count;

        /// <remarks/>
        internal bool is_in_a_cycle;

        /// <remarks/>
        internal bool has_calculated_precedents;

        /// <remarks/>
        internal TSCEExpandedEdgesArchive edges;

        /// <remarks/>
        internal static TSCECellRecordExpandedArchive Read(ImpProtobuf impProtobuf)
        {
            TSCECellRecordExpandedArchive recordExpandedArchive = new TSCECellRecordExpandedArchive();
            // Consumes this record's length prefix before its tags.
            int length = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return recordExpandedArchive;
                    case 1:
                        recordExpandedArchive.column = impProtobuf.ReadUInt32();
                        break;
                    case 2:
                        recordExpandedArchive.row = impProtobuf.ReadUInt32();
                        break;
                    case 3:
                        recordExpandedArchive.dirty_self_plus_precedents_count = impProtobuf.ReadUInt32();
                        break;
                    case 4:
                        recordExpandedArchive.is_in_a_cycle = impProtobuf.ReadBool();
                        break;
                    case 5:
                        // The numbering differs from TSCECellRecordArchive. Here
                        // has_calculated_precedents is field 5 and edges is field 6, while in the
                        // compact record those numbers hold an edge and the formula flag.
                        recordExpandedArchive.has_calculated_precedents = impProtobuf.ReadBool();
                        break;
                    case 6:
                        // The expanded edges reader consumes its own length prefix, so nothing
                        // more is read here.
                        recordExpandedArchive.edges = TSCEExpandedEdgesArchive.Read(impProtobuf);
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType); break;
                }
            }
        }

        public TSCECellRecordExpandedArchive()
        {
        }
    }
}
