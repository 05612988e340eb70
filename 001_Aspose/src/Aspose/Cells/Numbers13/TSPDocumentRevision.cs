/*
 * Reads and sizes a document revision message made of a 64-bit sequence (field 1), an identifier
 * string (field 2) and a 32-bit sequence (field 3). Read fills this instance and returns it, so
 * calls can be chained. Write computes and caches the serialized size, then writes the three
 * fields in field-number order. The size is kept in memoizedSerializedSize, where -1 means it has
 * not been computed.
 */
using Aspose.Cells.Protobufs;
using Aspose.Cells.Collections;

namespace Aspose.Cells.Numbers13
{
    internal class TSPDocumentRevision
    {
        private int memoizedSerializedSize = -1;
        internal int sequence_32;
        internal string identifier;
        internal long sequence_64;
        internal int size;
        /// <summary>
        /// Unknown fields are skipped by wire type, and a repeated field keeps its last value.
        /// </summary>
        internal TSPDocumentRevision Read(ImpProtobuf impProtobuf)
        {
            int limit = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag protoTag = impProtobuf.ReadTag();
                switch (protoTag.FieldIndex)
                {
                    case 0:
                        {
                            return this;
                        }
                    case 1:
                        {
                            this.sequence_64 = impProtobuf.ReadUInt64();
                            break;
                        }
                    case 2:
                        {
                            this.identifier = impProtobuf.ReadString();
                            break;
                        }
                    case 3:
                        {
                            this.sequence_32 = impProtobuf.ReadInt32();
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
        internal void Write(ByteArrayList output)
        {
            // Fills the size cache before any bytes are written.
            this.CalcSerializedSize();
            ProBufOutputStream expProtobuf = ProBufOutputStream.CreateInstance(output.DataBuffer);
            expProtobuf.WriteUInt64(1, "sequence_64", this.sequence_64);
            expProtobuf.WriteString(2, "identifier", this.identifier);
            expProtobuf.WriteInt32(3, "sequence_64", this.sequence_32);
        }
        internal int SerializedSize()
        {
            int cachedSize = this.memoizedSerializedSize;
            if (cachedSize != -1)
                return cachedSize;

            return CalcSerializedSize();
        }
        /// <summary>
        /// Once a size is cached, it is returned even if fields change later, so it must be
        /// computed only after all fields are set. The size field mirrors the cached value.
        /// </summary>
        internal int CalcSerializedSize()
        {
            this.size = this.memoizedSerializedSize;
            if (this.size != -1)
                return this.size;

            this.size = 0;
            // required int32 sequence_32 = 3;
            {
                this.size += ProBufOutputStream.ComputeInt32Size(3, this.sequence_32);
            }
            // required string identifier = 2;
            {
                this.size += ProBufOutputStream.ComputeStringSize(2, this.identifier);
            }
            // required uint64 sequence_64 = 1;
            {
                this.size += ProBufOutputStream.ComputeUInt64Size(1, this.sequence_64);
            }
            this.memoizedSerializedSize = this.size;
            return this.size;
        }
    }

}
