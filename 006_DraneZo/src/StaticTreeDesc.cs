/// <summary>
/// Describes one code tree by its tree array, offsets, extra base, element count and maximum
/// length. It also holds shared static tables and three shared descriptors. The constructor only
/// stores its arguments and keeps the arrays it is given.
/// </summary>
internal sealed class StaticTreeDesc
{
    #region Fields
    internal static readonly short[] StaticLengthTree;
    internal static readonly short[] StaticDistanceTree;
    internal static StaticTreeDesc LengthDescriptor;
    internal static StaticTreeDesc DistanceDescriptor;
    internal static StaticTreeDesc BitLengthDescriptor;

    internal short[] tree;
    internal int[] offsets;
    internal int extraBase;
    internal int elementCount;
    internal int maxLength;
    #endregion

    #region Constructors
    internal StaticTreeDesc(short[] tree, int[] offsets, int extraBase, int elementCount, int maxLength)
    {
        this.tree = tree;
        this.offsets = offsets;
        this.extraBase = extraBase;
        this.elementCount = elementCount;
        this.maxLength = maxLength;
    }
    #endregion
}
