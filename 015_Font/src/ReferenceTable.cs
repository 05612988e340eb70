/// <summary>
/// Holds a short value array, an int index array, and count, offset and length fields. The
/// constructor is private, so instances can only be made inside the class; three are exposed as
/// static descriptors, next to two shared short arrays.
/// </summary>
internal sealed class ReferenceTable
{
    internal static readonly short[] ShortSetA;

    internal static readonly short[] ShortSetB;

    internal static readonly ReferenceTable DescriptorA;

    internal static readonly ReferenceTable DescriptorB;

    internal static readonly ReferenceTable DescriptorC;

    internal short[] Values;

    internal int[] Indices;

    internal int Count;

    internal int Offset;

    internal int Length;

    private ReferenceTable(short[] values, int[] indices, int count, int offset, int length)
    {
        Values = values;
        Indices = indices;
        Count = count;
        Offset = offset;
        Length = length;
    }
}
