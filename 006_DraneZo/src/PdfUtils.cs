/*
 * Static helpers over ScriptSession and its current cell. They include readers that substitute a
 * value when a handler or formatter is missing, and encoders that lay out integers and doubles as
 * fixed byte sequences. They also resolve names against a segment buffer whose indices start after
 * 390, check indices against that buffer, and copy settings from one session's cell to another's.
 * The copy helpers read the source's current cell and write the target's, so both sessions need
 * one.
 */
using System;
using System.IO;
using System.Text;

internal static class PdfUtils
{
    /// <summary>
    /// A missing handler reads as width 0.
    /// </summary>
    public static int GetFirstCount(ContextBase3 comparator)
    {
        return comparator.GetHandler()?.GetWidth() ?? 0;
    }

    public static int GetSecondCount(ContextBase3 comparator)
    {
        return comparator.GetHandler()?.GetHeight() ?? 0;
    }

    /// <summary>
    /// long.MinValue, not 0, marks a missing handler, so callers can tell its absence from a zero
    /// tick count.
    /// </summary>
    public static long GetLongValue(ContextBase3 comparator)
    {
        return comparator.GetHandler()?.GetTicks() ?? long.MinValue;
    }

    public static ushort GetUShortValue(ContextBase3 compDef)
    {
        // The cast keeps only the low 16 bits of the count, so 65,536 segments would read as 0.
        return (ushort)(compDef.GetFormatter()?.GetSegmentCount() ?? 0);
    }

    /// <summary>
    /// Emits the byte 29 followed by the value in big-endian order. For 258 the result is {29, 0,
    /// 0, 1, 2}, and negative values keep their two's-complement bytes.
    /// </summary>
    public static byte[] ToFiveByteArray(int refNumber)
    {
        return new byte[5]
        {
            29,
            (byte)(refNumber >> 24),
            (byte)(refNumber >> 16),
            (byte)(refNumber >> 8),
            (byte)refNumber
        };
    }

    /// <summary>
    /// When the record's cieb() is the default, a name already in the NameTable7 map returns its
    /// stored index. Otherwise the name's ASCII bytes become a new segment, and the result is 390
    /// plus the new segment count, so the first name added gets 391. Encoding() must return a
    /// NameTable7, or the as-cast gives null and the call throws.
    /// </summary>
    public static int FindNameIndex(ScriptSession stck, string name)
    {
        IntRegistry indexMap = (stck.Encoding() as NameTable7).GetAllIndexMap();
        if (stck.GetRecord().cieb() == default)
        {
            if (indexMap.ContainsKey(name))
            {
                return indexMap[name];
            }
        }

        SegmentedBuffer buffer = stck.GetEngine().celx();
        buffer.AppendSegment(Encoding.ASCII.GetBytes(name));
        // The append happens on every call that reaches this point, even for a name appended
        // earlier, so each such call returns a new index.
        int index = buffer.GetSegmentCount() - 1;
        return 390 + index + 1;
    }

    /// <summary>
    /// Valid indices run from 0 to 390 plus the segment count, both inclusive. With three segments
    /// 393 passes, while 394 goes to ExceptionHelper2.ajoi with the value and both bounds.
    /// </summary>
    public static void ValidateStringIndex(ScriptSession visu, int markedObjectNumber)
    {
        if (markedObjectNumber < 0 || markedObjectNumber > 390 + visu.GetEngineRef().celx().GetSegmentCount())
        {
            ExceptionHelper2.ajoi(markedObjectNumber, 0, 390 + visu.GetEngineRef().celx().GetSegmentCount());
        }
    }

    /// <summary>
    /// A session with no current cell counts as a corrupt chunk and is thrown at once. Otherwise i
    /// must lie in 0 to count minus 1, so with no segments every index fails.
    /// </summary>
    public static void ValidateResourceIndex(ScriptSession dest, int i)
    {
        if (dest.GetCurrentCell() == null)
        {
            throw ExceptionHelper2.ajoh(typeof(InvalidSeriesException), ErrorInfo5.Create(ErrorCodes3.CorruptChunk.GetCode(), ErrorCodes3.CorruptChunk.GetMessage(), System.Array.Empty<object>()));
        }
        if (i < 0 || i > dest.GetCurrentCell().awma().GetSegmentCount() - 1)
        {
            ExceptionHelper2.ajoi(i, 0, dest.GetCurrentCell().awma().GetSegmentCount() - 1, "Index");
        }
    }

