/*
 * An abstract bit set whose factories pick an implementation by size: ddb for up to 32 bits and
 * dda beyond that. Bit reads and writes through the base API go to the abstract indexer, and the
 * base clear methods throw CellsException.
 */
using Aspose.Cells;

internal abstract partial class FlagSet2 :
    BitSet {
    protected FlagSet2() {
    }

    public static FlagSet2 Create2(int c) {
        if (c <= 32) {
            return new ddb(c);
        }

        return new dda(c);
    }

    public static FlagSet2 CreateFromArray(bool[] c) {
        if (c.Length <= 32) {
            return new ddb(c, 0, c.Length);
        }

        return new dda(c, 0, c.Length);
    }

    /// <summary>
    /// The implementation is chosen by the whole array length, not by the range length g, so a
    /// 10-bit range of a 40-element array still gets dda.
    /// </summary>
    public static FlagSet2 CreateFromRange(bool[] c, int e, int g) {
        if (c.Length <= 32) {
            return new ddb(c, e, g);
        }

        return new dda(c, e, g);
    }

    public abstract void CopyBitsFrom(int p0, FlagSet2 p1, int p2, int p3);

    public abstract bool IsSubsetOf(FlagSet2 p0);

    public abstract bool MatchesArray(bool[] p0);

    public abstract bool IsEmpty2();

    public abstract bool AnyInRange(int p0, int p1);

    public abstract bool IsFull2();

    public abstract bool AllInRange(int p0, int p1);

    public override bool IsSupported() {
        return false;
    }

    public override void ClearAll() {
        throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301368193));
    }

    public override void ClearRange(int c, int e) {
        throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301368193));
    }

    [System.Runtime.CompilerServices.IndexerName("Bits")]
    public abstract bool this[int p0] { get; set; }

    public override bool IsBitSet(int c) {

        return this[c];
    }

    public override void SetBit(int c, bool e) {

        this[c] = e;
    }

    /// <summary>
    /// These base overrides return a fixed answer without reading any bit, whatever the set holds.
    /// </summary>
    public override bool GetBit(int c) {

        return true;
    }

    public override bool IsEmpty() {

        return true;
    }

    public override bool AllBitsIn(int c, int e) {

        return true;
    }

    public override bool IsFull() {

        return false;
    }

    public override bool AnyBitsIn(int c, int e) {

        return false;
    }

    internal abstract int GetCapacity();

    internal abstract FlagSet2 Slice(int p0);

    /// <summary>
    /// Moves the bits of c from position e to position g. A right shift clears the sign bit first
    /// so no ones are shifted in: c = -8, e = 3, g = 0 gives 0x7FFFFFFC &gt;&gt; 2 = 0x1FFFFFFF.
    /// </summary>
    internal static int ShiftBits(int c, int e, int g) {

        if (e < g) {

            return c << g - e;
        }
        else if (e > g) {

            return (c >> 1 & 0x7fffffff) >> e - g - 1;
        }

        return c;
    }
}
