/*
 * Formats numbers whose format text mixes numeric fields with extra patterns. An inner
 * ScientificFormatter formats the plain number, and this class then reshapes its characters.
 * ProcessChars parses the format once: a SegmentWriter collects per-field patterns, widths, blank
 * widths, direction flags and suppression lists into fields, and ParseToken handles one format
 * character at a time, rewriting digit placeholders into the inner format text. WriteScaled
 * formats each value with the inner formatter and runs FormatValue, which finds field bounds
 * through ApplyPositions, pads fields with fill characters and weaves each field's pattern text
 * among its characters. FormatValue overwrites the boundary arrays held in fields on every call.
 */
using System;
using System.Text;

/// <summary>A number format section that can contain order and currency amounts in positive, negative and zero values formats and text format.</summary>
internal abstract class NumberFormatBase : ScaledFormatter
{
    /// <summary>The format for any value except zero and negative.</summary>
    private ScientificFormatter positiveFormat;
    /// <summary>
    /// Holds one array of patterns per numeric field; a null entry means that field has no patterns
    /// and its text is copied unchanged.
    /// </summary>
    private FormatPattern[][] sections;
    /// <summary>The invisible widths of characters from the numeric format.</summary>
    private int[][] widths;
    /// <summary>
    /// Per field, true when the field is processed from its right end leftwards, for both padding
    /// and pattern placement.
    /// </summary>
    private bool[] reversed;
    /// <summary>Widths for blank characters from invisible widths that are assigned to required digits.</summary>
    private int[] blankWidths;
    /// <summary>Abscissas for invisible widths that are assigned to required integral digits, in the ascending order.</summary>
    private int[] integralPositions;
    /// <summary>Existed fractional or integral digits for optional fields.</summary>
    private int[] spareWidths;
    /// <summary>Additional display field suppression digit numbers.</summary>
    private int[][] suppressionDigits;
    /// <summary>The additional display field suppression digit count.</summary>
    private int extraLength;
    /// <summary>
    /// The sum of all suppression list lengths; it bounds how many characters padding can add, so
    /// it sizes the padding buffer.
    /// </summary>
    private int suppressionCount;
    /// <summary>A temporary array of the numeric format field region boundaries.</summary>
    private int[] boundaries;
    /// <summary>A temporary array of the numeric format fields additional digit counts.</summary>
    private int[] additional;

    /// <summary>Adds systemic digits that are collected for nonprinting and floating characters widths matching into the result symbolic netting.</summary>
    /// <param name="result">The netting without the systemic digits.</param>
    /// <param name="boundaries">Boundaries of the numeric fields regions.</param>
    /// <param name="additional">Additional shifts.</param>
    /// <returns>The netting with the systemic digits.</returns>
    protected abstract char[] ApplyPositions(char[] result, int[] boundaries, int[] additional);

    /// <summary>Satisfies the number format and invisible display specifiers.</summary>
    /// <param name="nettingArray">The symbolic netting.</param>
    /// <param name="start">The starting index.</param>
    /// <param name="end">The index of the ending character.</param>
    /// <param name="part">The part of the record.</param>
    /// <param name="box">External arguments.</param>
    protected abstract void ParseSection(char[] nettingArray, int start, int end, ParseState2 part, SegmentWriter box);

    /// <summary>Initializes a new instance of the <see cref="NumberFormatBase" /> class.</summary>
    /// <param name="reader">The reader.</param>
    /// <param name="format">Number format section that the current object represents.</param>
    internal NumberFormatBase(ColorParser reader, string format)
        : base(reader, format)
    { }

    /// <summary>Gets a number format section that can contain order and currency amounts in positive value format except zero and negative value formats.</summary>
    /// <returns>The number format section for positive values.</returns>
    protected ScientificFormatter GetFormatter()
    {
        // Null until ProcessChars has run.
        return this.positiveFormat;
    }

