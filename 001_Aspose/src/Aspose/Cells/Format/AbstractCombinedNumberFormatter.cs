/*
 * Formats a number by running an inner SimpleNumberFormatter over a reduced pattern and then
 * reworking the characters it returns. The result is cut into parts, missing '0' and '?' digit
 * holders are padded back in, and literal text from per-part text formatters is spliced in at
 * fixed digit distances. The '?' padding is then removed and reported as placeholder positions. A
 * subclass parses its pattern field by field through ProcessPatternField into a
 * CombinedPartBuilder. It must call FinishBuilder before any formatting, because that creates the
 * inner formatter and turns the builder's absolute positions into gaps.
 */
using System;
using Aspose.Cells.Rendering;

namespace Aspose.Cells.Format
{
    internal abstract class AbstractCombinedNumberFormatter : AbstractNumberFormatter
    {
        protected char m_DecimalChar;		//小数分隔符
        protected char m_GroupChar;			//千位分隔符 


        /// <summary>
        /// Formats the value with the reduced pattern built by the subclass; it is created in
        /// FinishBuilder, and FormatNumber and OnFormatRelInfoChanged use it without a null check.
        /// </summary>
        private SimpleNumberFormatter m_Formatter;
        /// <summary>
        /// One array of text formatters per part of the formatted number, null for a part with no
        /// literal text; when the whole array is null, FormatNumber returns the inner result
        /// unchanged.
        /// </summary>
        private CellsTextFormatter[][] m_AppendContent;
        /// <summary>
        /// Per part, the digit distance before each text item; FinishBuilder rewrites the builder's
        /// absolute positions into gaps between neighbouring items.
        /// </summary>
        private int[][] m_AppendPos;
        /// <summary>
        /// True for a part that is filled from its right end, so its padding and text items are
        /// laid out right to left.
        /// </summary>
        private Collections.BoolArray m_AppendReversed;
        /// <summary>
        /// Number of literal characters each part adds; m_AppendSizeTotal is what the splice pass
        /// adds to the output length.
        /// </summary>
        private int[] m_AppendSize;
        /// <summary>
        /// Per part, the placeholder slot one past that part's last placeholder; a right-to-left
        /// part counts down from it minus one.
        /// </summary>
        private int[] m_PlaceHolderIndex;
        /// <summary>
        /// Template of placeholder values for the text items; FormatNumberStr copies it on each
        /// call and writes absolute positions into the copy.
        /// </summary>
        private int[] m_PlaceHolderVal;
        /// <summary>
        /// Per part, the positions of its optional digit holders: a value v &gt;= 0 is a '0' holder
        /// at v, a negative v is a '?' holder at -v-1, so -1 means position 0.
        /// </summary>
        private int[][] m_OptionalHolderPos;
        private int m_AppendSizeTotal;
        /// <summary>
        /// Counts of '?' (negative) and '0' (non-negative) entries over all of m_OptionalHolderPos,
        /// computed in FinishBuilder and used to size buffers.
        /// </summary>
        private int m_OptionalSpaceCount;
        private int m_OptionalZeroCount;


        internal AbstractCombinedNumberFormatter(CellsFormatterParams formatterParams)
            : base(formatterParams)
        {
        }

        /// <summary>
        /// Runs the inner formatter first; only when there is literal text to splice does its
        /// character result go through FormatNumberStr.
        /// </summary>
        internal override FormattedInfo FormatNumber(FormatOptions options, double dv, NumberPatternType npt)
        {
            FormattedInfo formattedInfo = m_Formatter.FormatNumber(options, dv, npt);
            if (m_AppendContent == null)
            {
                return formattedInfo;
            }
            return FormatNumberStr(formattedInfo.Value, options, npt);
        }

