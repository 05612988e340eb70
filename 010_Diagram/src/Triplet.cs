/*
 * Holds three shorts, built directly, from ints or from a flat array.
 */
#pragma warning disable 1591

internal sealed class Triplet
{
    #region Constructors and Destructor

    public Triplet(short first, short second, short third)
    {
        this.first = first;
        this.second = second;
        this.third = third;
    }

    /// <summary>
    /// Ints are cast to short with truncation, so 70000 becomes 4464.
    /// </summary>
    public Triplet(int first, int second, int third)
        : this((short)first, (short)second, (short)third)
    {
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Triplet number index sits at values[3*index] through values[3*index+2]; index 2 reads
    /// elements 6, 7 and 8.
    /// </summary>
    public static Triplet FromArray(short[] values, int index)
    {
        int pos = index * 3;
        return new Triplet(values[pos], values[pos + 1], values[pos + 2]);
    }

    #endregion

    #region Public Fields

    public readonly short second;
    public readonly short first;
    public readonly short third;

    #endregion
}
