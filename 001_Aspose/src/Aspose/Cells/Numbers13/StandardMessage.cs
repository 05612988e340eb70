/*
 * Represents a protobuf message built from a schema definition, holding scalar fields and nested
 * child messages, and writes both interleaved in field-index order. GetSize must run before Write,
 * because it stores the byte count in size and Write emits that stored value as the length prefix.
 * A parent's GetSize adds each child's stored size instead of recomputing it, so child sizes have
 * to be computed first, bottom up. A top-level message is written without a tag or a length
 * prefix.
 */
using System;
using System.Collections.Generic;

using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    class StandardMessage : AbstractMessage
    {
        /// <summary>
        /// True for the outermost message, which Write emits with no tag and no length prefix.
        /// </summary>
        internal bool isTopMsg;
        internal int oriSize;
        /// <summary>
        /// Body length in bytes, valid only after GetSize has run; Write uses it as the length
        /// prefix.
        /// </summary>
        internal int size;

        internal void Init(DefMessage defMessage)
        {
            this.defMsg = defMessage;
            fields = new List<AbstractFieldInfo>();
            mesgs = new List<AbstractMessage>();

            size = 0;
            tag = new ProtobufTag(0, WireType.LengthDelimited);
        }

        internal StandardMessage(DefMessage defMessage)
        {
            Init(defMessage);

            this.isTopMsg = false;
        }

        internal StandardMessage(DefMessage defMessage, bool topMsg)
        {
            Init(defMessage);

            this.isTopMsg = topMsg;
        }

        /// <summary>
        /// Example: a child of 10 bytes at field index 3 adds 10, plus 1 byte for the tag and 1
        /// byte for the length varint, so 12 in total.
        /// </summary>
        internal override Int32 GetSize()
        {
            size = 0;
            foreach (AbstractFieldInfo tmpField in fields)
            {
                size += tmpField.GetSize();
            }

            // The loop variable type casts each child to StandardMessage, so any other
            // AbstractMessage subtype in mesgs throws InvalidCastException here.
            foreach (StandardMessage tmpMsg in mesgs)
            {
                size += tmpMsg.size;
                size += ProBufOutputStream.ComputeTagSize(tmpMsg.tag.FieldIndex) + ProBufOutputStream.ComputeRawVarint32Size((UInt32)tmpMsg.size);
            }
            return size;
        }

        internal override void Write(ProBufOutputStream probufStream)
        {
            if (!this.isTopMsg)
            {
                // A message of this type gets only its length prefix and no tag of its own.
                if (defMsg.Type != ".TSP.ArchiveInfo")
                {
                    WireType type = WireFormat.GetWireType(FieldType.Message);
                    probufStream.WriteTag(tag.FieldIndex, type);
                }
                probufStream.WriteRawVarint32((uint)size);
            }

            // The fields are taken to be in ascending index order, so the first entry gives the
            // lowest index.
            int minind = -1;
            int maxind = -1;
            if (fields.Count != 0)
            {
                minind = fields[0].tag.FieldIndex;
                maxind = fields[fields.Count - 1].tag.FieldIndex;
            }

            if (mesgs.Count != 0)
            {
                int preind = -1;
                // Trace with fields at 1, 3 and 5 and a child at 4: preind is -1, so fields 1 and
                // 3 are written, then the child, preind becomes 4, and the final loop writes field
                // 5, giving the order 1, 3, 4, 5.
                foreach (AbstractMessage tmpMsg in mesgs)
                {
                    int curind = tmpMsg.tag.FieldIndex;
                    // Children whose index is below every field go out at once and leave preind
                    // unchanged.
                    if (curind < minind)
                    {
                        tmpMsg.Write(probufStream);
                        continue;
                    }

                    if (fields.Count != 0)
                    {
                        foreach (AbstractFieldInfo info in fields)
                        {
                            if (info.tag.FieldIndex < curind && info.tag.FieldIndex > preind)
                                info.Write(probufStream);
                        }
                        preind = curind;
                    }
                    tmpMsg.Write(probufStream);
                }
                // Writes the fields whose index lies above the last child that went through the
                // interleaving loop.
                if (fields.Count != 0)
                {
                    foreach (AbstractFieldInfo info in fields)
                    {
                        if (info.tag.FieldIndex > preind)
                            info.Write(probufStream);
                    }
                }
            }
            else
            {
                foreach (AbstractFieldInfo info in fields)
                {
                    info.Write(probufStream);
                }
            }
        }
    }
}
