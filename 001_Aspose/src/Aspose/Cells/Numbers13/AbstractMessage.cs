/*
 * Base for a protobuf message with its definition, tag, fields and nested messages; subclasses
 * compute its size and write it.
 */
using System.Collections.Generic;

namespace Aspose.Cells.Numbers13
{
    internal abstract class AbstractMessage
    {
        internal DefMessage defMsg;
        internal Aspose.Cells.Protobufs.ProtobufTag tag;
        internal List<AbstractFieldInfo> fields;
        internal List<AbstractMessage> mesgs;

        internal abstract int GetSize();
        internal abstract void Write(ProBufOutputStream probufStream);

    }
}
