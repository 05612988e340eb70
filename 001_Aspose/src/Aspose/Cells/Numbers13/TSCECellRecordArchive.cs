/*
 * Parses one compact cell record of the dependency graph: its coordinates, a dirty count, several
 * flags, and either a single edge or packed edges. Each field number maps to one member. Nested
 * edge messages are read by their own static readers. Any unknown field is skipped by wire type so
 * the stream stays aligned.
 */
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    ///<summary>
    ///.TSCECellRecordArchive
    ///</summary>
    internal class TSCECellRecordArchive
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
        internal TSCEEdgeArchive edge;

        /// <remarks/>
        internal bool contains_a_formula;

        /// <remarks/>
        internal bool has_calculated_precedents;

        /// <remarks/>
        internal bool calculate_precedents_on_next_recalc;

        /// <remarks/>
        internal bool translate_for_excel_import_on_next_recalc;

        internal TSCEEdgesArchive edges;

        /// <remarks/>
        internal static TSCECellRecordArchive Read(ImpProtobuf impProtobuf)
        {
            TSCECellRecordArchive cellRecordArchive = new TSCECellRecordArchive();
            // Consumes the record's length prefix; the tags that follow belong to this record.
            int length = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                // Fields may come in any order because each tag is dispatched by number. Absent
                // numeric fields stay 0 and absent flags stay false.
                switch (tag.FieldIndex)
                {
                    case 0:
                        return cellRecordArchive;
                    case 1:
                        // Here column is field 1 and row is field 2, the opposite of
                        // TSCECellReferenceArchive, so keep the numbers apart when editing.
                        cellRecordArchive.column = impProtobuf.ReadUInt32();
                        break;
                    case 2:
                        cellRecordArchive.row = impProtobuf.ReadUInt32();
                        break;
                    case 3:
                        cellRecordArchive.dirty_self_plus_precedents_count = impProtobuf.ReadUInt32();
                        break;
                    case 4:
                        cellRecordArchive.is_in_a_cycle = impProtobuf.ReadBool();
                        break;
                    case 5:
                        // Field 5 holds a single edge and field 9 the packed edges; both may be
                        // present and are kept separately.
                        cellRecordArchive.edge = TSCEEdgeArchive.Read(impProtobuf);
                        break;
                    case 6:
                        cellRecordArchive.contains_a_formula = impProtobuf.ReadBool();
                        break;
                    case 7:
                        cellRecordArchive.has_calculated_precedents = impProtobuf.ReadBool();
                        break;
                    case 8:
                        cellRecordArchive.calculate_precedents_on_next_recalc = impProtobuf.ReadBool();
                        break;
                    case 9:
                        // Repeating field 9 replaces the earlier edges object rather than merging
                        // with it.
                        cellRecordArchive.edges = TSCEEdgesArchive.Read(impProtobuf);
                        break;
                    case 10:
                        cellRecordArchive.translate_for_excel_import_on_next_recalc = impProtobuf.ReadBool();
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType); break;
                }
            }
        }

        public TSCECellRecordArchive()
        {
        }
    }
}
