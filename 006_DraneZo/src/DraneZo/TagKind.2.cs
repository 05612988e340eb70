/*
 * Four tag kinds with explicit values; NoTag is zero, so default(TagKind) is NoTag.
 */
namespace DraneZo
{
    internal enum TagKind
    {
        NoTag = 0,
        LigTag = 1,
        ListTag = 2,
        ExtTag = 3
    }
}
