/*
 * Helpers for font dictionary data. They read width and subroutine values, with fallbacks when a
 * dictionary object is missing, and encode numbers as big-endian operand bytes. They assign and
 * range-check string and glyph ids, and copy top and private dictionary settings from one
 * DataBlock to another. GetFontDict chooses a per-glyph dictionary when a table of them exists and
 * otherwise uses the block's own. The copy methods write into the target's existing dfmc() object,
 * so the target must already have one; CopyPrivateDict creates the target's private dictionary if
 * it is missing.
 */
using System;
using System.IO;
using System.Text;

internal static class TextMeasurer
{
    /// <summary>
    /// These delegates let CopyIfPresent take a source getter and a target setter as lambdas or
    /// method groups.
    /// </summary>
    public delegate int StringSetter(string value);

    public delegate string StringGetter();


    /// <summary>
    /// Returns 0 when the dictionary has no bnra object; GetNominalWidth follows the same fallback.
    /// </summary>
    public static int GetDefaultWidth(flw fontDict)
    {
        if (fontDict.bnra() != null)
        {
            return fontDict.bnra().dkkq();
        }
        return 0;
    }


    public static int GetNominalWidth(flw fontDict)
    {
        if (fontDict.bnra() != null)
        {
            return fontDict.bnra().dkks();
        }
        return 0;
    }


    /// <summary>
    /// Returns long.MinValue rather than 0 when bnra is absent, which keeps a missing offset apart
    /// from a real offset of 0.
    /// </summary>
    public static long GetSubrsOffset(flw fontDict)
    {
        if (fontDict.bnra() != null)
        {
            return fontDict.bnra().dkko();
        }
        return long.MinValue;
    }


    /// <summary>
    /// The count is cast to ushort, so a count above 65535 wraps around.
    /// </summary>
    public static ushort GetLocalSubrsCount(flw fontDict)
    {
        if (fontDict.bnrd() != null)
        {
            return (ushort)fontDict.bnrd().fagg();
        }
        return 0;
    }


    /// <summary>
    /// Builds a 5-byte operand: marker byte 29, then the value most significant byte first. For
    /// example, 1000 (0x000003E8) gives 29, 0, 0, 3, 232. Negative values keep their
    /// two's-complement bytes because each shifted byte is masked.
    /// </summary>
    public static byte[] EncodeInt32Operand(int value)
    {
        byte[] bytes = new byte[5];
        bytes[0] = 29;
        bytes[4] = (byte)(value & 0xFF);
        bytes[3] = (byte)(value >> 8 & 0xFF);
        bytes[2] = (byte)(value >> 16 & 0xFF);
        bytes[1] = (byte)(value >> 24 & 0xFF);
        return bytes;
    }


    /// <summary>
    /// Returns the existing id only when cjos() is 0 and the NameSet already holds the name. In
    /// every other case the name's ASCII bytes are appended as a new string and the id is 390 +
    /// index + 1, so the first added string gets 391. A name can therefore be appended more than
    /// once.
    /// </summary>
    public static int GetOrAddStringId(DataBlock block, string name)
    {
        NameSet names = (block.__nba98e4fe8b82839c65d66a26() as CidMapping).djqy();
        if ((int)block.dfmh().cjos() == 0 && names.axpy(name))
        {
            return names[name];
        }
        NoteRecord strings = block.dfmg().cujs();
        strings.fags(Encoding.ASCII.GetBytes(name));
        // fagg() is the count after the append, so subtracting 1 gives the new string's index.
        int index = strings.fagg() - 1;
        return 390 + index + 1;
    }


    /// <summary>
    /// Accepts ids from 0 to 390 plus the string count, inclusive; with 2 strings, 0 through 392
    /// pass and 393 throws.
    /// </summary>
    public static void CheckStringId(DataBlock block, int id)
    {
        if (id < 0 || id > 390 + block.dfmb().cujs().fagg())
        {
            ExceptionFactory2.ThrowIndexOutOfRange(id, 0, 390 + block.dfmb().cujs().fagg());
        }
    }


