/*
 * Reads the package metadata message of a Numbers document and registers its component and data
 * entries in numbersData, keyed by their identifiers. Read takes tags straight from the current
 * position until field index 0 and reads no length prefix of its own. The document revision in
 * field 2 is parsed only to move past it. SerializedSize reports a cached size built from constant
 * content.
 */
using Aspose.Cells.Protobufs;
using Aspose.Cells.Collections;

namespace Aspose.Cells.Numbers13
{
    internal class TspPackageMetadata
    {
        private int memoizedSerializedSize = -1;
        internal int size = 0;
        internal TspPackageMetadata(Numbers13Data numbersData)
        {
        }
        internal TspPackageMetadata()
        {
        }
        internal static void Read(ImpProtobuf impProtobuf, Numbers13Data numbersData)
        {
            while (true)
            {
                ProtobufTag protoTag = impProtobuf.ReadTag();
                switch (protoTag.FieldIndex)
                {
                    case 0:
                        {
                            return;
                        }
                    case 2:
                        {
                            TSPDocumentRevision tSPDocumentRevision = new TSPDocumentRevision();
                            tSPDocumentRevision.Read(impProtobuf);
                            break;
                        }
                    case 3:
                        {
                            TspComponentInfo tspComponentInfo = TspComponentInfo.ReadComponentInfo(impProtobuf);
                            // The component's own identifier read from field 1 becomes the key, so
                            // components read without that field share key 0.
                            numbersData.ComponentInfos.Add(tspComponentInfo.identifier, tspComponentInfo);
                            break;
                        }
                    case 4:
                        {
                            TspDataInfo tspDataInfo = TspDataInfo.ReadDataInfo(impProtobuf);
                            numbersData.DataInfos.Add(tspDataInfo.identifier, tspDataInfo);
                            break;
                        }
                    case 6:
                    default:
                        {
                            impProtobuf.SkipField(protoTag.WireType);
                            break;
                        }
                }
            }
        }
        internal void Write(ByteArrayList expProtobuf)
        {
        }
        public int SerializedSize()
        {
            int cachedSize = this.memoizedSerializedSize;
            if (cachedSize != -1)
                return cachedSize;

            return CalcSerializedSize();
        }
        /// <summary>
        /// Sums field 1 as the constant 905220 and the bare size of a fresh TSPDocumentRevision,
        /// with no tag or length prefix for it; the result is cached on the first call.
        /// </summary>
        private int CalcSerializedSize()
        {
            int cachedSize = this.memoizedSerializedSize;
            if (cachedSize != -1)
                return cachedSize;

            cachedSize = 0;
            // required uint64 minimum_compatible_version = 1;
            {
                long val = 905220L;
                cachedSize += ProBufOutputStream.ComputeUInt64Size(1, val);
            }
            // required .TSP.DocumentRevision private_revision = 2;
            {
                TSPDocumentRevision val = new TSPDocumentRevision();
                cachedSize += val.CalcSerializedSize();
            }
            memoizedSerializedSize = cachedSize;
            return cachedSize;
        }
    }
}
