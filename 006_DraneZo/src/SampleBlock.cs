/// <summary>
/// Value type pairing an int sample array with a long offset; copies of it share the same array.
/// </summary>
internal struct SampleBlock
{
    public int[] Samples;
    public long Offset;
}
