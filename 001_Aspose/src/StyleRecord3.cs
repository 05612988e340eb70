/*
 * Holds a style record's name, index and label arrays, link index and hidden state, plus an int
 * Flags bitmask read and written through paired bit accessors. The constructor sets Flags to 752,
 * which is 0x200, 0x80, 0x40, 0x20 and 0x10, so those five bits start set and every other bit
 * starts clear.
 */
using System;
using System.Security.Cryptography;
using System.Web;
using Aspose;
using Aspose.Cells;

internal sealed class StyleRecord3
{
    #region Fields
    /// <summary>
    /// Read and written through the accessors below. Bit 0x8 has the inverted sense, and 0x10000 is
    /// the only accessor bit above 0x200.
    /// </summary>
    internal int Flags;
    internal string Name;
    internal int[] Indexes;
    /// <summary>
    /// Starts at -1 and is not copied by CopyFrom, so a copy keeps its own link index.
    /// </summary>
    internal int LinkIndex;
    internal string[] Labels;

    /// <summary>
    /// Kept apart from Flags; IsHidden and IsHiddenValue both read only this field.
    /// </summary>
    internal bool Hidden;
    #endregion
    #region Constructor
    internal StyleRecord3()
    {
        this.Flags = 752;
        this.LinkIndex = -1;
    }
    #endregion

    internal bool IsHiddenValue()
    {
        return (this.IsHidden());
    }

    #region Methods
    internal bool IsHidden()
    {
        return this.Hidden;
    }
    /// <summary>
    /// Copies by assignment, so Indexes and Labels then refer to the same arrays as in source.
    /// Changing an element through one record shows in the other.
    /// </summary>
    internal void CopyFrom(StyleRecord3 source, CopyOptions options)
    {
        this.Flags = source.Flags;
        this.Name = source.Name;
        this.Indexes = source.Indexes;
        this.Labels = source.Labels;
        this.Hidden = source.Hidden;
    }

    internal bool HasFlag1()
    {
        return (Flags & 0x1) != 0;
    }

    /// <summary>
    /// Each setter changes only its own bit and leaves the others as they were. For example,
    /// SetFlag1(true) on 752 gives 753, and SetFlag1(false) gives 752 again.
    /// </summary>
    internal void SetFlag1(bool value)
    {
        if (value)
            Flags |= 0x1;
        else
            Flags &= ~0x1;
    }

    internal bool HasFlag2()
    {
        return (Flags & 0x2) != 0;
    }

    internal void SetFlag2(bool value)
    {
        if (value)
            Flags |= 0x2;
        else
            Flags &= ~0x2;
    }

    internal bool HasFlag4()
    {
        return (Flags & 0x4) != 0;
    }

    internal void SetFlag4(bool value)
    {
        if (value)
            Flags |= 0x4;
        else
            Flags &= ~0x4;
    }

    /// <summary>
    /// The sense is inverted: this returns true when bit 0x8 is clear, which holds for the starting
    /// value 752. SetFlag8(true) clears the bit and SetFlag8(false) sets it, so after SetFlag8(x),
    /// IsNotFlag8() returns x.
    /// </summary>
    internal bool IsNotFlag8()
    {
        return (Flags & 8) == 0;
    }

    internal void SetFlag8(bool value)
    {
        if (value)
            Flags &= ~0x8;
        else
            Flags |= 0x8;
    }

    internal bool HasFlag16()
    {
        return (Flags & 0x10) != 0;
    }

    internal void SetFlag16(bool value)
    {
        if (value)
            Flags |= 0x10;
        else
            Flags &= ~0x10;
    }


    internal bool HasFlag32()
    {
        return (Flags & 0x20) != 0;
    }

    internal void SetFlag32(bool value)
    {
        if (value)
            Flags |= 0x20;
        else
            Flags &= ~0x20;
    }

    internal bool HasFlag64()
    {
        return (Flags & 0x40) != 0;
    }

    internal void SetFlag64(bool value)
    {
        if (value)
            Flags |= 0x40;
        else
            Flags &= ~0x40;
    }

    internal bool HasFlag128()
    {
        return (Flags & 0x80) != 0;
    }

    internal void SetFlag128(bool value)
    {
        if (value)
            Flags |= 0x80;
        else
            Flags &= ~0x80;
    }


    internal bool HasFlag256()
    {
        return (Flags & 0x100) != 0;
    }

    internal void SetFlag256(bool value)
    {
        if (value)
            Flags |= 0x100;
        else
            Flags &= ~0x100;
    }

    internal bool HasFlag512()
    {
        return (Flags & 0x200) != 0;
    }

    internal void SetFlag512(bool value)
    {
        if (value)
            Flags |= 0x200;
        else
            Flags &= ~0x200;
    }


    internal bool HasFlag65536()
    {
        return (Flags & 0x10000) != 0;
    }

    internal void SetFlag65536(bool value)
    {
        if (value)
            Flags |= 0x10000;
        else
            Flags &= ~0x10000;
    }
    #endregion
}
