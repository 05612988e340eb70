/*
 * Holds a component entry of a Numbers package: its identifier, its locator strings and a table of
 * external references from a referenced object or component to a component. ReadComponentInfo
 * reads a component message and hands each field 6 entry to TspComponentExternalReference, which
 * adds it to the table. The static ReadComponentExternalReference makes the same table update
 * directly. CalcSerializedSize sums the bytes of a component message built from this instance's
 * identifier and locators plus fixed version lists, external references and trailing fields, and
 * caches the total.
 */
using System.Collections;
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    internal class TspComponentInfo
    {
        internal int identifier;
        internal string preferred_locator;
        internal string locator;
        /// <summary>
        /// Maps an int key to an int component identifier; it is filled only while reading, and a
        /// duplicate key makes Hashtable.Add throw.
        /// </summary>
        internal Hashtable external_references;
        internal bool IsParsed;
        private int memoizedSerializedSize = -1;
        internal int size;
        /// <summary>
        /// Payload byte counts of the two packed lists computed in CalcSerializedSize, without
        /// their tag and length bytes.
        /// </summary>
        private int readVersionMemoizedSerializedSize = -1;
        private int writeVersionMemoizedSerializedSize = -1;
        internal TspComponentInfo()
        {
            this.external_references = new Hashtable();
        }
        /// <summary>
        /// Field 10 and any unknown field are skipped by wire type. A repeated scalar field
        /// overwrites its earlier value, while each field 6 adds one table entry.
        /// </summary>
        internal static TspComponentInfo ReadComponentInfo(ImpProtobuf impProtobuf)
        {
            TspComponentInfo tspComponentInfo = new TspComponentInfo();
            int limit = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag protoTag = impProtobuf.ReadTag();
                switch (protoTag.FieldIndex)
                {
                    case 0:
                        {
                            return tspComponentInfo;
                        }
                    case 1:
                        {
                            // Narrowed from 64 bits to int; TspPackageMetadata stores this
                            // component under the identifier.
                            tspComponentInfo.identifier = (int)impProtobuf.ReadInt64();
                            break;
                        }
                    case 2:
                        {
                            tspComponentInfo.preferred_locator = impProtobuf.ReadString();
                            break;
                        }
                    case 3:
                        {
                            tspComponentInfo.locator = impProtobuf.ReadString();
                            break;
                        }
                    case 6:
                        {
                            TspComponentExternalReference tspComponentExternalReference = new TspComponentExternalReference();
                            tspComponentExternalReference.ReadComponentExternalReference(impProtobuf, tspComponentInfo);
                            break;
                        }

                    case 10:
                    default:
                        {
                            impProtobuf.SkipField(protoTag.WireType);
                            break;
                        }
                }
            }
        }
        /// <summary>
        /// Follows the same rules as TspComponentExternalReference.ReadComponentExternalReference
        /// but uses locals instead of an instance: the object identifier is the key when present,
        /// the component identifier otherwise.
        /// </summary>
        internal static void ReadComponentExternalReference(ImpProtobuf impProtobuf, TspComponentInfo componentInfo)
        {
            int limit = impProtobuf.ReadLength();
            int nComponentIdentifier = -1;
            int objectIdentifier = -1;
            while (true)
            {
                ProtobufTag protoTag = impProtobuf.ReadTag();
                switch (protoTag.FieldIndex)
                {
                    case 0:
                        {
                            if (objectIdentifier != -1)
                            {
                                componentInfo.external_references.Add(objectIdentifier, nComponentIdentifier);
                            }
                            else
                            {
                                componentInfo.external_references.Add(nComponentIdentifier, nComponentIdentifier);
                            }
                            return;
                        }
                    case 1:
                        {
                            nComponentIdentifier = (int)impProtobuf.ReadInt64();
                            break;
                        }
                    case 2:
                        {
                            objectIdentifier = (int)impProtobuf.ReadInt64();
                            break;
                        }
                    case 3:
                    default:
                        {
                            impProtobuf.SkipField(protoTag.WireType);
                            break;
                        }
                }
            }
        }
        internal int SerializedSize()
        {
            int cachedSize = this.memoizedSerializedSize;
            if (cachedSize != -1)
                return cachedSize;

            return CalcSerializedSize();
        }
        /// <summary>
        /// Once cached, the total is returned unchanged, and size mirrors it.
        /// </summary>
        internal int CalcSerializedSize()
        {
            this.size = this.memoizedSerializedSize;
            if (this.size != -1)
                return size;
            this.size = 0;

            // The identifier and both locators are always counted, whether or not they were read.
            this.size += ProBufOutputStream.ComputeUInt64Size(1, this.identifier);
            this.size += ProBufOutputStream.ComputeStringSize(2, this.preferred_locator);
            this.size += ProBufOutputStream.ComputeStringSize(3, this.locator);
            // The packed list holds 2, 0 and 0; under standard varint sizing each value takes one
            // byte, so the payload is 3 bytes and the field adds 3 + 1 tag byte + 1 length byte =
            // 5.
            PackedFields tmp1 = new PackedFields();
            tmp1.Reset();
            tmp1.AddInt32(2);
            tmp1.AddInt32(0);
            tmp1.AddInt32(0);
            var tmp1Size = 0;

            for (int i33 = 0; i33 < tmp1.Length; i33++)
            {
                tmp1Size += ProBufOutputStream.ComputeUInt32SizeNoTag((uint)tmp1.Int32Array[i33]);
            }
            this.size += tmp1Size;
            if (tmp1.Length != 0)
            {
                size += 1 + ProBufOutputStream.ComputeInt32SizeNoTag(tmp1Size);
            }
            this.readVersionMemoizedSerializedSize = tmp1Size;
            // A second packed list with the same three values adds another 5 bytes.
            PackedFields tmp2 = new PackedFields();
            tmp2.Reset();
            tmp2.AddInt32(2);
            tmp2.AddInt32(0);
            tmp2.AddInt32(0);
            int tmp2Size = 0;
            for (int i34 = 0; i34 < tmp2.Length; i34++)
            {
                tmp2Size += ProBufOutputStream.ComputeUInt32SizeNoTag((uint)tmp2.Int32Array[i34]);
            }
            this.size += tmp2Size;
            if (tmp2.Length != 0)
            {
                this.size += 1 + ProBufOutputStream.ComputeInt32SizeNoTag(tmp2Size);
            }
            writeVersionMemoizedSerializedSize = tmp2Size;
            {
                TspComponentExternalReference val35 = new TspComponentExternalReference();
                val35.hasComponentIdentifier = true;
                val35.hasObjectIdentifier = true;
                val35.hasIsWeak = true;
                int val35Size = val35.CalcSerializedSize();
                this.size += ProBufOutputStream.ComputeTagSize(6) + ProBufOutputStream.ComputeRawVarint32Size((uint)val35Size) + val35Size;
            }
            TspComponentExternalReference val36 = new TspComponentExternalReference();
            int val36Size = val36.CalcSerializedSize();
            this.size += ProBufOutputStream.ComputeTagSize(6) + ProBufOutputStream.ComputeRawVarint32Size((uint)val36Size) + val36Size;
            TspComponentExternalReference val37 = new TspComponentExternalReference();
            int val37Size = val37.CalcSerializedSize();
            this.size += ProBufOutputStream.ComputeTagSize(6) + ProBufOutputStream.ComputeRawVarint32Size((uint)val37Size) + val37Size;
            // Field 10 is counted as a false bool and field 12 as the constant 536; neither
            // depends on this instance's state.
            bool flag = false;
            this.size += ProBufOutputStream.ComputeBoolSize(10, flag);
            long val_ = 536L;
            this.size += ProBufOutputStream.ComputeUInt64Size(12, val_);
            this.memoizedSerializedSize = this.size;
            return this.size;
        }
    }
}
