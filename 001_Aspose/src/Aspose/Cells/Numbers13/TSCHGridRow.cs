/*
 * Reads one chart grid row from a length-prefixed protobuf message into a single grid value
 * holding four doubles. TSCHGridRow.Read takes field 1 and hands it to TSCHGridValue.Read. That
 * method fills the four double fields from fields 1 to 4 in declaration order. Other fields are
 * skipped, and each loop stops on field 0.
 */
using Aspose.Cells.Protobufs;
using Aspose.Cells.Collections;

namespace Aspose.Cells.Numbers13
{
    class TSCHGridRow
    {
        internal TSCHGridValue grid_value;

        internal void Read(ImpProtobuf impProtobuf)
        {
            int length = impProtobuf.ReadLength();
            ProtobufTag protobufTag;
            while (true)
            {
                protobufTag = impProtobuf.ReadTag();
                switch (protobufTag.FieldIndex)
                {
                    case 0:
                        return;
                    case 1:
                        // If field 1 repeats, only the last value is kept, since each occurrence
                        // replaces grid_value with a new object.
                        grid_value = new TSCHGridRow.TSCHGridValue();
                        grid_value.Read(impProtobuf);
                        break;
                    default:
                        impProtobuf.SkipField(protobufTag.WireType);
                        break;
                }
            }
        }

        internal class TSCHGridValue
        {
            /// <summary>
            /// Fields absent from the message stay 0, so a 0 here cannot be told apart from a value
            /// that was never written.
            /// </summary>
            internal double numeric_value;
            internal double date_value_1_0;
            internal double duration_value;
            internal double date_value;

            internal void Read(ImpProtobuf impProtobuf)
            {
                int length = impProtobuf.ReadLength();
                ProtobufTag protobufTag;
                while (true)
                {
                    protobufTag = impProtobuf.ReadTag();
                    switch (protobufTag.FieldIndex)
                    {
                        case 0:
                            return;
                        case 1:
                            numeric_value = impProtobuf.ReadDouble();
                            break;
                        case 2:
                            date_value_1_0 = impProtobuf.ReadDouble();
                            break;
                        case 3:
                            duration_value = impProtobuf.ReadDouble();
                            break;
                        case 4:
                            date_value = impProtobuf.ReadDouble();
                            break;
                        default:
                            impProtobuf.SkipField(protobufTag.WireType);
                            break;
                    }
                }
            }
        }
    }
}