    public static void CopyProperties(ScriptSession src, ScriptSession @new)
    {
        // The helper captures the source accessor so its methods can be passed as TextGetter
        // delegates, and a field is read only when ApplyIfPresent calls its getter.
        PdfUtils.FieldGetters getters = new PdfUtils.FieldGetters();
        getters.source = src.GetAccessor();
        SettingsAccessor target = @new.GetAccessor();
        ScanSettings sourceSettings = src.GetCurrentCell().GetRenderer();
        ScanSettings targetSettings = @new.GetCurrentCell().GetRenderer();
        // The pairing is positional: the start row gates the title, the end row the author, and so
        // on until the timeout gates the description.
        PdfUtils.ApplyIfPresent(sourceSettings.GetStartRow(), getters.GetFirstText, target.ResolveTitleId);
        PdfUtils.ApplyIfPresent(sourceSettings.GetEndRow(), getters.GetSecondText, target.ResolveAuthorId);
        PdfUtils.ApplyIfPresent(sourceSettings.GetStartColumn(), getters.GetThirdText, target.ResolveSubjectId);
        PdfUtils.ApplyIfPresent(sourceSettings.GetEndColumn(), getters.GetFourthText, target.ResolveKeywordsId);
        PdfUtils.ApplyIfPresent(sourceSettings.GetStartChannel(), getters.GetFifthText, target.ResolveCreatorId);
        PdfUtils.ApplyIfPresent(sourceSettings.GetEndChannel(), getters.GetSixthText, target.ResolveProducerId);
        PdfUtils.ApplyIfPresent(sourceSettings.GetRowOffset(), getters.GetSeventhText, target.ResolveLanguageId);
        PdfUtils.ApplyIfPresent(sourceSettings.GetFormat(), getters.GetEighthText, target.ResolveCategoryId);
        PdfUtils.ApplyIfPresent(sourceSettings.GetTimeout(), getters.GetNinthText, target.ResolveDescriptionId);
        targetSettings.SetIsEnabled(sourceSettings.GetIsEnabled());
        targetSettings.SetPosition(sourceSettings.GetPosition());
        targetSettings.SetMinimumTime(sourceSettings.GetMinimumTime());
        targetSettings.SetMaximumTime(sourceSettings.GetMaximumTime());
        targetSettings.SetFrameCount(sourceSettings.GetFrameCount());
        targetSettings.SetSource(sourceSettings.GetSourceOrDefault());
        targetSettings.SetMode(sourceSettings.GetMode());
        targetSettings.SetPalette(sourceSettings.GetPalette());
        targetSettings.SetRowCount(sourceSettings.GetRowCount());
        targetSettings.SetWeights(sourceSettings.GetWeights());
        targetSettings.SetLastValue(sourceSettings.GetLastValue());
        targetSettings.SetChannelCount(sourceSettings.GetChannelCount());
        targetSettings.SetBitDepth(sourceSettings.GetBitDepth());
        targetSettings.SetBufferSize(sourceSettings.GetBufferSize());
        targetSettings.SetPriority(sourceSettings.GetPriority());
        // The level travels with the two texts, so a null in either text skips all three.
        getters.source.ReadLabels(out string text, out string text2, out int level);
        if (text != null && text2 != null)
        {
            target.SetLabels(text, text2, level);
        }
    }

    /// <summary>
    /// Copies every table and numeric setting of the source cell's codec settings. Nothing happens
    /// when the source has none, and a missing target is created and attached first, so the values
    /// always have somewhere to go.
    /// </summary>
    public static void CopyTableEntry(ScriptSession src, ScriptSession newFnDec)
    {
        CodecSettings settings = src.GetCurrentCell().GetHandler();
        if (settings != null)
        {
            CodecSettings target = newFnDec.GetCurrentCell().GetHandler();
            if (target == null)
            {
                target = new CodecSettings();
                newFnDec.GetCurrentCell().SetHandler(target);
            }
            target.SetFirstTable(settings.GetFirstTable());
            target.SetSecondTable(settings.GetSecondTable());
            target.SetThirdTable(settings.GetThirdTable());
            target.SetFourthTable(settings.GetFourthTable());
            target.SetRatio(settings.GetRatio());
            target.SetDepth(settings.GetDepth());
            target.SetMinDepth(settings.GetMinDepth());
            target.SetMaxDepth(settings.GetMaxDepth());
            target.SetLimit(settings.GetLimit());
            target.SetFifthTable(settings.GetFifthTable());
            target.SetSixthTable(settings.GetSixthTable());
            target.SetEnabled(settings.GetEnabled());
            target.SetCount(settings.GetCount());
            target.SetTolerance(settings.GetTolerance());
            target.SetIndex(settings.GetIndex());
            target.SetWidth(settings.GetWidth());
            target.SetHeight(settings.GetHeight());
        }
    }

