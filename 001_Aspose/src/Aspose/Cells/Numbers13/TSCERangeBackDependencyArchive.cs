/*
 * Parses one range back dependency: the coordinates of the cell it belongs to and an internal
 * range reference. TSCEFormulaArchive.GetBinaryFormula compares the row and column with the
 * formula's base cell and takes the range's corners as offsets.
 */
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    /// <summary>
    /// .TSCERangeBackDependencyArchive
    /// </summary>
    /// <remarks/>
    internal class TSCERangeBackDependencyArchive
    {
        /// <remarks/>
        internal uint cell_coord_row;

        /// <remarks/>
        internal uint cell_coord_column;

        /// <remarks/>
        internal TSCEInternalRangeReferenceArchive internal_range_reference;

        /// <remarks/>
        internal TSCERangeBackDependencyArchive Read(ImpProtobuf impProtobuf)
        {
            TSCERangeBackDependencyArchive backDependencyArchive = new TSCERangeBackDependencyArchive();
            int length = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return backDependencyArchive;
                    case 1:
                        backDependencyArchive.cell_coord_row = impProtobuf.ReadUInt32();
                        break;
                    case 2:
                        backDependencyArchive.cell_coord_column = impProtobuf.ReadUInt32();
                        break;
                    case 3:
                        // Field 3 is skipped explicitly, so it is never stored.
                        impProtobuf.SkipField(tag.WireType);
                        break;
                    case 4:
                        backDependencyArchive.internal_range_reference = TSCEInternalRangeReferenceArchive.Read(impProtobuf);
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType); break;
                }
            }
        }

        public TSCERangeBackDependencyArchive()
        {
        }
    }
}
