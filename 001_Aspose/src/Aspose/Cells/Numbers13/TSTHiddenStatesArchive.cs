/*
 * Reads a hidden-states record: an identifier, one hidden-state extent for columns (field 2) and
 * one for rows (field 3). Each extent is parsed by a new TSTHiddenStateExtentArchive. Read returns
 * this once a tag with field index 0 ends the message, and extents absent from the message stay
 * null.
 */
using Aspose.Cells.Protobufs;


namespace Aspose.Cells.Numbers13
{
    /// <summary>
    /// Protobuf message: TST.HiddenStatesArchive
    /// </summary>
    internal class TSTHiddenStatesArchive
    {
        internal TSPUUID hidden_states_uid;
        internal TSTHiddenStateExtentArchive column_hidden_state_extent;
        internal TSTHiddenStateExtentArchive row_hidden_state_extent;

        /// <summary>
        /// Protobuf message: TST.HiddenStatesArchive
        /// </summary>
        internal TSTHiddenStatesArchive Read(ImpProtobuf impProtobuf)
        {
            int length = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0: return this;

                    // TSP.UUID hidden_states_uid = 1[default = nil];
                    case 1: hidden_states_uid = TSPUUID.Read(impProtobuf); break;

                    // TST.HiddenStateExtentArchive column_hidden_state_extent = 2[default = nil];
                    case 2:
                        // Using a separate extent instance for each field keeps column and row
                        // states apart. If field 2 repeats, the later extent replaces the earlier
                        // one.
                        TSTHiddenStateExtentArchive hidden = new TSTHiddenStateExtentArchive();
                        column_hidden_state_extent = hidden.Read(impProtobuf);
                        break;

                    // TST.HiddenStateExtentArchive row_hidden_state_extent = 3[default = nil];
                    case 3:
                        TSTHiddenStateExtentArchive hidden2 = new TSTHiddenStateExtentArchive();
                        row_hidden_state_extent = hidden2.Read(impProtobuf); 
                        break;
                    default: impProtobuf.SkipField(tag.WireType); break;
                }
            }
        }
    }
}
