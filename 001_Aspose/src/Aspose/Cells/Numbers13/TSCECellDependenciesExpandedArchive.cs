/*
 * Parses a length-prefixed expanded cell-dependencies message and keeps only its expanded cell
 * record from field 1. Every other field is skipped by wire type. Field index 0 returns the
 * object, with cell_record still null if field 1 never appeared.
 */
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    /// <summary>
    /// .TSCECellDependenciesExpandedArchive
    /// </summary>
    /// <remarks/>
    internal class TSCECellDependenciesExpandedArchive
    {
        /// <remarks/>
        internal TSCECellRecordExpandedArchive cell_record;

        /// <remarks/>
        internal static TSCECellDependenciesExpandedArchive Read(ImpProtobuf impProtobuf)
        {
            TSCECellDependenciesExpandedArchive dependenciesExpandedArchive = new TSCECellDependenciesExpandedArchive();
            int length = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return dependenciesExpandedArchive;
                    case 1:
                        // A second field 1 replaces the first record rather than adding to it.
                        dependenciesExpandedArchive.cell_record = TSCECellRecordExpandedArchive.Read(impProtobuf);
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType); break;
                }
            }
        }

        public TSCECellDependenciesExpandedArchive()
        {
        }
    }
}
