using System;

/// <summary>
/// Represents a packed value made of two flags and a position.
/// </summary>
internal partial struct FlagValue : System.IEquatable<FlagValue>
{
    /// <summary>
    /// Each code has a distinct position from 1 to 42, so no two codes share bits, even where their
    /// flags match.
    /// </summary>
    public static readonly FlagValue Code1 = new FlagValue(false, false, 1);

    public static readonly FlagValue Code2 = new FlagValue(false, true, 2);

    public static readonly FlagValue Code3 = new FlagValue(false, true, 3);

    public static readonly FlagValue Code4 = new FlagValue(false, false, 4);

    public static readonly FlagValue Code5 = new FlagValue(false, false, 5);
    public static readonly FlagValue Code6 = new FlagValue(false, true, 6);
    public static readonly FlagValue Code7 = new FlagValue(false, false, 7);

    public static readonly FlagValue Code8 = new FlagValue(false, true, 8);

    public static readonly FlagValue Code9 = new FlagValue(false, false, 9);

    public static readonly FlagValue Code10 = new FlagValue(false, true, 10);

    public static readonly FlagValue Code11 = new FlagValue(false, true, 11);

    public static readonly FlagValue Code12 = new FlagValue(false, false, 12);

    public static readonly FlagValue Code13 = new FlagValue(false, true, 13);

    public static readonly FlagValue Code14 = new FlagValue(false, true, 14);
    public static readonly FlagValue Code15 = new FlagValue(false, false, 15);

    public static readonly FlagValue Code16 = new FlagValue(false, true, 16);

    public static readonly FlagValue Code17 = new FlagValue(false, false, 17);

    public static readonly FlagValue Code18 = new FlagValue(false, true, 18);

    public static readonly FlagValue Code19 = new FlagValue(false, true, 19);

    /// <summary>
    /// Codes 20 to 42 all set the first flag. Codes 1 to 19 never set it.
    /// </summary>
    public static readonly FlagValue Code20 = new FlagValue(true, false, 20);

    public static readonly FlagValue Code21 = new FlagValue(true, false, 21);

    public static readonly FlagValue Code22 = new FlagValue(true, false, 22);

    public static readonly FlagValue Code23 = new FlagValue(true, false, 23);

    public static readonly FlagValue Code24 = new FlagValue(true, false, 24);

    public static readonly FlagValue Code25 = new FlagValue(true, false, 25);

    public static readonly FlagValue Code26 = new FlagValue(true, true, 26);

    public static readonly FlagValue Code27 = new FlagValue(true, false, 27);

    public static readonly FlagValue Code28 = new FlagValue(true, false, 28);

    public static readonly FlagValue Code29 = new FlagValue(true, true, 29);

    public static readonly FlagValue Code30 = new FlagValue(true, false, 30);

    public static readonly FlagValue Code31 = new FlagValue(true, true, 31);

    public static readonly FlagValue Code32 = new FlagValue(true, false, 32);

    public static readonly FlagValue Code33 = new FlagValue(true, true, 33);

    public static readonly FlagValue Code34 = new FlagValue(true, false, 34);

    public static readonly FlagValue Code35 = new FlagValue(true, false, 35);

    public static readonly FlagValue Code36 = new FlagValue(true, false, 36);

    public static readonly FlagValue Code37 = new FlagValue(true, false, 37);

    public static readonly FlagValue Code38 = new FlagValue(true, false, 38);

    public static readonly FlagValue Code39 = new FlagValue(true, false, 39);

    public static readonly FlagValue Code40 = new FlagValue(true, false, 40);

    public static readonly FlagValue Code41 = new FlagValue(true, false, 41);

    public static readonly FlagValue Code42 = new FlagValue(true, true, 42);

    /// <summary>
    /// Static fields initialize in textual order, so this array and the two below must stay after
    /// the Code fields. Otherwise they would capture zeroed values. Each of the two arrays holds 42
    /// entries in matching order, so names[i] pairs with values[i], which is Code(i + 1).
    /// </summary>
    private static readonly string[] names = { StringTable.Lookup(2080185658), StringTable.Lookup(2080185672), StringTable.Lookup(2080185698), StringTable.Lookup(2080185715), StringTable.Lookup(2080185734), StringTable.Lookup(2080185751), StringTable.Lookup(2080185764), StringTable.Lookup(2080185777), StringTable.Lookup(2080185798), StringTable.Lookup(2080185810), StringTable.Lookup(2080185826), StringTable.Lookup(2080185837), StringTable.Lookup(2080185853), StringTable.Lookup(2080185361), StringTable.Lookup(2080185376), StringTable.Lookup(2080185391), StringTable.Lookup(2080185406), StringTable.Lookup(2080185421), StringTable.Lookup(2080185444), StringTable.Lookup(2080185466), StringTable.Lookup(2080185481), StringTable.Lookup(2080185501), StringTable.Lookup(2080185520), StringTable.Lookup(2080185537), StringTable.Lookup(2080185563), StringTable.Lookup(2080185582), StringTable.Lookup(2080185596), StringTable.Lookup(2080186129), StringTable.Lookup(2080186155), StringTable.Lookup(2080186177), StringTable.Lookup(2080186202), StringTable.Lookup(2080186213), StringTable.Lookup(2080186224), StringTable.Lookup(2080186243), StringTable.Lookup(2080186259), StringTable.Lookup(2080186282), StringTable.Lookup(2080186299), StringTable.Lookup(2080186317), StringTable.Lookup(2080186341), StringTable.Lookup(2080186360), StringTable.Lookup(2080185861), StringTable.Lookup(2080185883) };

