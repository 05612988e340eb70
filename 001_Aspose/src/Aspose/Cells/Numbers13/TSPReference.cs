/*
 * Reads a reference message whose field 1 identifies the referenced object.
 * TSKCustomFormatListArchive passes this identifier to CreateProtobuf to reach the message it
 * points to. Fields 2 and 3 are kept as read, and unknown fields are skipped.
 */
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    internal class TSPReference
    {
        internal int identifier;
        internal int deprecated_type;
        internal bool deprecated_is_external;
        internal static TSPReference Read(ImpProtobuf impProtobuf)
        {
            TSPReference tSPReference = new TSPReference();
            int limit = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag protoTag = impProtobuf.ReadTag();
                switch (protoTag.FieldIndex)
                {
                    case 0:
                        {
                            return tSPReference;
                        }
                    case 1:
                        {
                            // The 64-bit identifier is narrowed to int by the cast, so it has to
                            // fit in 32 bits to match identifiers that are held as int elsewhere,
                            // such as component identifiers.
                            tSPReference.identifier = (int)impProtobuf.ReadInt64();
                            break;
                        }
                    case 2:
                        {
                            tSPReference.deprecated_type = impProtobuf.ReadInt32();
                            break;
                        }
                    case 3:
                        {
                            tSPReference.deprecated_is_external = impProtobuf.ReadBool();
                            break;
                        }
                    default:
                        {
                            impProtobuf.SkipField(protoTag.WireType);
                            break;
                        }
                }
            }
        }
    }
}