    /// <summary>Gets a map of spare character widths for the numeric format.</summary>
    /// <returns>Spare character widths for the numeric format.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    internal override int[] GetOffsets()
    {
        // Stays null when ProcessChars finds no fields.
        return this.spareWidths;
    }

    internal override void WriteScaled(SectionMarkerSettings o, double value, FormatResult mod)
    {
        // The inner formatter writes the plain number into mod first, and its characters are then
        // read back and reshaped.
        this.positiveFormat.WriteScaled(o, value, mod);
        this.FormatValue(mod.myq(), o, mod);
    }

    internal void FormatValue(char[] result, SectionMarkerSettings o, FormatResult mod)
    {
        // The first field starts at 0 but skips a leading minus sign through additional, so
        // padding and patterns never land before the sign.
        this.boundaries[0] = 0;
        if (result.Length > 0 && result[0] == '-')
            this.additional[0] = 1;
        else
            this.additional[0] = 0;
        // The last boundary closes the final field at the end of the text; ApplyPositions fills in
        // the boundaries between and may return a new array.
        this.boundaries[this.boundaries.Length - 1] = result.Length;
        this.additional[this.boundaries.Length - 1] = 0;
        result = this.ApplyPositions(result, this.boundaries, this.additional);
        int resStartPos = 0;
        int num = 0;
        char[] chArray = (char[])null;
        // Padding pass: a field whose suppression list has an entry at or past the field's length
        // gets fill characters. A non-negative entry gives '0' and a negative one gives ' ', and a
        // negative entry's position decodes as minus the entry minus one.
        if (this.suppressionCount > 0)
        {
            int[] numArray = (int[])null;
            for (int index2 = 0; index2 < this.suppressionDigits.Length; ++index2)
            {
                int[] digits = this.suppressionDigits[index2];
                if (digits != null)
                {
                    int boundFrom = this.boundaries[index2] + this.additional[index2];
                    int length = this.boundaries[index2 + 1];
                    int nettingLength = length - boundFrom;
                    // For a right-to-left field, the scan starts at the last entry, and all
                    // entries up to the first match are written before the field. With entries {1,
                    // -4} and a 3-character field, -4 decodes to 3, which is not below 3, so '0'
                    // and ' ' are inserted in front.
                    if (this.reversed[index2])
                    {
                        for (int index3 = digits.Length - 1; index3 > -1; --index3)
                        {
                            int index4 = digits[index3];
                            if (index4 < 0)
                                index4 = -index4 - 1;
                            if (index4 >= nettingLength)
                            {
                                if (chArray == null)
                                {
                                    // The buffer is allocated on the first padded field, and
                                    // without one the result is kept as is. Later boundaries are
                                    // shifted on a copy, so the bounds used in this loop stay
                                    // those of the unpadded text.
                                    chArray = new char[result.Length + this.suppressionCount];
                                    System.Array.Copy((System.Array)result, 0, (System.Array)chArray, 0, boundFrom);
                                    resStartPos = boundFrom;
                                    numArray = new int[this.boundaries.Length];
                                    System.Array.Copy((System.Array)this.boundaries, 0, (System.Array)numArray, 0, this.boundaries.Length);
                                }
                                else
                                {
                                    // Copies the unpadded text between the previous field and this
                                    // one.
                                    System.Array.Copy((System.Array)result, num, (System.Array)chArray, resStartPos, boundFrom - num);
                                    resStartPos += boundFrom - num;
                                }
                                num = boundFrom;
                                int num1 = index3 + 1;
                                for (int index5 = 0; index5 < num1; ++index5)
                                {
                                    chArray[resStartPos] = digits[index5] < 0 ? ' ' : '0';
                                    ++resStartPos;
                                }
                                for (int index5 = index2 + 1; index5 < this.boundaries.Length; ++index5)
                                    numArray[index5] += num1;
                                System.Array.Copy((System.Array)result, num, (System.Array)chArray, resStartPos, nettingLength);
                                num = length;
                                resStartPos += nettingLength;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // For a left-to-right field, the first entry at or past the length and
                        // every later entry are written after the field. Entries {-1, 5} on a
                        // 2-character field match at 5 and append one '0'.
                        for (int index3 = 0; index3 < digits.Length; ++index3)
                        {
                            int index4 = digits[index3];
                            if (index4 < 0)
                                index4 = -index4 - 1;
                            if (index4 >= nettingLength)
                            {
                                if (chArray == null)
                                {
                                    chArray = new char[result.Length + this.suppressionCount];
                                    System.Array.Copy((System.Array)result, 0, (System.Array)chArray, 0, length);
                                    resStartPos = length;
                                    numArray = new int[this.boundaries.Length];
                                    System.Array.Copy((System.Array)this.boundaries, 0, (System.Array)numArray, 0, this.boundaries.Length);
                                }
                                else
                                {
                                    // Copies from the previous field's end through this field's
                                    // end, since the padding goes after it.
                                    nettingLength = length - num;
                                    System.Array.Copy((System.Array)result, num, (System.Array)chArray, resStartPos, nettingLength);
                                    resStartPos += nettingLength;
                                }
                                num = length;
                                int num1 = digits.Length - index3;
                                for (int index5 = index2 + 1; index5 < this.boundaries.Length; ++index5)
                                    numArray[index5] += num1;
                                int num2 = digits.Length - num1;
                                while (num2 < digits.Length)
                                {
                                    chArray[resStartPos] = digits[num2] < 0 ? ' ' : '0';
                                    ++resStartPos;
                                    ++num2;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            // Appends the tail, trims the buffer to what was written and adopts the shifted
            // boundaries for the pattern pass.
            if (chArray != null)
            {
                System.Array.Copy((System.Array)result, num, (System.Array)chArray, resStartPos, result.Length - num);
                resStartPos += result.Length - num;
                result = new char[resStartPos];
                System.Array.Copy((System.Array)chArray, 0, (System.Array)result, 0, resStartPos);
                this.boundaries = numArray;
            }
        }
        // Pattern pass: runs when patterns add extraLength characters or spare widths exist. It
        // copies text between fields unchanged and interleaves each field's pattern text with its
        // characters.
        if (this.extraLength > 0 || this.spareWidths != null)
        {
            chArray = new char[result.Length + this.extraLength];
            if (this.spareWidths != null)
                mod.bxl(this.spareWidths);
            int num1 = 0;
            resStartPos = 0;
            num = 0;
            for (int index = 0; index < this.sections.Length; ++index)
            {
                if (this.sections[index] != null)
                {
                    // Field bounds here use the padded boundaries but the same additional offsets.
                    int num2 = this.boundaries[index] + this.additional[index];
                    int num3 = this.boundaries[index + 1];
                    int num4 = num2 - num;
                    if (num4 > 0)
                    {
                        System.Array.Copy((System.Array)result, num, (System.Array)chArray, resStartPos, num4);
                        num = num2;
                        resStartPos += num4;
                    }
                    // A right-to-left fill moves the cursor past the field plus blankWidths and
                    // writes backwards. The cursor returns to the field start only when
                    // blankWidths equals the pattern text length, and the last jump then sets it
                    // just after the field and its inserted text.
                    if (this.reversed[index])
                    {
                        // Marker numbers count down from integralPositions minus one when that
                        // table exists; otherwise they carry on from the previous field.
                        if (this.integralPositions != null)
                            num1 = this.integralPositions[index] - 1;
                        resStartPos += this.blankWidths[index] + num3 - num2;
                        num = num3;
                        for (int index2 = this.sections[index].Length - 1; index2 > -1; --index2)
                        {
                            // Going leftwards, each pattern's text is placed just before up to
                            // widths[index][index2] field characters taken from the right; once
                            // the field runs out, only pattern text remains.
                            int num5 = System.Math.Min(num - num2, this.widths[index][index2]);
                            if (num5 > 0)
                            {
                                resStartPos -= num5;
                                num -= num5;
                                System.Array.Copy((System.Array)result, num, (System.Array)chArray, resStartPos, num5);
                            }
                            // Each pattern is rendered with the constant 0.0, not the value being
                            // formatted, and its marker offsets are reported to mod relative to
                            // where its text lands.
                            FormatResult mod1 = this.sections[index][index2].BindTyped(o, TypeCode.Double, (object)0.0);
                            char[] text = mod1.myq();
                            if (text != null)
                            {
                                resStartPos -= text.Length;
                                System.Array.Copy((System.Array)text, 0, (System.Array)chArray, resStartPos, text.Length);
                            }
                            int num6 = mod1.myu();
                            if (num6 > 0)
                            {
                                for (int index3 = 0; index3 < num6; ++index3)
                                {
                                    mod.bxl(num1, resStartPos + mod1.myw(index3));
                                    --num1;
                                }
                            }
                        }
                        // Field characters left over after the last pattern go in front of
                        // everything written for this field.
                        int num7 = num - num2;
                        if (num7 > 0)
                        {
                            resStartPos -= num7;
                            num -= num7;
                            System.Array.Copy((System.Array)result, num, (System.Array)chArray, resStartPos, num7);
                        }
                        resStartPos += this.blankWidths[index] + num3 - num2;
                        num = num3;
                        if (this.integralPositions != null)
                        {
                            num1 = this.integralPositions[index];
                        }
                    }
                    else
                    {
                        // A left-to-right fill mirrors this: up to each width of field characters,
                        // then the pattern's markers and text after them, with marker numbers
                        // counting up.
                        for (int index2 = 0; index2 < this.sections[index].Length; ++index2)
                        {
                            int num5 = System.Math.Min(num3 - num, this.widths[index][index2]);
                            if (num5 > 0)
                            {
                                System.Array.Copy((System.Array)result, num, (System.Array)chArray, resStartPos, num5);
                                resStartPos += num5;
                                num += num5;
                            }
                            FormatResult mod1 = this.sections[index][index2].BindTyped(o, TypeCode.Double, (object)0.0);
                            num4 = mod1.myu();
                            if (num4 > 0)
                            {
                                for (int index3 = 0; index3 < num4; ++index3)
                                {
                                    mod.bxl(num1, resStartPos + mod1.myw(index3));
                                    ++num1;
                                }
                            }
                            char[] chArray1 = mod1.myq();
                            if (chArray1 != null)
                            {
                                System.Array.Copy((System.Array)chArray1, 0, (System.Array)chArray, resStartPos, chArray1.Length);
                                resStartPos += chArray1.Length;
                            }
                        }
                    }
                }
            }
            // Anything after the last field is copied unchanged.
            System.Array.Copy((System.Array)result, num, (System.Array)chArray, resStartPos, result.Length - num);
            result = chArray;
        }
        // Hands the final characters to mod as a number result.
        mod.bxl(CellFormatCategory.Number, result);
    }

    /// <summary>
    /// Runs in two stages. ParseFormat turns the raw format into intermediate text and a parse
    /// state, and ParseSection then reparses that text, with the cleared first buffer reused by the
    /// SegmentWriter.
    /// </summary>
    protected override void ProcessChars(char[] c, int startIndex, int endIndex)
    {
        StringBuilder nettingBuffer = new StringBuilder(endIndex - startIndex);
        ParseState2 state = this.ParseFormat(c, startIndex, endIndex, nettingBuffer);
        c = nettingBuffer.ToString().ToCharArray();
        nettingBuffer.Length = 0;
        startIndex = 0;
        endIndex = c.Length;
        StringBuilder formatBuffer = new StringBuilder(endIndex - startIndex);
        SegmentWriter box = new SegmentWriter(this.source, nettingBuffer, formatBuffer);
        this.ParseSection(c, startIndex, endIndex, state, box);
        this.sections = box.GetSegments();
        // The per-field tables are read only when the writer produced fields.
        if (this.sections != null)
        {
            this.widths = box.GetOffsets();
            this.blankWidths = box.GetLengths();
            this.extraLength = box.GetCommittedLength();
            this.reversed = box.GetFlags();
            this.spareWidths = box.GetSegmentCounts();
            this.integralPositions = box.GetCountIndexes();
            this.suppressionDigits = box.GetIndexLists();
            // Widths arrive as running totals and become per-pattern counts: forward {2, 5, 9}
            // becomes {2, 3, 4}, and reversed {9, 5, 2} becomes {4, 3, 2}.
            for (int index1 = 0; index1 < this.widths.Length; ++index1)
            {
                int[] numArray = this.widths[index1];
                if (numArray != null)
                {
                    if (this.reversed[index1])
                    {
                        for (int index2 = 1; index2 < numArray.Length; ++index2)
                            numArray[index2 - 1] -= numArray[index2];
                    }
                    else
                    {
                        for (int index2 = numArray.Length - 1; index2 > 0; --index2)
                            numArray[index2] -= numArray[index2 - 1];
                    }
                }
            }
            if (this.suppressionDigits != null)
            {
                this.suppressionCount = 0;
                for (int index = 0; index < this.suppressionDigits.Length; ++index)
                {
                    if (this.suppressionDigits[index] != null)
                        this.suppressionCount += this.suppressionDigits[index].Length;
                }
            }
            // There is one boundary more than there are fields, so field i spans boundaries i to
            // i+1.
            this.boundaries = new int[this.sections.Length + 1];
            this.additional = new int[this.boundaries.Length];
        }
        // formatBuffer becomes the inner formatter's format text, which is built even when no
        // fields were found.
        this.positiveFormat = new ScientificFormatter(this.source, formatBuffer.ToString());
    }

    protected int ParseToken(char[] c, int pointerNow, int stopIndexExclusive, ParseState2 part, SegmentWriter box)
    {
        switch (c[pointerNow])
        {
            // The inner format sees '#' for both '0' and '?', and only the MarkPosition flag tells
            // them apart.
            case '0':
                box.MarkPosition(true);
                box.FlushPending();
                box.GetOutputText().Append('#');
                break;
            case '#':
                box.FlushPending();
                box.GetOutputText().Append(c[pointerNow]);
                break;
            // A comma before any decimal point goes straight into the inner format; after one, the
            // comma is held as pending text.
            case ',':
                if (part.edg() < 0)
                {
                    box.GetOutputText().Append(',');
                    break;
                }
                box.GetPendingText().Append(',');
                break;
            case '.':
                // Only the first '.' closes the integral group and records its position in the
                // parse state; later dots become pending text.
                if (part.edg() < 0)
                {
                    box.CloseGroup(true, box.GetOutputText().Length);
                    part.edg(box.GetOutputText().Length);
                    box.GetOutputText().Append('.');
                    break;
                }
                box.GetPendingText().Append('.');
                break;
            case '?':
                box.MarkPosition(false);
                box.FlushPending();
                box.GetOutputText().Append('#');
                break;
            // The source reader parses bracketed tokens and returns the index after them.
            case '[':
                return this.source.ParseColorToken(c, pointerNow, stopIndexExclusive, box.GetPendingText(), false);
            default:
                // Every other character goes to pending text, and the helper decides how many
                // characters it consumes.
                return FormatterBase.CopyToken(c, pointerNow, stopIndexExclusive, box.GetPendingText());
        }
        return pointerNow + 1;
    }

    /// <summary>
    /// Releases the inner formatter and each field pattern with the same listener.
    /// </summary>
    public override void Release(FormatSettings listener)
    {
        this.positiveFormat.Release(listener);
        if (this.sections == null)
            return;
        for (int index = 0; index < this.sections.Length; ++index)
        {
            if (this.sections[index] != null)
            {
                foreach (FormatPattern pattern in this.sections[index])
                    pattern.Release(listener);
            }
        }
    }
}
