/*
 * Reads a hidden-states owner record: an owner identifier and one nested hidden-states record.
 * Read returns this when a tag with field index 0 ends the message. Either field stays null when
 * absent, and a repeated field keeps its last value.
 */
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    /// <summary>
    /// Protobuf message: TST.HiddenStatesOwnerArchive
    /// </summary>
    internal class TSTHiddenStatesOwnerArchive
    {
        internal TSPUUID owner_uid;
        internal TSTHiddenStatesArchive hidden_states;

        /// <summary>
        /// Protobuf message: TST.HiddenStatesOwnerArchive
        /// </summary>
        internal TSTHiddenStatesOwnerArchive Read(ImpProtobuf impProtobuf)
        {
            int length = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0: return this;

                    // TSP.UUID owner_uid = 1[default = nil];
                    case 1: owner_uid = TSPUUID.Read(impProtobuf); break;

                    // TST.HiddenStatesArchive hidden_states = 2[default = nil];
                    case 2:
                        // The nested record is read by a new TSTHiddenStatesArchive, whose Read
                        // returns itself.
                        TSTHiddenStatesArchive hidden = new TSTHiddenStatesArchive();
                        hidden_states = hidden.Read(impProtobuf);
                        break;
                    default: impProtobuf.SkipField(tag.WireType); break;
                }
            }
        }
    }
}