    private static readonly FlagValue[] values = { Code1, Code2, Code3, Code4, Code5, Code6, Code7, Code8, Code9, Code10, Code11, Code12, Code13, Code14, Code15, Code16, Code17, Code18, Code19, Code20, Code21, Code22, Code23, Code24, Code25, Code26, Code27, Code28, Code29, Code30, Code31, Code32, Code33, Code34, Code35, Code36, Code37, Code38, Code39, Code40, Code41, Code42 };

    /// <summary>
    /// Every first-flag code (20 to 42) maps to a code from 4, 5, 7, 8 or 11, none of which sets
    /// that flag. A single lookup therefore always ends the chain. Codes 1 to 19 have no entry.
    /// Duplicate keys would throw during type initialization.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<FlagValue, FlagValue> fallbacks = new System.Collections.Generic.Dictionary<FlagValue, FlagValue>{
        { Code20, Code4 },
        { Code21, Code7 },

        { Code22, Code7 },
        { Code23, Code7 },
        { Code24, Code5 },
        { Code25, Code5 },

        { Code26, Code8 },

        { Code27, Code4 },

        { Code28, Code7 },

        { Code29, Code11 },

        { Code30, Code7 },

        { Code31, Code8 },

        { Code32, Code7 },

        { Code33, Code8 },

        { Code34, Code7 },

        { Code35, Code4 },

        { Code36, Code5 },

        { Code37, Code4 },

        { Code38, Code4 },

        { Code39, Code4 },

        { Code40, Code7 },

        { Code41, Code4 },

        { Code42, Code8 } };

    /// <summary>
    /// Bit 7 is the first flag and bit 6 the second, while bits 0 to 5 hold the position. For
    /// example, Code26 = 128 | 64 | 26 = 218, and Code20 = 148.
    /// </summary>
    private readonly byte bits;

    private FlagValue(bool italic, bool condensed, byte position)
    {
        // The position must stay below 64, or it spills into the flag bits. For example, position
        // 64 with no flags packs the same as second-flag position 0.
        var num = (byte)((italic ? 1 : 0) << 7 | (condensed ? 1 : 0) << 6 | position);
        bits = num;
    }

    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type
    /// </summary>
    /// <param name="other">A FlagValue to compare with this object.</param>
    /// <returns>True if this <paramref name="other"/> parameter is equal to this object; otherwise, False.</returns>
    public bool Equals(FlagValue other)
    {
        // All state lives in the single byte, so any two values with the same flags and position
        // are equal.
        return bits == other.bits;
    }

    /// <summary>
    /// Indicates whether this instance and a specified object are equal
    /// </summary>
    /// <param name="obj">Another object to compare to.</param>
    /// <returns>True if obj and this instance are the same type and represent the same value; otherwise, false.</returns>
    public override bool Equals(object obj)
    {
        // The as-cast yields null for null or any other type, so the pattern fails and false is
        // returned.
        return ((obj as FlagValue?) is FlagValue p) && Equals(p);
    }

    /// <summary>
    /// Indicates whether left FlagValue equal the right one.
    /// </summary>
    /// <param name="left">The Left value.</param>
    /// <param name="right">The Right value.</param>
    public static bool operator ==(FlagValue left, FlagValue right)
    {
        return left.Equals(right);
    }

    /// <summary>
    /// Indicates whether left FlagValue not equal the right one.
    /// </summary>
    /// <param name="left">The Left value.</param>
    /// <param name="right">The Right value.</param>
    public static bool operator !=(FlagValue left, FlagValue right)
    {
        return !left.Equals(right);
    }
    /// <summary>
    ///  Returns the hash code for this instance.
    /// </summary>
    /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
    public override int GetHashCode()
    {
        // The hash is the packed byte itself, from 0 to 255. Code26 hashes to 218.
        return bits.GetHashCode();
    }

    /// <summary>
    /// Converts a subset of <see cref="FlagValue"/> values to string.
    /// </summary>
    public override string ToString()
    {
        return jbn();
    }
}
