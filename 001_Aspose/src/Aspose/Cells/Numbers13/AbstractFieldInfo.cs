/*
 * Base for a protobuf field: a tag plus a value, sized and written by subclasses.
 */
namespace Aspose.Cells.Numbers13
{
    internal abstract class AbstractFieldInfo
    {
        internal Aspose.Cells.Protobufs.ProtobufTag tag;
        internal object value;

        internal abstract int GetSize();
        internal abstract void Write(ProBufOutputStream probufStream);
    }
}
