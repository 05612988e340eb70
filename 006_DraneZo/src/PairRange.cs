/// <summary>
/// A mutable pair of bytes reached by index 0 or 1.
/// </summary>
internal struct PairRange
{
    private byte first;
    private byte second;

    public PairRange(byte first, byte second)
    {
        this.first = first;
        this.second = second;
    }

    /// <summary>
    /// Index 0 is first and index 1 is second. Any other index throws IndexOutOfRangeException for
    /// both get and set. Because this is a struct, setting through a copy leaves the original
    /// unchanged.
    /// </summary>
    public byte this[int index]
    {
        get
        {
            switch (index)
            {
                case 0:
                    return first;
                case 1:
                    return second;
                default:
                    throw new System.IndexOutOfRangeException();
            }
        }
        set
        {
            switch (index)
            {
                case 0:
                    first = value;
                    break;
                case 1:
                    second = value;
                    break;
                default:
                    throw new System.IndexOutOfRangeException();
            }
        }
    }
}