    /// <summary>
    /// Throws InvalidIndexException when the block has no dfmc() object, then requires 0 &lt;=
    /// glyphId &lt;= fhmp count - 1. With an empty fhmp, every id fails.
    /// </summary>
    public static void CheckGlyphId(DataBlock block, int glyphId)
    {
        if (block.dfmc() == null)
        {
            throw ExceptionFactory2.CreateTypedException(typeof(InvalidIndexException), ErrorInfo3.Create(ErrorDefinitions.FourthErrorCode.GetCode(), ErrorDefinitions.FourthErrorCode.GetMessage(), new object[0]));
        }
        if (glyphId < 0 || glyphId > block.dfmc().fhmp().fagg() - 1)
        {
            ExceptionFactory2.ThrowIndexOutOfRangeWithMessage(glyphId, 0, block.dfmc().fhmp().fagg() - 1, StringTable5.Lookup(-844874370));
        }
    }


    /// <summary>
    /// Each CopyIfPresent call copies one string only when the matching index in the source state
    /// is not -1. The numeric settings after it are copied unconditionally. The prefix/size/package
    /// triple is copied only when prefix and size are both non-null.
    /// </summary>
    public static void CopyTopDict(DataBlock source, DataBlock target)
    {
        abht sourceNames = source.dfml();
        abht targetNames = target.dfml();
        EncoderState sourceState = source.dfmc().bnqz();
        EncoderState targetState = target.dfmc().bnqz();
        CopyIfPresent(sourceState.GetPrimaryIndex(), () => sourceNames.gzrf(), targetNames.gzrh);
        CopyIfPresent(sourceState.GetSecondaryIndex(), () => sourceNames.gzrj(), targetNames.gzrl);
        CopyIfPresent(sourceState.GetTertiaryIndex(), () => sourceNames.gzrn(), targetNames.gzrp);
        CopyIfPresent(sourceState.GetColumnIndex(), () => sourceNames.gzrr(), targetNames.gzrt);
        CopyIfPresent(sourceState.GetRowIndex(), () => sourceNames.gzrv(), targetNames.gzrx);
        CopyIfPresent(sourceState.GetDepthIndex(), () => sourceNames.gzrz(), targetNames.gzsb);
        CopyIfPresent(sourceState.GetPendingId(), () => sourceNames.gzsd(), targetNames.gzsf);
        CopyIfPresent(sourceState.GetFlagsValue(), () => sourceNames.gzsh(), targetNames.gzsj);
        CopyIfPresent(sourceState.GetRetryLimit(), () => sourceNames.gzsl(), targetNames.gzsn);
        targetState.SetIsLocked(sourceState.GetIsLocked());
        targetState.SetStartTicks(sourceState.GetStartTicks());
        targetState.SetMinOffset(sourceState.GetMinOffset());
        targetState.SetMaxOffset(sourceState.GetMaxOffset());
        targetState.SetRetryCount(sourceState.GetRetryCount());
        targetState.SetActiveHandle(sourceState.GetActiveHandle());
        targetState.SetModeIndex(sourceState.GetModeIndex());
        targetState.SetPalette(sourceState.GetPalette());
        targetState.SetLevelCount(sourceState.GetLevelCount());
        targetState.SetWeights(sourceState.GetWeights());
        targetState.SetPeakValue(sourceState.GetPeakValue());
        targetState.SetHeightHint(sourceState.GetHeightHint());
        targetState.SetScrollOffset(sourceState.GetScrollOffset());
        targetState.SetSampleRate(sourceState.GetSampleRate());
        targetState.SetPriority(sourceState.GetPriority());
        sourceNames.gztw(out var prefix, out var size, out var package);
        if (prefix != null && size != null)
        {
            targetNames.gztv(prefix, size, package);
        }
    }


