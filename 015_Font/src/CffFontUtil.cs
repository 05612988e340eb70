/*
 * Static helpers for CFF fonts. They read numeric defaults from font dictionaries, falling back to
 * fixed values when a dictionary is absent. They encode integers and reals as operand bytes,
 * assign and check string IDs above the standard strings, and pick the font dictionary for a
 * glyph. They also copy top and second dictionary values from one font to another. CopyTopDict
 * wraps the source provider in StringAccessor so its getters can be passed to
 * ExecuteIfSidNotUndef, which copies a string only when its recorded index is not -1.
 */
using System;
using System.Text;
using System.IO;
using Aspose.Font.Cff;
using Aspose.Font.CffDataProviders;
using Aspose.Font.Exceptions;

internal static class CffFontUtil
{
    private const int StandardStringCount = 390;
    private const int UndefinedStringIndex = -1;

    /// <summary>
    /// Each of these getters calls the accessor twice and returns a fixed default (0, or
    /// long.MinValue for the long value) when it yields null, so callers need no null check.
    /// </summary>
    public static int GetDefaultWidthX(CffFont2 font)
    {
        return font.gnz() == null ? 0 : font.gnz().GetRetryCount();
    }

    public static int GetNominalWidthX(CffFont2 font)
    {
        return font.gnz() == null ? 0 : font.gnz().GetPadding();
    }

    public static long GetLongDictValue(CffFont2 font)
    {
        return font.gnz() == null ? long.MinValue : font.gnz().GetSeedValue();
    }

    public static ushort GetUShortDictValue(CffFont2 font)
    {
        // The count is narrowed by a cast, so in an unchecked context values above 65535 wrap.
        return font.goc() == null ? (ushort)0 : (ushort)font.goc().GetSegmentCount();
    }

    /// <summary>
    /// Produces operator byte 29 followed by the value in big-endian order; for example 0x01020304
    /// gives 29,1,2,3,4 and -1 gives 29,255,255,255,255.
    /// </summary>
    public static byte[] EncodeInt32(int value)
    {
        var buffer = new byte[] { 29, 0, 0, 0, (byte)value };
        var num2 = value >> 8 & 255;
        buffer[3] = (byte)(num2);
        var num3 = value >> 16 & 255;
        buffer[2] = (byte)num3;
        var num4 = value >> 24 & 255;
        buffer[1] = (byte)num4;
        return buffer;
    }

    /// <summary>
    /// Only when the strategy is aua.hnv is an existing mapping reused; in every other case the
    /// name is appended again, even if already present. A new entry's ID is 390 plus the new
    /// segment count: for example, when the index held two strings before the append, i is 2 and
    /// the result is 393.
    /// </summary>
    public static int GetStringId(CffFont font, string name)
    {
        var encoding = font.Encoding as CffEncoding;

        var map = encoding.GetNameToSidIndex();
        var settings = font.CommonFontsSettings;
        if (settings.UpdateStringsStrategy == aua.hnv)
        {
            if (map.ContainsKey(name))
            {
                return map[name];
            }
        }

        var mapper = font.mjo().eys();
        mapper.AppendSegment(Encoding.ASCII.GetBytes(name));

        var i = mapper.GetSegmentCount() - 1;
        var sid = StandardStringCount + i + 1;

        return sid;
    }

    public static void ValidateStringId(CffFont font, int id)
    {
        // Accepted range is 0 through 390 plus the segment count, inclusive; with three segments,
        // IDs 0 to 393 pass.
        if (id < 0 || id > StandardStringCount + font.mji().eys().GetSegmentCount())
        {
            ExceptionFactory.ThrowIndexOutOfRange(id, 0, StandardStringCount + font.mji().eys().GetSegmentCount());
        }
    }

    public static void ValidateCharStringIndex(CffFont font, int index)
    {
        // A missing font dictionary is reported as an argument error before the index is checked.
        if (font.mjj() == null)
        {
            throw ExceptionFactory.CreateException(typeof(FontAgrumentException), MessageFormatter.erw(NameRecords.NameRecord1504.eru(), NameRecords.NameRecord1504.erv()));
        }

        // Valid indexes are 0 through count - 1, so with no segments every index is rejected.
        if (index < 0 || index > font.mjj().hhj().GetSegmentCount() - 1)
        {
            ExceptionFactory.ThrowIndexOutOfRange(index, 0, font.mjj().hhj().GetSegmentCount() - 1, StringDecoder.GetString(1905216458));
        }
    }

