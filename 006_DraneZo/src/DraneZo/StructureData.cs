/*
 * Plain record of unsigned offsets, lengths, counts, indexes and ids that link to parent and next
 * entries, with one 16-bit flags field.
 */
namespace DraneZo
{
    internal struct StructureData
    {
        internal uint Id;
        internal uint Kind;
        internal uint Offset;
        internal uint Length;
        internal ushort Flags;
        internal uint Count;
        internal uint FirstIndex;
        internal uint LastIndex;
        internal uint DataOffset;
        internal uint DataLength;
        internal uint NameOffset;
        internal uint NameLength;
        internal uint ParentId;
        internal uint NextId;
    }
}
