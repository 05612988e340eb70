/*
 * Parses a length-prefixed cell-dependencies message into its cell record (field 1) and dirty-cell
 * count (field 2). Other fields are skipped by wire type. Field index 0 ends the loop and returns
 * the object, with absent fields left at null or 0.
 */
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    /// <summary>
    /// .TSCECellDependenciesArchive
    /// </summary>
    /// <remarks/>
    internal class TSCECellDependenciesArchive
    {
        /// <remarks/>
        internal TSCECellRecordArchive cell_record;

        /// <remarks/>
        internal uint num_dirty_cells;

        /// <remarks/>
        internal static TSCECellDependenciesArchive Read(ImpProtobuf impProtobuf)
        {
            TSCECellDependenciesArchive cellDependenciesArchive = new TSCECellDependenciesArchive();
            // Consumes the message's length prefix so that the first tag read is its first field.
            int length = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return cellDependenciesArchive;
                    case 1:
                        cellDependenciesArchive.cell_record = TSCECellRecordArchive.Read(impProtobuf);
                        break;
                    case 2:
                        cellDependenciesArchive.num_dirty_cells = impProtobuf.ReadUInt32();
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType); break;
                }
            }
        }

        public TSCECellDependenciesArchive()
        {
        }
    }
}
