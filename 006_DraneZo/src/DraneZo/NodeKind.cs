/*
 * Four node kinds, Alias, Mapping, Scalar and Sequence, numbered from zero to three.
 */
namespace DraneZo
{
    internal enum NodeKind
    {
        Alias = 0,
        Mapping = 1,
        Scalar = 2,
        Sequence = 3,
    }
}
