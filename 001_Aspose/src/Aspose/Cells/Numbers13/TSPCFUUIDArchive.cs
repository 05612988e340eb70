/*
 * Holds a UUID that a protobuf message gives either as raw bytes (field 1) or as four 32-bit words
 * (fields 2 to 5). Read builds a new instance and fills whichever form the message carries;
 * unknown fields are skipped, and absent words stay 0.
 */
using Aspose.Cells.Protobufs;
using Aspose.Cells.Collections;

namespace Aspose.Cells.Numbers13
{
    internal class TSPCFUUIDArchive
    {
        internal byte[] uuid_bytes;
        internal uint uuid_w0;
        internal uint uuid_w1;
        internal uint uuid_w2;
        internal uint uuid_w3;
        internal TSPCFUUIDArchive()
        {
        }
        /// <summary>
        /// Builds a UUID from its four words directly, leaving uuid_bytes null.
        /// </summary>
        internal TSPCFUUIDArchive(uint uuidw0, uint uuidw1, uint uuidw2, uint uuidw3)
        {
            this.uuid_w0 = uuidw0;
            this.uuid_w1 = uuidw1;
            this.uuid_w2 = uuidw2;
            this.uuid_w3 = uuidw3;
        }
        /// <summary>
        /// Compares the four words only and ignores uuid_bytes, so two instances that carry only
        /// the byte form compare equal whatever their bytes. Any argument that is not a
        /// TSPCFUUIDArchive, including null, is unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            TSPCFUUIDArchive uuid = obj as TSPCFUUIDArchive;
            if (uuid == null)
            {
                return false;
            }
            return this.uuid_w0 == uuid.uuid_w0 &&
                uuid_w1 == uuid.uuid_w1 &&
                uuid_w2 == uuid.uuid_w2 &&
                uuid_w3 == uuid.uuid_w3;
        }
        /// <summary>
        /// Reads the length first, then reads tags until field index 0 ends the message; a repeated
        /// field keeps its last value.
        /// </summary>
        internal static TSPCFUUIDArchive Read(ImpProtobuf impProtobuf)
        {
            TSPCFUUIDArchive tSPCFUUIDArchive = new TSPCFUUIDArchive();
            int limit = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag protoTag = impProtobuf.ReadTag();
                switch (protoTag.FieldIndex)
                {
                    case 0:
                        {
                            return tSPCFUUIDArchive;
                        }
                    case 1:
                        {
                            tSPCFUUIDArchive.uuid_bytes = impProtobuf.ReadBytes();
                            break;
                        }
                    case 2:
                        {
                            tSPCFUUIDArchive.uuid_w0 = impProtobuf.ReadUInt32();
                            break;
                        }
                    case 3:
                        {
                            tSPCFUUIDArchive.uuid_w1 = impProtobuf.ReadUInt32();
                            break;
                        }
                    case 4:
                        {
                            tSPCFUUIDArchive.uuid_w2 = impProtobuf.ReadUInt32();
                            break;
                        }
                    case 5:
                        {
                            tSPCFUUIDArchive.uuid_w3 = impProtobuf.ReadUInt32();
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
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