        /// <summary>
        /// Tries code units from 0 upward and returns the first one not present in formattedNumber;
        /// throws a Limitation CellsException only when all 65536 values occur.
        /// </summary>
        private char GetWhiteSpaceChar(char[] formattedNumber)
        {
            bool available= false;
            char uniqueChar;
            for (int ch = 0; ch < 0x00010000; ch++)
            {
                uniqueChar = (char)ch;
                available = true;
                foreach (char c in formattedNumber)
                {
                    if (c == uniqueChar)
                    {
                        available = false;
                        break;
                    }
                }
                if (available)
                {
                    return uniqueChar;
                }
            }

            throw new CellsException(ExceptionType.Limitation,
                    "Formatted characters set is too large to be recognized for '?'");
        }

        /// <summary>
        /// Fills the inner entries of splitPos with part boundaries and of splitSepCount with the
        /// number of leading characters to skip in each part, and returns the characters the later
        /// passes index by those boundaries.
        /// </summary>
        protected abstract char[] SplitFormattedValue(char[] formattedNumber, int[] splitPos, int[] splitSepCount);

        /// <summary>
        /// Works in three passes, each on a fresh buffer: pad missing optional holders, splice in
        /// literal text, then strip the marks left by '?' holders into placeholder entries.
        /// splitPos is shifted after padding so the splice pass still finds each part.
        /// </summary>
        internal FormattedInfo FormatNumberStr(char[] formattedNumber, FormatOptions options, NumberPatternType npt)
        {
            // splitPos has one entry more than there are parts; the first and last are fixed here
            // and SplitFormattedValue fills the rest.
            int[] splitPos = new int[m_AppendContent.Length + 1];
            int[] signLen = new int[splitPos.Length];
            splitPos[0] = 0;
            // Only part 0 is checked for a leading minus; signLen keeps it out of the part's
            // digits, so padding and text go after the sign.
            if (formattedNumber.Length > 0 && formattedNumber[0] == '-')
            {
                signLen[0] = 1;
            }
            else
            {
                signLen[0] = 0;
            }
            splitPos[splitPos.Length - 1] = formattedNumber.Length;
            signLen[splitPos.Length - 1] = 0;

            formattedNumber = SplitFormattedValue(formattedNumber, splitPos, signLen);

            // Padding for '?' holders is written as this character, and its offset is recorded so
            // the last pass can remove it by position.
            char whiteSpaceChar = '\0';
            int whiteSpaceCount = 0;

            int[] whiteSpacePositions = null;
            if (m_OptionalSpaceCount > 0)
            {
                // Room for one mark per '?' holder plus the separators that may sit among the
                // padding, at most one per three holders; 4 '?' and 2 '0' holders give 4 + 6/3 =
                // 6.
                whiteSpacePositions =
                    new int[m_OptionalSpaceCount + ((m_OptionalSpaceCount + m_OptionalZeroCount) / 3)];
            }
            char[] tmpFormattedNumber = null;
            int offset = 0;
            int prevEnd = 0;
            if (m_OptionalSpaceCount + m_OptionalZeroCount > 0)
            {
                int[] tmpSplitPos = null;
                for (int partIndex = 0; partIndex < m_OptionalHolderPos.Length; partIndex++)
                {
                    int[] optionalHolderPos = m_OptionalHolderPos[partIndex];
                    if (optionalHolderPos == null)
                    {
                        continue;
                    }
                    // Holder positions count from the part's first digit after any sign, so a
                    // holder whose position is at or past partLength has no digit in the output.
                    int partStart = splitPos[partIndex] + signLen[partIndex];
                    int partEnd = splitPos[partIndex+1];
                    int partLength = partEnd - partStart; 
                    int pos;
                    // Right-to-left part: find the highest holder index i whose position lies past
                    // the digits; holders 0..i are written in front of the existing digits, once
                    // per part.
                    if (m_AppendReversed[partIndex])
                    {
                        for (int i = optionalHolderPos.Length - 1; i > -1; i--)
                        {
                            pos = optionalHolderPos[i];
                            if (pos < 0)
                            {
                                pos = -pos - 1;
                            }
                            if (pos < partLength)
                            {
                                continue;
                            }
                            // The first padded part allocates room for every optional holder, plus
                            // the separators among them when grouping, and copies everything
                            // before this part; later parts copy only the stretch since the
                            // previous part.
                            if (tmpFormattedNumber == null)
                            {
                                tmpFormattedNumber = new char[formattedNumber.Length + (m_PatternInfo.HasThousandGroup
                                    ? m_OptionalSpaceCount + m_OptionalZeroCount + 1
                                    + (m_OptionalSpaceCount + m_OptionalZeroCount - 1) / 3
                                        : m_OptionalSpaceCount + m_OptionalZeroCount)];
                                Array.Copy(formattedNumber, 0, tmpFormattedNumber, 0, partStart);
                                offset = partStart;
                                tmpSplitPos = new int[splitPos.Length];
                                Array.Copy(splitPos, 0, tmpSplitPos, 0, splitPos.Length);
                            }
                            else
                            {
                                Array.Copy(formattedNumber, prevEnd, tmpFormattedNumber, offset, partStart - prevEnd);
                                offset += partStart - prevEnd;
                            }
                            prevEnd = partStart;
                            int numberInGroupSpaceCount = 0;
                            int numberInGroupNumberCount = 0;
                            // Counts the part's digits up to its first group separator; three or
                            // more means a separator is due right after the padding, so the count
                            // restarts at 0. With i = 2 over the digits "5": count 1, (2+1)/3 = 1
                            // separator after the first padded char, so "5" becomes "0,005".
                            if (m_PatternInfo.HasThousandGroup)
                            {
                                for (int j = prevEnd + numberInGroupNumberCount; j < partEnd; j++)
                                {
                                    if (formattedNumber[j] == m_GroupChar)
                                    {
                                        break;
                                    }
                                    if (formattedNumber[j] < '0' || formattedNumber[j] > '9')
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        numberInGroupNumberCount++;
                                        if (numberInGroupNumberCount > 2)
                                        {
                                            numberInGroupSpaceCount = 1;
                                            numberInGroupNumberCount = 0;
                                            break;
                                        }
                                    }                                    
                                }
                                numberInGroupSpaceCount += (i + numberInGroupNumberCount) / 3;
                            }

                            // Every later part boundary moves right by the padded characters plus
                            // their separators.
                            for (int j = partIndex + 1; j < splitPos.Length; j++)
                            {
                                tmpSplitPos[j] += i + 1 + numberInGroupSpaceCount;
                            }

                            // '?' holders write the mark and record its offset; '0' holders write
                            // a literal zero.
                            for (int j = 0; j <= i; j++)
                            {
                                if (optionalHolderPos[j] < 0)
                                {
                                    tmpFormattedNumber[offset] = whiteSpaceChar;
                                    whiteSpacePositions[whiteSpaceCount] = offset;
                                    whiteSpaceCount++;
                                }
                                else
                                {
                                    tmpFormattedNumber[offset] = '0';
                                }
                                offset++;
                                // A separator goes where the remaining padding plus the ungrouped
                                // existing digits is a multiple of three. After a '?' holder it is
                                // a mark too, so it becomes a placeholder like the holder before
                                // it.
                                if (m_PatternInfo.HasThousandGroup && numberInGroupSpaceCount > 0
                                    && (i - j + numberInGroupNumberCount) % 3 == 0)
                                {
                                    if (optionalHolderPos[j] < 0)
                                    {
                                        tmpFormattedNumber[offset] = whiteSpaceChar;
                                        whiteSpacePositions[whiteSpaceCount] = offset;
                                        whiteSpaceCount++;
                                    }
                                    else
                                    {
                                        tmpFormattedNumber[offset] = m_GroupChar;
                                    }
                                    offset++;
                                    numberInGroupSpaceCount--;
                                }
                            }
                            // The part's own characters follow the padding, and prevEnd moves past
                            // the part for the next copy.
                            Array.Copy(formattedNumber, prevEnd, tmpFormattedNumber, offset, partLength);
                            prevEnd = partEnd;
                            offset += partLength;
                            break;
                        }
                    }
                    else
                    {
                        // Left-to-right part: the first holder i whose position lies past the
                        // digits starts the run, and holders i to the end are appended after the
                        // part.
                        for (int i = 0; i < optionalHolderPos.Length; i++)
                        {
                            pos = optionalHolderPos[i];
                            if (pos < 0)
                            {
                                pos = -pos - 1;
                            }
                            if (pos < partLength)
                            {
                                continue;
                            }
                            if (tmpFormattedNumber == null)
                            {
                                tmpFormattedNumber = new char[formattedNumber.Length
                                    + m_OptionalSpaceCount + m_OptionalZeroCount];
                                Array.Copy(formattedNumber, 0, tmpFormattedNumber, 0, partEnd);
                                offset = partEnd;
                                tmpSplitPos = new int[splitPos.Length];
                                Array.Copy(splitPos, 0, tmpSplitPos, 0, splitPos.Length);
                            }
                            else
                            {
                                partLength = partEnd - prevEnd;
                                Array.Copy(formattedNumber, prevEnd, tmpFormattedNumber, offset, partLength);
                                offset += partLength;
                            }
                            prevEnd = partEnd;
                            // i briefly becomes the count of appended holders to shift later
                            // boundaries, then is restored; with 3 holders and i = 1, two
                            // characters are added.
                            i = optionalHolderPos.Length - i;
                            for (int j = partIndex + 1; j < splitPos.Length; j++)
                            {
                                tmpSplitPos[j] += i;
                            }
                            i = optionalHolderPos.Length - i;
                            for (; i < optionalHolderPos.Length; i++)
                            {
                                if (optionalHolderPos[i] < 0)
                                {
                                    tmpFormattedNumber[offset] = whiteSpaceChar;
                                    whiteSpacePositions[whiteSpaceCount] = offset;
                                    whiteSpaceCount++;
                                }
                                else
                                {
                                    tmpFormattedNumber[offset] = '0';
                                }
                                offset++;
                            }
                            break;
                        }
                    }
                }
                // Copies whatever follows the last padded part, trims the buffer to the written
                // length and adopts the shifted boundaries.
                if (tmpFormattedNumber != null)
                {
                    Array.Copy(formattedNumber, prevEnd, tmpFormattedNumber, offset, formattedNumber.Length - prevEnd);
                    offset += formattedNumber.Length - prevEnd;
                    formattedNumber = new char[offset];
                    Array.Copy(tmpFormattedNumber, 0, formattedNumber, 0, offset);
                    splitPos = tmpSplitPos;
                }
            }

