/// <summary>
/// Holds four flag bytes with plain accessors. The three derived checks read only flagThree, and
/// all of them treat a value of 128 or more as having no bits set.
/// </summary>
internal sealed class SegmentFlags {
    private byte flagOne;
    private byte flagTwo;
    private byte flagThree;
    private byte flagFour;

    internal byte GetFlagOne() {
        return flagOne;
    }

    internal void SetFlagOne(byte value) {
        flagOne = value;
    }

    internal byte GetFlagTwo() {
        return flagTwo;
    }

    internal void SetFlagTwo(byte value) {
        flagTwo = value;
    }

    internal byte GetFlagThree() {
        return flagThree;
    }

    internal void SetFlagThree(byte value) {
        flagThree = value;
    }

    internal byte GetFlagFour() {
        return flagFour;
    }

    internal void SetFlagFour(byte value) {
        flagFour = value;
    }

    /// <summary>
    /// Tests bit 1 of flagThree, not flagTwo: for 13 (binary 1101) bit 1 is 0, so this returns
    /// true.
    /// </summary>
    internal bool IsFlagTwoClear() {
        if (GetFlagThree() < 128) {
            return (GetFlagThree() >> 1 & 1) == 0;
        }
        return false;
    }

    /// <summary>
    /// Tests bit 0 of flagThree, so 13 gives false.
    /// </summary>
    internal bool IsFlagThreeClear() {
        if (GetFlagThree() < 128) {
            return (GetFlagThree() & 1) == 0;
        }
        return false;
    }

    /// <summary>
    /// Returns bits 2 to 6 of flagThree shifted down, so 13 gives 3.
    /// </summary>
    internal byte GetFlagThreeHighBits() {
        if (GetFlagThree() < 128) {
            return (byte)(GetFlagThree() >> 2);
        }
        return 0;
    }

    public override string ToString() {
        return string.Format(
            StringTable5.Lookup(-843652892),
            GetFlagOne(),
            GetFlagTwo(),
            GetFlagThree(),
            IsFlagTwoClear(),
            IsFlagThreeClear(),
            GetFlagThreeHighBits(),
            GetFlagFour());
    }
}
