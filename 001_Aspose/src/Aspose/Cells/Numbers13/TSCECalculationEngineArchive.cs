/*
 * Holds the calculation-engine message and parses only its dependency tracker, skipping every
 * other field by wire type. Constructing it replaces the owner-ID map on the shared Numbers13Data.
 * It also starts an empty owner-dependency list, which TSCEFormulaArchive.GetBinaryFormula reads
 * through that shared data.
 */
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    /// <summary>
    /// .TSCECalculationEngineArchive
    /// </summary>
    /// <remarks/>
    internal class TSCECalculationEngineArchive
    {
        private Numbers13Data numbersData;

        /// <remarks/>
        internal TSCEDependencyTrackerArchive dependency_tracker;

        internal System.Collections.Generic.List<TSCEFormulaOwnerDependenciesArchive> calcuEng_formula_owe_depen_list;

        internal TSCECalculationEngineArchive(Numbers13Data numbersData)
        {
            this.numbersData = numbersData;
            numbersData._TSCEOwnerIDMapArchive = new TSCEOwnerIDMapArchive();
            calcuEng_formula_owe_depen_list = new System.Collections.Generic.List<TSCEFormulaOwnerDependenciesArchive>();
        }

        internal void Read(ImpProtobuf impProtobuf)
        {
            // No length prefix is read first, so the reader must already sit on this message's
            // first tag.
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return;
                    case 2:
                        TSCEDependencyTrackerArchive item = new TSCEDependencyTrackerArchive(numbersData);
                        item.Read(impProtobuf);
                        // A repeated field 2 overwrites the tracker; only the last one is kept.
                        this.dependency_tracker = item;
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType); break;
                }
            }
        }
    }
}