    public static void CopyTopDict(CffFont source, CffFont target)
    {
        var s1 = new StringAccessor();
        s1.dataProvider = source.TopDictDataProvider;
        var provider = target.TopDictDataProvider;

        // The source state decides which strings are copied; the target state is only overwritten
        // afterwards.
        var state1 = source.mjj().gny();
        var state2 = target.mjj().gny();

        ExecuteIfSidNotUndef(state1.FirstIndex(), () => s1.GetVersion(), (s2) => provider.SetVersion(s2));
        ExecuteIfSidNotUndef(state1.SecondIndex(), () => s1.GetNotice(), (s2) => provider.SetNotice(s2));
        ExecuteIfSidNotUndef(state1.ThirdIndex(), () => s1.GetCopyright(), (s2) => provider.SetCopyright(s2));
        ExecuteIfSidNotUndef(state1.FourthIndex(), () => s1.GetFullName(), (s2) => provider.SetFullName(s2));
        ExecuteIfSidNotUndef(state1.FifthIndex(), () => s1.GetFamilyName(), (s2) => provider.SetFamilyName(s2));
        ExecuteIfSidNotUndef(state1.SixthIndex(), () => s1.GetWeight(), (s2) => provider.SetWeight(s2));
        ExecuteIfSidNotUndef(state1.Weight(), () => s1.GetPostScript(), (s2) => provider.SetPostScript(s2));
        ExecuteIfSidNotUndef(state1.Slot(), () => s1.GetBaseFontName(), (s2) => provider.SetBaseFontName(s2));
        ExecuteIfSidNotUndef(state1.Selected(), () => s1.GetFontName(), (s2) => provider.SetFontName(s2));

        // The numeric state values are copied one by one after the strings, so the target keeps
        // none of its previous values for these fields.
        state2.SetDirty(state1.IsDirty());
        state2.SetOffset(state1.Offset());
        state2.SetMinBound(state1.MinBound());
        state2.SetMaxBound(state1.MaxBound());
        state2.SetRevision(state1.Revision());
        state2.SetMatrix(state1.Matrix());
        state2.SetStage(state1.Stage());
        state2.SetBoundingBox(state1.BoundingBox());
        state2.SetLeading(state1.Leading());
        state2.SetWidths(state1.Widths());
        state2.SetChecksum(state1.Checksum());
        state2.SetIndex(state1.Index());
        state2.SetGroup(state1.Group());
        state2.SetVersion(state1.Version());
        state2.SetCursor(state1.Cursor());
        string registry, ordering;
        int supplement;
        s1.dataProvider.GetRos(out registry, out ordering, out supplement);
        // The registry-ordering-supplement triple is written only when both strings are present;
        // otherwise the target keeps its own.
        if (registry != null && ordering != null)
        {
            provider.SetRos(registry, ordering, supplement);
        }
    }

    public static void CopyPrivateDict(CffFont source, CffFont target)
    {
        var private1 = source.mjj().gnz();
        // A source without this dictionary leaves the target untouched.
        if (private1 == null)
        {
            return;
        }

        var private2 = target.mjj().gnz();
        if (private2 == null)
        {
            // A missing target dictionary is created and attached through goa before the values
            // are copied into it.
            private2 = new RenderingOptions();
            target.mjj().goa(private2);
        }

        private2.SetPrimaryTable(private1.GetPrimaryTable());
        private2.SetSecondaryTable(private1.GetSecondaryTable());
        private2.SetTertiaryTable(private1.GetTertiaryTable());
        private2.SetQuaternaryTable(private1.GetQuaternaryTable());
        private2.SetScaleFactor(private1.GetScaleFactor());
        private2.SetDepthLimit(private1.GetDepthLimit());
        private2.SetStepSize(private1.GetStepSize());
        private2.SetStartIndex(private1.GetStartIndex());
        private2.SetEndIndex(private1.GetEndIndex());
        private2.SetQuinaryTable(private1.GetQuinaryTable());
        private2.SetSenaryTable(private1.GetSenaryTable());
        private2.SetEnabled(private1.GetEnabled());
        private2.SetMaxCount(private1.GetMaxCount());
        private2.SetTolerance(private1.GetTolerance());
        private2.SetBaseLevel(private1.GetBaseLevel());
        private2.SetRetryCount(private1.GetRetryCount());
        private2.SetPadding(private1.GetPadding());
    }