    /// <summary>
    /// Does nothing when the source has no private dictionary. Otherwise it makes sure the target
    /// has one, creating and attaching a new nse if needed, then copies each getter/setter pair
    /// from source to target.
    /// </summary>
    public static void CopyPrivateDict(DataBlock source, DataBlock target)
    {
        nse sourceDict = source.dfmc().bnra();
        if (sourceDict == null)
        {
            return;
        }
        nse targetDict = target.dfmc().bnra();
        if (targetDict == null)
        {
            targetDict = new nse();
            target.dfmc().bnrb(targetDict);
        }
        targetDict.dkjk(sourceDict.dkjj());
        targetDict.dkjn(sourceDict.dkjm());
        targetDict.dkjp(sourceDict.dkjo());
        targetDict.dkjr(sourceDict.dkjq());
        targetDict.dkjx(sourceDict.dkjw());
        targetDict.dkjz(sourceDict.dkjy());
        targetDict.dkkb(sourceDict.dkka());
        targetDict.dkkd(sourceDict.dkkc());
        targetDict.dkkf(sourceDict.dkke());
        targetDict.dkjt(sourceDict.dkjs());
        targetDict.dkjv(sourceDict.dkju());
        targetDict.dkkh(sourceDict.dkkg());
        targetDict.dkkj(sourceDict.dkki());
        targetDict.dkkl(sourceDict.dkkk());
        targetDict.dkkn(sourceDict.dkkm());
        targetDict.dkkr(sourceDict.dkkq());
        targetDict.dkkt(sourceDict.dkks());
    }


    /// <summary>
    /// Starts from the block's own dfmc() dictionary. It switches to an fhni() entry only when that
    /// array is non-empty and the byte index from fhmw().dgqo(glyphId) is in range; an out-of-range
    /// index keeps the default.
    /// </summary>
    public static flw GetFontDict(DataBlock block, uint glyphId)
    {
        flw fontDict = block.dfmc();
        if (block.dfmc().fhni() != null)
        {
            if (block.dfmc().fhni().Length != 0)
            {
                byte index = block.dfmc().fhmw().dgqo((int)glyphId);
                if (index < block.dfmc().fhni().Length)
                {
                    fontDict = block.dfmc().fhni()[index];
                }
            }
        }
        return fontDict;
    }


    /// <summary>
    /// An index of -1 marks an absent entry, so the getter is not even called for it.
    /// </summary>
    private static void CopyIfPresent(int index, StringGetter getter, StringSetter setter)
    {
        if (index != -1)
        {
            setter(getter());
        }
    }


    /// <summary>
    /// IntegerWriter writes through BitWriter3 into the stream. The writer is disposed before the
    /// stream's bytes are taken with ToArray.
    /// </summary>
    public static byte[] EncodeInteger(int value)
    {
        MemoryStream memoryStream = new MemoryStream();
        BitWriter3 writer = new BitWriter3(memoryStream, true);
        try
        {
            IntegerWriter integerWriter = new IntegerWriter(writer);
            integerWriter.WriteInt(value);
        }
        finally
        {
            ((IDisposable)writer).Dispose();
        }
        return memoryStream.ToArray();
    }


    /// <summary>
    /// Writes marker byte 255, then a 16-bit integer part and a 16-bit fraction scaled by 65536,
    /// each high byte first. For example, 1.5 gives integer part 1 and fraction 0.5 * 65536 =
    /// 32768, so the bytes are 255, 0, 1, 128, 0.
    /// </summary>
    public static byte[] EncodeFixed(double value)
    {
        MemoryStream memoryStream = new MemoryStream();
        BitWriter3 writer = new BitWriter3(memoryStream, true);
        try
        {
            writer.bncp(byte.MaxValue);
            int num = Convert.ToInt32(Math.Truncate(value));
            if (value < Math.Truncate(value))
            {
                num--;
            }
            double fraction = value - Math.Truncate(value);
            fraction *= 65536.0;
            // Convert.ToInt32 rounds the scaled fraction to the nearest integer, with ties to
            // even, rather than truncating it.
            int frac = Convert.ToInt32(fraction);
            // A fraction that rounds to a whole unit (65536, or 0 after a floor) carries into the
            // integer part.
            if (frac == 65536 || (frac == 0 && num < Math.Truncate(value)))
            {
                num++;
                frac = 0;
            }
            // WriteInt16 keeps only the low 16 bits, so an integer part outside the 16-bit range
            // wraps around.
            WriteInt16(num, writer);
            WriteInt16(frac, writer);
        }
        finally
        {
            ((IDisposable)writer).Dispose();
        }
        return memoryStream.ToArray();
    }


    /// <summary>
    /// Writes the low 16 bits, high byte first; for example, 0x1234 writes 0x12 and then 0x34.
    /// </summary>
    private static void WriteInt16(int value, BitWriter3 writer)
    {
        byte low = (byte)value;
        byte high = (byte)(value >> 8);
        writer.bncp(high);
        writer.bncp(low);
    }
}