    /// <summary>
    /// Maps objectRef through awmh().givs to a byte selector into the awmt() array. A null or empty
    /// array, or a selector past its end, falls back to the current cell: with three entries,
    /// selector 5 returns the current cell itself.
    /// </summary>
    public static ContextBase3 GetSubTableByIndex(ScriptSession pfc, uint objectRef)
    {
        ContextBase3 result = pfc.GetCurrentCell();
        if (pfc.GetCurrentCell().awmt() != null && pfc.GetCurrentCell().awmt().Length != 0)
        {
            byte b = pfc.GetCurrentCell().awmh().givs((int)objectRef);
            if (b < pfc.GetCurrentCell().awmt().Length)
            {
                result = pfc.GetCurrentCell().awmt()[b];
            }
        }
        return result;
    }

    /// <summary>
    /// -1 is the only value that suppresses the copy, and any other offset, including 0, applies
    /// it.
    /// </summary>
    private static void ApplyIfPresent(int offset, PdfUtils.TextGetter getStringFunc, PdfUtils.NumericSetter setModifiableFunc)
    {
        if (offset != -1)
        {
            setModifiableFunc(getStringFunc());
        }
    }

    /// <summary>
    /// ToArray runs after the wrapper is disposed. MemoryStream.ToArray still returns the data of a
    /// closed stream, so this works whatever the wrapper does to the stream on disposal.
    /// </summary>
    public static byte[] ToBinaryInt(int value)
    {
        MemoryStream memoryStream = new MemoryStream();
        using (StreamWrapper streamWrapper = new StreamWrapper(memoryStream, true))
        {
            new IntegerSink(streamWrapper).WriteInt(value);
        }
        return memoryStream.ToArray();
    }

    /// <summary>
    /// Writes the marker 255, then the integer part and the fraction times 65536, each as a
    /// big-endian 16-bit word. For 1.5 this gives 255, 0x00, 0x01, 0x80, 0x00. For -1.5 the words
    /// are -2 and -32768, written 0xFF 0xFE 0x80 0x00, which reads back as -2 + 0.5.
    /// </summary>
    public static byte[] ToFixedBytes(double number)
    {
        int num = 0;
        MemoryStream memoryStream = new MemoryStream();
        using (StreamWrapper streamWrapper = new StreamWrapper(memoryStream, true))
        {
            streamWrapper.WriteUInt8(255);
            num = Convert.ToInt32(Math.Truncate(number));
            // Truncation rounds toward zero, so this step fires for a negative number with a
            // fraction and floors its integer part; the negative low word then wraps to match.
            if (num > number)
            {
                num--;
            }
            double num2 = number - Math.Truncate(number);
            num2 *= 65536.0;
            // Convert.ToInt32 rounds to the nearest value, so a fraction of about 0.99999 becomes
            // 65536, which carries into the integer part and is written as 0.
            int frac = Convert.ToInt32(num2);
            if (frac == 65536)
            {
                num++;
                frac = 0;
            }
            else if (frac == 0 && num < Math.Truncate(number))
            {
                // A floored negative number whose fraction rounds to 0 carries the same way.
                num++;
            }
            PdfUtils.WriteBigEndianShort(num, streamWrapper);
            PdfUtils.WriteBigEndianShort(frac, streamWrapper);
        }
        return memoryStream.ToArray();
    }

    /// <summary>
    /// Writes only the low 16 bits, high byte first: 0x1234 becomes 0x12 then 0x34, and -2 becomes
    /// 0xFF then 0xFE, with any higher bits dropped.
    /// </summary>
    private static void WriteBigEndianShort(int value, StreamWrapper cnt)
    {
        byte number = (byte)value;
        byte number2 = (byte)(value >> 8);
        cnt.WriteUInt8(number2);
        cnt.WriteUInt8(number);
    }

    private sealed class FieldGetters
    {
        /// <summary>
        /// This must be set before any getter runs, since each getter reads one text field from it.
        /// </summary>
        public SettingsAccessor source;

        internal string GetFirstText()
        {
            return source.GetTitle();
        }

        internal string GetSecondText()
        {
            return source.GetAuthor();
        }

        internal string GetThirdText()
        {
            return source.GetSubject();
        }

        internal string GetFourthText()
        {
            return source.GetKeywords();
        }

        internal string GetFifthText()
        {
            return source.GetCreator();
        }

        internal string GetSixthText()
        {
            return source.GetProducer();
        }

        internal string GetSeventhText()
        {
            return source.GetLanguage();
        }

        internal string GetEighthText()
        {
            return source.GetCategory();
        }

        internal string GetNinthText()
        {
            return source.GetDescription();
        }
    }

    /// <summary>
    /// ApplyIfPresent ignores the int this returns.
    /// </summary>
    public delegate int NumericSetter(string value);

    public delegate string TextGetter();
}