    /// <summary>
    /// Starts from the font's own dictionary and switches to an entry of hic() only when that array
    /// is non-empty and the selector result lies below its length. For example, with three entries,
    /// a selector value of 5 keeps the font's own dictionary.
    /// </summary>
    public static CffFont2 GetFontDictForGlyph(CffFont font, uint glyph)
    {
        var dict = font.mjj();

        if (font.mjj().hic() != null)
        {
            if (font.mjj().hic().Length != 0)
            {
                var fdselect = font.mjj().hhq().kwe((int) glyph);
                if (fdselect < font.mjj().hic().Length)
                {
                    dict = font.mjj().hic()[fdselect];
                }
            }
        }

        return dict;
    }

    private static void ExecuteIfSidNotUndef(int sid, StringGetter getter, StringSetter setter)
    {
        // The getter runs only for defined indexes, so providers are never read for absent
        // entries; the int returned by the setter is discarded.
        if (sid != UndefinedStringIndex)
        {
            setter(getter());
        }
    }

    /// <summary>
    /// Matches the StringAccessor getters, so they can be passed directly to ExecuteIfSidNotUndef.
    /// </summary>
    public delegate string StringGetter();

    public delegate int StringSetter(string p0);

    public static byte[] EncodeNumber(int value)
    {
        using (var memoryStream = new MemoryStream())
        {
            using (var byteWriter = new BinaryStreamWriter(memoryStream, true))
            {
                var stream = new IntegerEmitter(byteWriter);

                stream.EmitLong(value);
            }

            // The bytes are taken only after the writer's using block has ended.
            return memoryStream.ToArray();
        }
    }

    /// <summary>
    /// Writes marker byte 255 and then a 16.16 fixed value. The integer part is rounded down and
    /// the fraction is taken relative to the truncated value. For 1.25 the output is 255,0,1,64,0.
    /// For -1.5 the integer part becomes -2 and the fraction is -32768, giving 255,255,254,128,0,
    /// which reads back as -2 + 0.5.
    /// </summary>
    public static byte[] EncodeReal(double value)
    {
        using (var memoryStream = new MemoryStream())
        {
            using (var byteWriter = new BinaryStreamWriter(memoryStream, true))
            {
                byteWriter.WriteOctet(255);
                var num = Convert.ToInt32(Math.Truncate(value));
                if (value < Math.Truncate(value))
                {
                    num--;
                }

                PutIntInByte(num, byteWriter);

                num = Convert.ToInt32((value - Math.Truncate(value)) * 65536.0);
                PutIntInByte(num, byteWriter);
            }

            return memoryStream.ToArray();
        }
    }

    /// <summary>
    /// Writes the low 16 bits high byte first; any higher bits are dropped, so 65537 is written as
    /// 0,1.
    /// </summary>
    private static void PutIntInByte(int i, BinaryStreamWriter writer)
    {
        var num = (byte) i;
        var num2 = (byte) (i >> 8);
        writer.WriteOctet(num2);
        writer.WriteOctet(num);
    }

    /// <summary>
    /// Exposes the string properties of a top dictionary provider as methods so they fit the
    /// StringGetter delegate; dataProvider must be assigned before any getter is called.
    /// </summary>
    private sealed class StringAccessor
    {
        internal string GetVersion()
        {
            return this.dataProvider.Version;
        }

        internal string GetNotice()
        {
            return this.dataProvider.Notice;
        }

        internal string GetCopyright()
        {
            return this.dataProvider.Copyright;
        }

        internal string GetFullName()
        {
            return this.dataProvider.FullName;
        }

        internal string GetFamilyName()
        {
            return this.dataProvider.FamilyName;
        }

        internal string GetWeight()
        {
            return this.dataProvider.Weight;
        }

        internal string GetPostScript()
        {
            return this.dataProvider.PostScript;
        }

        internal string GetBaseFontName()
        {
            return this.dataProvider.BaseFontName;
        }

        internal string GetFontName()
        {
            return this.dataProvider.FontName;
        }

        public TopDictDataProvider dataProvider;
    }
}
