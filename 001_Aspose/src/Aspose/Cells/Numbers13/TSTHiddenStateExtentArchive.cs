/*
 * Reads the hidden-state record for one direction, rows or columns, from a length-prefixed
 * protobuf message into its own fields and returns itself. Base hidden states form a repeated
 * field: each is parsed by RowOrColumnState.Read and appended to base_hidden_state_list. The
 * summary state and the identifier are single values.
 */
using System.Collections.Generic;
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    /// <summary>
    /// Protobuf message: TST.HiddenStateExtentArchive
    /// </summary>
    internal class TSTHiddenStateExtentArchive
    {
        internal TSPUUID hidden_state_extent_uid;
        /// <summary>
        /// Holds only the last base state read. The full sequence is in base_hidden_state_list.
        /// </summary>
        internal RowOrColumnState base_hidden_states;
        /// <summary>
        /// Keeps the enum's zero value when field 3 is absent.
        /// </summary>
        internal RowOrColumnDirection row_or_column_direction;
        internal RowOrColumnState summary_hidden_states;
        internal List<RowOrColumnState> base_hidden_state_list;

        internal TSTHiddenStateExtentArchive()
        {
            this.base_hidden_state_list = new List<RowOrColumnState>();
        }

        /// <summary>
        /// Protobuf message: TST.HiddenStateExtentArchive
        /// </summary>
        internal TSTHiddenStateExtentArchive Read(ImpProtobuf impProtobuf)
        {
            int length = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    // Field index 0 ends the message. Returning this lets a caller create and read
                    // the record in one expression.
                    case 0: return this;

                    // TSP.UUID hidden_state_extent_uid = 1[default = nil];
                    case 1: hidden_state_extent_uid = TSPUUID.Read(impProtobuf); break;

                    // TST.RowOrColumnState base_hidden_states = 2;
                    case 2:
                        RowOrColumnState state = new RowOrColumnState();
                        base_hidden_states = state.Read(impProtobuf);
                        this.base_hidden_state_list.Add(base_hidden_states);
                        break;

                    // TST.RowOrColumnDirection row_or_column_direction = 3[default = tstrowcolumndirectionROW];
                    case 3: row_or_column_direction = (RowOrColumnDirection)impProtobuf.ReadEnum(); break;

                    // TST.RowOrColumnState summary_hidden_states = 12;
                    case 12:
                        RowOrColumnState state1 = new RowOrColumnState();
                        summary_hidden_states = state1.Read(impProtobuf);
                        break;
                    default: impProtobuf.SkipField(tag.WireType); break;
                }
            }
        }
    }
}
