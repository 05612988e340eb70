/*
 * Reads a merge owner record for a table and applies the merged areas its formula store describes
 * to the table's sheet. Read keeps the owner identifier and hands the store to
 * ReadTSTFormulaStoreArchive, which passes each repeated pair (field 3) to ReadFormulaStorePair.
 * That method parses the pair's value as a formula archive bound to the table model. When the pair
 * ends, it calls MergeArea with the model's sheet, so the model's sheet, data and parse info must
 * be set before Read.
 */
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    /// <summary>
    /// Protobuf message: TST.MergeOwnerArchive
    /// </summary>
    internal class TSTMergeOwnerArchive
    {
        TSTTableModelArchive tableModelArchive;
        TSPCFUUIDArchive cfuuid;
        internal TSTMergeOwnerArchive(TSTTableModelArchive tableModelArchive)
        {
            this.tableModelArchive = tableModelArchive;
        }

        /// <summary>
        /// Protobuf message: TST.MergeOwnerArchive
        /// </summary>
        internal void Read(ImpProtobuf impProtobuf)
        {
            int length = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0: return;

                    // TSP.CF.UUIDArchive merge_owner_uid = 1[default = nil];
                    case 1: cfuuid = TSPCFUUIDArchive.Read(impProtobuf); break;

                    // TST.FormulaStoreArchive store = 2[default = nil];
                    case 2: ReadTSTFormulaStoreArchive(impProtobuf); break;
                    default: impProtobuf.SkipField(tag.WireType); break;
                }
            }
        }
        private void ReadTSTFormulaStoreArchive(ImpProtobuf impProtobuf)
        {
            int length = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    // repeated formulastorepair pair = 3[packed = false];
                    case 0: return;
                    // Each field 3 is one pair. Merges are applied pair by pair as they are read,
                    // not after the whole store.
                    case 3: ReadFormulaStorePair(impProtobuf); break;
                    default: impProtobuf.SkipField(tag.WireType); break;
                }
            }

        }
        private void ReadFormulaStorePair(ImpProtobuf impProtobuf)
        {
            TSCEFormulaArchive archive = null;
            int length = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    // A pair without a value field leaves archive null and merges nothing. If the
                    // value field repeats, only the last parsed archive is merged.
                    case 0:
                        if (archive != null)
                        {
                            archive.MergeArea(tableModelArchive.sheet);
                        }
                        return;

                        // TST.FormulaArchive value = 2[default = nil];
                    case 2:
                        archive = new TSCEFormulaArchive(tableModelArchive, tableModelArchive.numbersData);
                        archive.Read(impProtobuf, tableModelArchive.FormulaParseRelInfo);
                        break;
                    // Fields other than the value, including the pair's field 1, are skipped.
                    default: impProtobuf.SkipField(tag.WireType); break;
                }
            }

        }
    }
}