            // The later passes compare and shift these offsets in ascending order.
            if (whiteSpaceCount > 0)
            {
                Array.Sort(whiteSpacePositions, 0, whiteSpaceCount);
            }

            int[] placeHolderVal = null;
            // Copied so each call adjusts its own positions while the shared template stays
            // intact.
            if (m_PlaceHolderVal != null)
            {
                placeHolderVal = new int[m_PlaceHolderVal.Length];
                Array.Copy(m_PlaceHolderVal, placeHolderVal, placeHolderVal.Length);
            }

            if (m_AppendSizeTotal > 0 || placeHolderVal != null)
            {
                // The output grows by exactly the literal characters; placeHolderIndex runs
                // through placeHolderVal across all parts.
                tmpFormattedNumber = new char[formattedNumber.Length + m_AppendSizeTotal];
                int placeHolderIndex = 0;
                offset = 0;
                prevEnd = 0;
                for (int i = 0; i < m_AppendContent.Length; i++)
                {
                    if (m_AppendContent[i] == null)
                    {
                        continue;
                    }
                    int partStart = splitPos[i] + signLen[i];
                    int partEnd = splitPos[i + 1];

                    // Copies everything between the previous part and this part's first digit,
                    // including its sign.
                    int pos = partStart - prevEnd;
                    if (pos > 0)
                    {
                        Array.Copy(formattedNumber, prevEnd, tmpFormattedNumber, offset, pos);
                        prevEnd = partStart;
                        offset += pos;
                    }

                    // Right-to-left: offset jumps to the end of this part's output span and walks
                    // back, copying up to each gap of digits from the right and then the text item
                    // before it. With gaps {3,2} and digits "123456" the output is "1", text0,
                    // "234", text1, "56".
                    if (m_AppendReversed[i])
                    {
                        if (m_PlaceHolderIndex != null)
                        {
                            placeHolderIndex = m_PlaceHolderIndex[i] - 1;
                        }
                        offset += m_AppendSize[i] + partEnd - partStart;
                        prevEnd = partEnd;
                        for (int j = m_AppendContent[i].Length - 1; j > -1; j--)
                        {
                            pos = Math.Min(prevEnd - partStart, m_AppendPos[i][j]);
                            if (pos > 0)
                            {
                                offset -= pos;
                                prevEnd -= pos;
                                Array.Copy(formattedNumber, prevEnd, tmpFormattedNumber, offset, pos);
                            }
                            // Each text item is formatted with the value 0.0; only its characters
                            // and placeholder offsets are used here.
                            FormattedInfo result = m_AppendContent[i][j].Format(options, TypeCode.Double, 0.0, npt);
                            if (result.ValueLength > 0)
                            {
                                char[] chs = result.Value;
                                offset -= chs.Length;
                                Array.Copy(chs, 0, tmpFormattedNumber, offset, chs.Length);
                                // Marks at or after the source position prevEnd move right by the
                                // length of the inserted text.
                                if (whiteSpaceCount > 0)
                                {
                                    for (int k = 0; k < whiteSpaceCount; k++)
                                    {
                                        if (whiteSpacePositions[k] >= prevEnd)
                                        {
                                            for (; k < whiteSpaceCount; k++)
                                            {
                                                whiteSpacePositions[k] += chs.Length;
                                            }
                                            break;
                                        }
                                    }
                                }
                            }
                            pos = result.PlaceHolderCount;
                            if (pos > 0)
                            {
                                // Placeholders are stored last to first because the part is built
                                // backwards; each gets the text's absolute offset plus its offset
                                // inside the text.
                                for (int k = pos - 1; k > -1; k--)
                                {
                                    placeHolderVal[placeHolderIndex] =
                                        FormattedInfo.UpdatePlaceHolderPosition(placeHolderVal[placeHolderIndex],
                                            offset + result.GetPlaceHolderPosition(k));
                                    placeHolderIndex--;
                                }
                            }
                        }
                        // Digits left of the first text item are copied last; offset and prevEnd
                        // then move to the end of the part for the next one.
                        pos = prevEnd - partStart;
                        if (pos > 0)
                        {
                            offset -= pos;
                            prevEnd -= pos;
                            Array.Copy(formattedNumber, prevEnd, tmpFormattedNumber, offset, pos);
                        }

                        offset += m_AppendSize[i] + partEnd - partStart;
                        prevEnd = partEnd;
                        // Resets to one past this part's last placeholder, so a following
                        // left-to-right part continues upward from there.
                        if (m_PlaceHolderIndex != null)
                        {
                            placeHolderIndex = m_PlaceHolderIndex[i];
                        }
                    }
                    else
                    {
                        // Left-to-right: copies up to each gap of digits, then the text item; gaps
                        // {2,3} over "123456" give "12", text0, "345", text1, with "6" copied
                        // before the next part or after the loop.
                        for (int j = 0; j < m_AppendContent[i].Length; j++)
                        {
                            pos = Math.Min(partEnd - prevEnd, m_AppendPos[i][j]);
                            if (pos > 0)
                            {
                                Array.Copy(formattedNumber, prevEnd, tmpFormattedNumber, offset, pos);
                                offset += pos;
                                prevEnd += pos;
                            }
                            FormattedInfo result = m_AppendContent[i][j].Format(options, TypeCode.Double, 0.0, npt);
                            // Placeholder offsets are taken before offset advances, so they point
                            // into the text about to be copied.
                            pos = result.PlaceHolderCount;
                            if (pos > 0)
                            {
                                for (int k = 0; k < pos; k++)
                                {
                                    placeHolderVal[placeHolderIndex] =
                                        FormattedInfo.UpdatePlaceHolderPosition(placeHolderVal[placeHolderIndex],
                                            offset + result.GetPlaceHolderPosition(k));
                                    placeHolderIndex++;
                                }
                            }
                            if (result.ValueLength > 0)
                            {
                                char[] chs = result.Value;
                                Array.Copy(chs, 0, tmpFormattedNumber, offset, chs.Length);
                                offset += chs.Length;
                                if (whiteSpaceCount > 0)
                                {
                                    for (int k = 0; k < whiteSpaceCount; k++)
                                    {
                                        if (whiteSpacePositions[k] >= prevEnd)
                                        {
                                            for (; k < whiteSpaceCount; k++)
                                            {
                                                whiteSpacePositions[k] += chs.Length;
                                            }
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Copies everything after the last spliced position.
                pos = formattedNumber.Length - prevEnd;
                Array.Copy(formattedNumber, prevEnd, tmpFormattedNumber, offset, pos);
                formattedNumber = tmpFormattedNumber;
            }

            // Removes every mark and reports each one as a placeholder at whiteSpacePositions[i] -
            // i, because i marks before it are gone, carrying options.CharForQuestionMark; marks
            // at 2 and 5 become placeholders at 2 and 4.
            if (whiteSpaceCount > 0)
            {
                tmpFormattedNumber = new char[formattedNumber.Length - whiteSpaceCount];
                if (placeHolderVal != null)
                {
                    int[] tmpPlaceHolderVal = new int[whiteSpaceCount + placeHolderVal.Length];
                    int tmpPlaceHolderValIndex = 0;
                    int placeHolderValIndex = 0;
                    int pos;
                    prevEnd = 0;
                    offset = 0;
                    // Merges the existing placeholders with the new ones in position order,
                    // shifting those before mark i left by i. The first one past the mark is
                    // staged in the slot but overwritten by the mark's entry; its index did not
                    // advance, so it is taken again for the next mark.
                    for (int i = 0; i < whiteSpaceCount; i++)
                    {
                        for (; placeHolderValIndex < placeHolderVal.Length; placeHolderValIndex++)
                        {
                            pos = placeHolderVal[placeHolderValIndex];
                            if (FormattedInfo.GetPosition(pos) > whiteSpacePositions[i])
                            {
                                tmpPlaceHolderVal[tmpPlaceHolderValIndex] = pos;
                                break;
                            }
                            tmpPlaceHolderVal[tmpPlaceHolderValIndex++] =
                                FormattedInfo.ShiftPosition(pos, -i);
                        }
                        pos = whiteSpacePositions[i] - prevEnd;
                        Array.Copy(formattedNumber, prevEnd, tmpFormattedNumber, offset, pos);
                        offset += pos;
                        prevEnd += pos + 1;
                        tmpPlaceHolderVal[tmpPlaceHolderValIndex] =
                            FormattedInfo.BuildPlaceHolder(false,
                                whiteSpacePositions[i] - i, options.CharForQuestionMark);
                        tmpPlaceHolderValIndex++;
                    }
                    // Placeholders after the last mark shift left by the total number of marks
                    // removed.
                    for (; placeHolderValIndex < placeHolderVal.Length; placeHolderValIndex++)
                    {
                        tmpPlaceHolderVal[tmpPlaceHolderValIndex++] =
                            FormattedInfo.ShiftPosition(placeHolderVal[placeHolderValIndex], -whiteSpaceCount);
                    }
                    pos = formattedNumber.Length - prevEnd;
                    Array.Copy(formattedNumber, prevEnd, tmpFormattedNumber, offset, pos);
                    placeHolderVal = tmpPlaceHolderVal;
                }
                else
                {
                    placeHolderVal = new int[whiteSpaceCount];
                    prevEnd = 0;
                    offset = 0;
                    int pos;
                    for (int i = 0; i < whiteSpaceCount; i++)
                    {
                        pos = whiteSpacePositions[i] - prevEnd;
                        Array.Copy(formattedNumber, prevEnd, tmpFormattedNumber, offset, pos);
                        offset += pos;
                        prevEnd += pos + 1;
                        placeHolderVal[i] =
                            FormattedInfo.BuildPlaceHolder(false,
                            whiteSpacePositions[i] - i, options.CharForQuestionMark);
                    }
                    pos = formattedNumber.Length - prevEnd;
                    Array.Copy(formattedNumber, prevEnd, tmpFormattedNumber, offset, pos);
                }
                formattedNumber = tmpFormattedNumber;

            }

            // placeHolderVal is still null when there were neither text placeholders nor marks.
            return FormattedInfo.CreateInstance(npt, m_Params.FormattedColorOption, formattedNumber, placeHolderVal);
        }

        /// <summary>
        /// Must run after the pattern is parsed: it always creates the inner formatter for
        /// progPattern, and only when there is literal text does it take over the builder's arrays.
        /// </summary>
        protected void FinishBuilder(CombinedPartBuilder builder, string progPattern)
        {
            m_AppendContent = builder.AppendContent;
            m_Formatter = new SimpleNumberFormatter(m_Params, progPattern);
            if (m_AppendContent == null)
            {
                return;
            }
            m_AppendPos = builder.AppendPos;
            m_AppendSize = builder.AppendSize;
            m_AppendSizeTotal = builder.AppendSizeTotal;
            m_AppendReversed = builder.AppendReversed;
            m_PlaceHolderVal = builder.PlaceHolders;
            m_PlaceHolderIndex = builder.PlaceHolderIndices;
            m_OptionalHolderPos = builder.OptionalHolderPos;
            
            // Turns absolute positions into gaps, walking so each neighbour is read before it
            // changes: right-to-left parts subtract the next entry, so {5,2} becomes {3,2};
            // left-to-right parts subtract the previous one, so {2,5} becomes {2,3}.
            for (int i = 0; i < m_AppendPos.Length; i++)
            {
                int[] appendPos = m_AppendPos[i];
                if (appendPos == null)
                {
                    continue;
                }
                if (m_AppendReversed[i])
                {
                    for (int j = 1; j < appendPos.Length; j++)
                    {
                        appendPos[j - 1] -= appendPos[j];
                    }
                }
                else
                {
                    for (int j = appendPos.Length - 1; j > 0; j--)
                    {
                        appendPos[j] -= appendPos[j - 1];
                    }
                }
            }
            if (m_OptionalHolderPos == null)
            {
                return;
            }

            // The sign of each stored position tells a '?' holder from a '0' holder, as
            // FormatNumberStr reads them.
            m_OptionalSpaceCount = 0;
            m_OptionalZeroCount = 0;
            for (int i = 0; i < m_OptionalHolderPos.Length; i++)
            {
                if (m_OptionalHolderPos[i] == null)
                {
                    continue;
                }
                foreach (int pos in m_OptionalHolderPos[i])
                {
                    if (pos < 0)
                    {
                        m_OptionalSpaceCount++;
                    }
                    else
                    {
                        m_OptionalZeroCount++;
                    }
                }
            }
        }

        /// <summary>
        /// Handles the field at cs[start], first flushing pending literal text since toAppendPos
        /// into ContentBuffer. A negative result r encodes the next literal start as -r-1: -start-2
        /// stands for start+1, so a field at 4 returns -6.
        /// </summary>
        protected int ProcessPatternField(char[] cs, int start, int end, int toAppendPos, CombinedPartBuilder builder)
        {
            switch (cs[start])
            {
                // '0' and '?' become '#' in the reduced pattern and are also recorded as optional
                // holders, which FormatNumberStr pads back when the part is shorter; the
                // AddOptionalHolder flag tells the two apart.
                case '0':
                    if (toAppendPos < start)
                    {
                        builder.ContentBuffer.Append(cs, toAppendPos, start - toAppendPos);
                    }
                    builder.AddOptionalHolder(true);
                    builder.FinishOneAppendContent();
                    builder.PatternBuffer.Append('#');
                    return -start - 2;
                case '#':
                    if (toAppendPos < start)
                    {
                        builder.ContentBuffer.Append(cs, toAppendPos, start - toAppendPos);
                    }
                    builder.FinishOneAppendContent();
                    builder.PatternBuffer.Append('#');
                    return -start - 2;
                case ',':
                    // Once a decimal point is seen, a comma is not consumed: the result is
                    // non-negative and neither buffer changes.
                    if (m_PatternInfo.DecimalPos > -1)
                    {
                        return start + 1;
                    }
                    if (toAppendPos < start)
                    {
                        builder.ContentBuffer.Append(cs, toAppendPos, start - toAppendPos);
                    }
                    builder.PatternBuffer.Append(',');
                    return -start - 2;
                case '.':
                    if (toAppendPos < start)
                    {
                        builder.ContentBuffer.Append(cs, toAppendPos, start - toAppendPos);
                    }
                    // Only the first '.' splits the pattern: it closes the integer part and
                    // records DecimalPos at the reduced pattern's current length. Any later '.'
                    // becomes the locale decimal separator as literal text.
                    if (m_PatternInfo.DecimalPos < 0)
                    {
                        builder.FinishOneAppendPart(true, builder.PatternBuffer.Length);
                        m_PatternInfo.DecimalPos = builder.PatternBuffer.Length;
                        builder.PatternBuffer.Append('.');
                    }
                    else
                    {
                        builder.ContentBuffer.Append(m_DecimalChar);
                    }
                    return -start - 2;
                case '?':
                    if (toAppendPos < start)
                    {
                        builder.ContentBuffer.Append(cs, toAppendPos, start - toAppendPos);
                    }
                    builder.AddOptionalHolder(false);
                    builder.FinishOneAppendContent();
                    builder.PatternBuffer.Append('#');
                    return -start - 2;
                case '[':
                    if (toAppendPos < start)
                    {
                        builder.ContentBuffer.Append(cs, toAppendPos, start - toAppendPos);
                    }

                    // Whatever InitFromSquareBracket returns is encoded with the same -x-1 scheme.
                    return -m_Params.InitFromSquareBracket(cs, start, end, builder.ContentBuffer, false) - 1;
            }
            // Any other character is handed to KeepPatternField together with the pending literal
            // range.
            return KeepPatternField(cs, start, end, toAppendPos, builder.ContentBuffer);
        }

        /// <summary>
        /// Caches the locale separators used by ProcessPatternField and FormatNumberStr.
        /// </summary>
        protected void InitLocaleVars(FormatRelInfo relInfo)
        {
            m_DecimalChar = relInfo.LocaleNumberFormatConstants.NumberDecimalSeparator;
            m_GroupChar = relInfo.LocaleNumberFormatConstants.NumberGroupSeparator;
        }

        /// <summary>
        /// Refreshes the locale characters, the inner formatter and every text item. It returns
        /// false at the first item that refuses, leaving the later items unrefreshed.
        /// </summary>
        public override bool OnFormatRelInfoChanged(FormatRelInfo relInfo)
        {
            InitLocaleVars(relInfo);
            m_Formatter.OnFormatRelInfoChanged(relInfo);
            if (m_AppendContent != null)
            {
                for (int i = 0; i < m_AppendContent.Length; i++)
                {
                    if (m_AppendContent[i] != null)
                    {
                        foreach (CellsTextFormatter tf in m_AppendContent[i])
                        {
                            if (!tf.OnFormatRelInfoChanged(relInfo))
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }
    }
}
