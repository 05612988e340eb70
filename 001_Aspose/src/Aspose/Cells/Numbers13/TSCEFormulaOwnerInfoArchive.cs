/*
 * Parses one formula owner's info: its owner UUID, compact cell dependencies and owner reference.
 * Fields 3 to 6, 8 and 9 are skipped explicitly and unknown fields by default. Read never sets the
 * range, volatile, spanning, whole-owner or error members.
 */
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    /// <summary>
    /// .TSCEFormulaOwnerInfoArchive
    /// </summary>
    /// <remarks/>
    internal class TSCEFormulaOwnerInfoArchive
    {
        /// <remarks/>
        internal TSPCFUUIDArchive formula_owner_id;

        /// <remarks/>
        internal TSCECellDependenciesArchive cell_dependencies;

        /// <remarks/>
        internal TSCERangeDependenciesArchive range_dependencies;

        /// <remarks/>
        internal TSCEVolatileDependenciesArchive volatile_dependencies;

        /// <remarks/>
        internal TSCESpanningDependenciesArchive spanning_column_dependencies;

        /// <remarks/>
        internal TSCESpanningDependenciesArchive spanning_row_dependencies;

        /// <remarks/>
        internal TSCEWholeOwnerDependenciesArchive whole_owner_dependencies;

        /// <remarks/>
        internal TSCECellErrorsArchive cell_errors;

        /// <remarks/>
        internal TSPReference formula_owner;

        /// <summary>
        /// Points back to this same object once a non-null owner reference is read, and stays null
        /// otherwise; TSCEDependencyTrackerArchive adds this value to its list.
        /// </summary>
        internal TSCEFormulaOwnerInfoArchive FormulaOwnerInfo;

        internal TSCEFormulaOwnerInfoArchive()
        {

        }

        internal static TSCEFormulaOwnerInfoArchive Read(ImpProtobuf impProtobuf)
        {
            // Consumes this message's length prefix before its tags.
            int length = impProtobuf.ReadLength();
            TSCEFormulaOwnerInfoArchive info = new TSCEFormulaOwnerInfoArchive();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return info;
                    case 1:
                        info.formula_owner_id = TSPCFUUIDArchive.Read(impProtobuf);
                        // continue and break both return to the loop, so the mixed use has the
                        // same effect.
                        continue;
                    case 2:
                        info.cell_dependencies = TSCECellDependenciesArchive.Read(impProtobuf);
                        continue;
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 8:
                    case 9:
                        impProtobuf.SkipField(tag.WireType);
                        continue;
                    case 7:
                        info.formula_owner = TSPReference.Read(impProtobuf);
                        // If field 7 repeats and a later read gives null, FormulaOwnerInfo keeps
                        // pointing to this object from the earlier read.
                        if (info.formula_owner != null)
                        {
                            info.FormulaOwnerInfo = info;
                        }
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType); break;
                }
            }
        }
    }
}
