/*
 * Parses one formula owner's dependency record: its owner UUID, internal ID and kind, expanded
 * cell dependencies, range dependencies, owner reference, base owner UUID and UUID references.
 * Read reads tags at once with no length prefix, so the caller must already be positioned at the
 * record's first tag. Read never fills the volatile, spanning, whole-owner, error or tiled
 * members. GetBinaryFormula in TSCEFormulaArchive uses formula_owner_uid and range_dependencies
 * from the records in the calculation engine's list.
 */
using Aspose.Cells.Protobufs;
using static Aspose.Cells.Numbers13.TSCEFormulaOwnerDependenciesArchive;

namespace Aspose.Cells.Numbers13
{
    /// <summary>
    /// .TSCEFormulaOwnerDependenciesArchive
    /// </summary>
    /// <remarks/>
    internal class TSCEFormulaOwnerDependenciesArchive
    {
        internal Numbers13Data _numbersData;

        /// <remarks/>
        internal TSPUUID formula_owner_uid;

        /// <remarks/>
        internal uint internal_formula_owner_id;

        /// <remarks/>
        internal uint owner_kind;

        /// <remarks/>
        internal TSCECellDependenciesExpandedArchive cell_dependencies;

        /// <remarks/>
        internal TSCERangeDependenciesArchive range_dependencies;

        /// <remarks/>
        internal TSCEVolatileDependenciesExpandedArchive volatile_dependencies;

        /// <summary>
        /// Empty nested types that only give a type to members that Read leaves null.
        /// </summary>
        internal class TSCEVolatileDependenciesExpandedArchive
        {
            public TSCEVolatileDependenciesExpandedArchive()
            {
            }
        }

        /// <remarks/>
        internal TSCESpanningDependenciesExpandedArchive spanning_column_dependencies;

        internal class TSCESpanningDependenciesExpandedArchive
        {
            public TSCESpanningDependenciesExpandedArchive()
            {
            }
        }

        /// <remarks/>
        internal TSCESpanningDependenciesExpandedArchive spanning_row_dependencies;

        /// <remarks/>
        internal TSCEWholeOwnerDependenciesExpandedArchive whole_owner_dependencies;

        internal class TSCEWholeOwnerDependenciesExpandedArchive
        {
            public TSCEWholeOwnerDependenciesExpandedArchive()
            {
            }
        }

        /// <remarks/>
        internal TSCECellErrorsArchive cell_errors;

        /// <remarks/>
        internal TSPReference formula_owner;

        /// <remarks/>
        internal TSPUUID base_owner_uid;

        /// <remarks/>
        internal TSCECellDependenciesTiledArchive tiled_cell_dependencies;

        internal class TSCECellDependenciesTiledArchive
        {
            public TSCECellDependenciesTiledArchive()
            {
            }
        }

        /// <remarks/>
        internal TSCEUuidReferencesArchive uuid_references;

        /// <remarks/>
        internal TSCERangeDependenciesTiledArchive tiled_range_dependencies;

        internal class TSCERangeDependenciesTiledArchive
        {
            public TSCERangeDependenciesTiledArchive()
            {
            }
        }

        internal TSCEFormulaOwnerDependenciesArchive(Numbers13Data numbersData)
        {
            this._numbersData = numbersData;
        }

        internal static TSCEFormulaOwnerDependenciesArchive Read(Numbers13Data numbersData, ImpProtobuf impProtobuf)
        {
            // The shared data is passed into the new record; it is not read from the stream.
            TSCEFormulaOwnerDependenciesArchive dependenciesArchive = new TSCEFormulaOwnerDependenciesArchive(numbersData);
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return dependenciesArchive;
                    case 1:
                        // Kept as a TSPUUID so that GetBinaryFormula can turn it into a string and
                        // compare it with a table ID.
                        dependenciesArchive.formula_owner_uid = TSPUUID.Read(impProtobuf);
                        break;
                    case 2:
                        dependenciesArchive.internal_formula_owner_id = impProtobuf.ReadUInt32();
                        break;
                    case 3:
                        dependenciesArchive.owner_kind = impProtobuf.ReadUInt32();
                        break;
                    case 4:
                        dependenciesArchive.cell_dependencies = TSCECellDependenciesExpandedArchive.Read(impProtobuf);
                        // continue and break both return to the loop here, so the two cases behave
                        // the same.
                        continue;
                    case 5:
                        TSCERangeDependenciesArchive rangeDependenciesArchive = new TSCERangeDependenciesArchive();
                        // GetBinaryFormula reads range_back_dependency_list from this member for
                        // every record whose owner matches the table.
                        dependenciesArchive.range_dependencies = rangeDependenciesArchive.Read(impProtobuf);
                        break;
                    case 11:
                        // Field 11 follows field 5 directly; numbers 6 to 10 and 13 reach the
                        // default case and are skipped by wire type.
                        dependenciesArchive.formula_owner = TSPReference.Read(impProtobuf);
                        break;
                    case 12:
                        dependenciesArchive.base_owner_uid = TSPUUID.Read(impProtobuf);
                        break;
                    case 14:
                        TSCEUuidReferencesArchive referencesArchive = new TSCEUuidReferencesArchive();
                        // As with field 5, what is stored is the value returned by the new
                        // instance's Read.
                        dependenciesArchive.uuid_references = referencesArchive.Read(impProtobuf);
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType); break;
                }
            }
        }
    }
}
