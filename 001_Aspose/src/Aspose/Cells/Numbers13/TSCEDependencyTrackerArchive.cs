/*
 * Parses the dependency tracker, gathering formula-owner infos, a dirty-leaf cell reference, an
 * owner-ID map, a formula count and owner-dependency references. Repeated fields 1 and 6 are
 * appended to lists, while fields 2, 3 and 5 keep only the last value read. The owner-ID map read
 * here is a new object, separate from the one the calculation engine puts on the shared
 * Numbers13Data.
 */
using Aspose.Cells.Numbers13;
using Aspose.Cells.Protobufs;
using System.Collections.Generic;

namespace Aspose.Cells.Numbers13
{
    /// <summary>
    /// .TSCEDependencyTrackerArchive
    /// </summary>
    /// <remarks/>
    internal class TSCEDependencyTrackerArchive
    {
        internal Numbers13Data numbersData;

        /// <remarks/>
        internal TSCEFormulaOwnerInfoArchive formula_owner_info;

        /// <remarks/>
        internal TSCECellReferenceArchive dirty_leaf;

        /// <remarks/>
        internal TSCEOwnerIDMapArchive owner_id_map;

        /// <remarks/>
        internal long number_of_formulas;

        /// <remarks/>
        internal TSPReference formula_owner_dependencies;

        internal System.Collections.Generic.List<TSPReference> formula_owner_dependencies_list;

        internal List<TSCEFormulaOwnerInfoArchive> formula_owner_info_list;

        internal TSCEDependencyTrackerArchive(Numbers13Data numbersData)
        {
            this.numbersData = numbersData;
            formula_owner_dependencies_list = new List<TSPReference>();
            formula_owner_info_list = new List<TSCEFormulaOwnerInfoArchive>();
        }

        /// <remarks/>
        internal void Read(ImpProtobuf impProtobuf)
        {
            // Consumes the tracker's length prefix before reading its fields.
            int length = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return;
                    case 1:
                        TSCEFormulaOwnerInfoArchive infoArchive = TSCEFormulaOwnerInfoArchive.Read(impProtobuf);
                        // FormulaOwnerInfo is the info itself only when its field 7 gave a
                        // non-null owner reference; any other entry is added to the list as null.
                        this.formula_owner_info_list.Add(infoArchive.FormulaOwnerInfo);
                        break;
                    case 2:
                        TSCECellReferenceArchive cellReferenceArchive = new TSCECellReferenceArchive();
                        cellReferenceArchive.Read(impProtobuf);
                        this.dirty_leaf = cellReferenceArchive;
                        break;
                    case 3:
                        TSCEOwnerIDMapArchive mapArchive = new TSCEOwnerIDMapArchive();
                        mapArchive.Read(impProtobuf);
                        this.owner_id_map = mapArchive;
                        break;
                    case 4:
                        // Field 4 is skipped explicitly, so it is never stored.
                        impProtobuf.SkipField(tag.WireType);
                        break;
                    case 5:
                        this.number_of_formulas = impProtobuf.ReadInt64();
                        break;
                    case 6:
                        // formula_owner_dependencies holds the last reference, while the list
                        // keeps every one in stream order.
                        this.formula_owner_dependencies = TSPReference.Read(impProtobuf);
                        formula_owner_dependencies_list.Add(formula_owner_dependencies);
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType); break;
                }
            }
        }
    }
}
