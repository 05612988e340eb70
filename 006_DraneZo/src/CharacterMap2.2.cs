/*
 * Holds a character map made of groups, each mapping a run of consecutive character codes to
 * consecutive glyph indices. The groups are read from and written to big-endian data laid out as
 * an OpenType cmap subtable of format 12. WriteTo fills the language and the group array, and
 * CreateHandler, ReadFrom and GetCharWidth all read that array, so WriteTo must run first.
 * CreateHandler expands the groups into one glyph record with metrics per character.
 */
#pragma warning disable 1591

using System.Collections.Generic;


/// <summary>
/// Contains information about the segments in the font.
/// Implements 'cmap' table of the OpenType specification for a font with a segmented character map.
/// </summary>
internal sealed class CharacterMap2 : RangeOwner
{
    private uint _language;
    private CharacterMap2.CharRange[] _ranges;

    internal CharacterMap2.CharRange[] GetRanges()
    {
        return this._ranges;
    }

    [ElementTagAttribute(true)]
    internal override void WriteTo(BigEndianReader arg1)
    {
        // The first 32-bit value is read and discarded; ReadFrom writes zero in that slot and
        // later overwrites it with the end position.
        arg1.ReadUInt();
        this._language = arg1.ReadUInt();
        var groupsCount = arg1.ReadUInt();
        var ranges = new List<CharRange>();
        // Each group is three 32-bit values in this order: first code, last code and first glyph.
        for (uint i = 0; i < groupsCount; i++)
        {
            var range = new CharRange();
            range.StartCode = arg1.ReadUInt();
            range.EndCode = arg1.ReadUInt();
            range.StartGlyph = arg1.ReadUInt();
            ranges.Add(range);
        }

        this._ranges = ranges.ToArray();

        base.WriteTo(arg1);
    }

    internal override CharMap CreateHandler(FontContext3 arg1)
    {
        var aCCharMap = new CharMap(((FontContext)this.GetOwner()).GetName());
        for (var i = 0; i < this._ranges.Length; i++)
        {
            var group = this._ranges[i];
            // Codes above 0xFFFF cannot be held in a char, so each group is cut off at
            // char.MaxValue.
            var lastCode = System.Math.Min(group.EndCode, (uint)char.MaxValue);
            for (var n = group.StartCode; n <= lastCode; n++)
            {
                // The glyph index keeps the group's offset: StartCode 0x41 with StartGlyph 36
                // gives 'C' (0x43) glyph 38. Code 0xFFFF always gets glyph 0.
                var glyphId = n < 0xffff ? (int)this.MapToGlyph((uint)n, group.StartGlyph, group.StartCode) : 0;
                var glyph = arg1.GetGlyph(glyphId);
                var charInfo = new GlyphInfo((char)n, glyphId, glyph.AdvanceWidth, glyph.LeftBearing);
                aCCharMap.Add(charInfo);
                // Characters that end up with glyph 0 are also recorded as unmapped.
                if (charInfo.GetGlyphIndex() == 0)
                {
                    aCCharMap.AddUnmapped(charInfo);
                }
            }
        }

        return aCCharMap;
    }

    internal override void ReadFrom(BinaryStreamWriter2 arg1)
    {
        // The header is format 12, a reserved zero, a 32-bit placeholder at byte offset 4, then
        // the language and the group count.
        arg1.WriteUShort(12);
        arg1.WriteUShort(0);

        arg1.WriteUInt(0);
        arg1.WriteUInt(this._language);
        arg1.WriteUInt((uint)this._ranges.Length);
        int i;
        for (i = 0; i < this._ranges.Length; i++)
        {
            arg1.WriteUInt(this._ranges[i].StartCode);
            arg1.WriteUInt(this._ranges[i].EndCode);
            arg1.WriteUInt(this._ranges[i].StartGlyph);
        }

        // Overwrites the placeholder at offset 4 with the final stream position, which equals the
        // written length when the subtable starts at position 0.
        var pos = (uint)arg1.GetStream().Position;
        arg1.GetStream().Position = 4;
        arg1.WriteUInt(pos);
    }

    public override int GetCharWidth(char characterCode)
    {
        for (var i = 0; i < this._ranges.Length; i++)
        {
            if ((uint)characterCode >= this._ranges[i].StartCode && (uint)characterCode <= this._ranges[i].EndCode)
            {
                // Returns the mapped glyph index, not a metric.
                return (int)this.MapToGlyph((uint)characterCode, this._ranges[i].StartGlyph, this._ranges[i].StartCode);
            }

            // Stops once the code lies below a group, which ends the search early when the groups
            // are in ascending order. A code found in no group returns 0.
            if ((uint)characterCode < this._ranges[i].EndCode && (uint)characterCode < this._ranges[i].StartCode)
            {
                break;
            }
        }

        return 0;
    }

    private uint MapToGlyph(uint characterCode, uint startGlyph, uint startCode)
    {
        // Callers only pass codes at or above startCode, so the unsigned subtraction does not
        // wrap.
        var magic = startGlyph + characterCode - startCode;
        return magic;
    }

    internal sealed class CharRange
    {
        public uint StartCode;
        public uint EndCode;
        public uint StartGlyph;
    }
}
