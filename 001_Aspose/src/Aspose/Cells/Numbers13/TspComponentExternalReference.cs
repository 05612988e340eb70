/*
 * Reads one external reference of a component, made of a component identifier and an optional
 * object identifier, and records it in the owning TspComponentInfo's external_references table. It
 * can also compute the serialized size of a reference from its has-flags, caching the result in
 * memoizedSerializedSize.
 */
using Aspose.Cells.Collections;
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    internal class TspComponentExternalReference
    {
        internal int component_identifier;
        internal int object_identifier;
        internal bool is_weak;
        internal bool hasComponentIdentifier;
        internal bool hasObjectIdentifier;
        internal bool hasIsWeak;
        int size;
        internal int memoizedSerializedSize = -1;
        internal TspComponentExternalReference()
        {
            this.hasComponentIdentifier = false;
            this.hasObjectIdentifier = false;
            this.hasIsWeak = false;
        }
        internal void ReadComponentExternalReference(ImpProtobuf impProtobuf, TspComponentInfo componentInfo)
        {
            this.size = impProtobuf.ReadLength();
            // Both identifiers start at -1, so the end-of-message step can tell whether an object
            // identifier was present.
            this.component_identifier = -1;
            this.object_identifier = -1;
            while (true)
            {
                ProtobufTag protoTag = impProtobuf.ReadTag();
                switch (protoTag.FieldIndex)
                {
                    case 0:
                        {
                            // The key is the object identifier when present, otherwise the
                            // component identifier, and the value is always the component
                            // identifier. Component 5 with object 12 stores 12 → 5; component 5
                            // alone stores 5 → 5. Hashtable.Add throws for a key already in the
                            // table.
                            if (this.object_identifier != -1)
                            {
                                componentInfo.external_references.Add(this.object_identifier, this.component_identifier);
                            }
                            else
                            {
                                componentInfo.external_references.Add(this.component_identifier, this.component_identifier);
                            }
                            return;
                        }
                    case 1:
                        {
                            this.component_identifier = (int)impProtobuf.ReadInt64();
                            break;
                        }
                    case 2:
                        {
                            this.object_identifier = (int)impProtobuf.ReadInt64();
                            break;
                        }
                    // Field 3 is skipped, so reading never sets is_weak.
                    case 3:
                    default:
                        {
                            impProtobuf.SkipField(protoTag.WireType);
                            break;
                        }
                }
            }
        }
        internal void WriteTo(ByteArrayList output)
        {
        }
        internal int SerializedSize()
        {
            int cachedSize = this.memoizedSerializedSize;
            if (cachedSize != -1)
                return cachedSize;

            return CalcSerializedSize();
        }
        /// <summary>
        /// Adds the size of each field whose has-flag is set; a new instance has all flags false,
        /// so its size is 0. The first computed size is cached and returned from then on.
        /// </summary>
        internal int CalcSerializedSize()
        {
            int cachedSize = this.memoizedSerializedSize;
            if (cachedSize != -1)
                return cachedSize;
            cachedSize = 0;
            if (hasComponentIdentifier)
            {
                component_identifier = 1;
                cachedSize += ProBufOutputStream.ComputeUInt64Size(1, component_identifier);
            }
            if (hasObjectIdentifier)
            {
                cachedSize += ProBufOutputStream.ComputeUInt64Size(2, object_identifier);
            }
            if (hasIsWeak)
            {
                is_weak = true;
                cachedSize += ProBufOutputStream.ComputeBoolSize(3, is_weak);
            }
            this.memoizedSerializedSize = cachedSize;
            return cachedSize;
        }
    }
}
