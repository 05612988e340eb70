/*
 * Formats values with a text pattern built around '@'. The constructor splits the pattern at each
 * '@' into literal parts, removing quotes and escapes and passing bracket sections to m_Params.
 * Each '*' or '_' is stored as a placeholder together with the index of the part it sits in.
 * FormatString puts the value's text in place of each '@' and turns the placeholder offsets into
 * absolute positions. Numbers produce the pattern's literal text when it has no '@', and otherwise
 * go to the General formatter of FormatRelInfo.
 */
using System;
using System.Collections;
using System.Text;
using Aspose.Cells.Collections;

namespace Aspose.Cells.Format
{
    internal class CellsTextFormatter : AbstractCellsFormatter
    {
        /// <summary>
        /// Literal text around each '@': one entry more than there are '@' characters, with null
        /// standing for an empty part.
        /// </summary>
        private readonly char[][] m_AppendParts;

        /// <summary>
        /// Total count of literal characters in all parts; FormatString uses it to size its output.
        /// </summary>
        private readonly int m_AppendSize;

        // m_PlaceHolderVal, m_PlaceHolderPartIndex 这两个数组表示 place holder 可以填的字符数,
        // 及 place holder 是在哪个 m_AppendParts 后面的.
        private readonly int[] m_PlaceHolderPartIndex;

        /// <summary>
        /// Encoded placeholders from FormattedInfo.BuildPlaceHolder. Each holds the fill flag ('*'
        /// as opposed to '_'), the offset within its own part and the character that follows.
        /// </summary>
        private readonly int[] m_PlaceHolderVal;

        internal CellsTextFormatter(CellsFormatterParams formatterParams, string filteredPattern) : base(formatterParams)
        {
            // A null filtered pattern falls back to the raw pattern from the params.
            if (filteredPattern == null)
            {
                filteredPattern = formatterParams.Pattern;
            }
            char[] chars = filteredPattern.ToCharArray();

            var parts = new ArrayList(3);

            IntArrayList ial = null;
            IntArrayList ialPFV = null;

            var sb = new StringBuilder(chars.Length);

            for (int i = 0; i < chars.Length;)
            {
                switch (chars[i])
                {
                    // Text between quotes is copied as is. The closing quote is skipped by the i++
                    // at the end of the loop; an unclosed quote takes the rest of the pattern.
                    case '"':
                        {
                            i++;
                            while (i < chars.Length && chars[i] != '"')
                            {
                                sb.Append(chars[i]);
                                i++;
                            }
                        }
                        break;
                    // Each '@' closes the current literal part; if nothing was collected, null is
                    // stored so the part indexes still match the '@' positions.
                    case '@':
                        {
                            if (sb.Length > 0)
                            {
                                parts.Add(sb.ToString());
                                sb.Length = 0;
                            }
                            else
                            {
                                parts.Add(null);
                            }
                        }
                        break;
                    case '\\':
                        {
                            i++;
                            if (i < chars.Length)
                            {
                                sb.Append(chars[i]);
                            }
                        }
                        break;
                    case '*':
                    case '_':
                        {
                            // The character after '*' or '_' goes only into the placeholder, not
                            // into the text. A '*' or '_' at the very end of the pattern is
                            // dropped.
                            if ((i + 1) < chars.Length)
                            {
                                if (ial == null)
                                {
                                    ial = new IntArrayList(3);
                                    ialPFV = new IntArrayList(3);
                                }
                                // parts.Count is the index of the part still being built, so the
                                // placeholder belongs to that part. The stored indexes never go
                                // down, which FormatString relies on.
                                ial.Add(parts.Count);
                                ialPFV.Add(FormattedInfo.BuildPlaceHolder(chars[i] == '*', sb.Length, chars[i + 1]));
                                i++;
                            }
                        }
                        break;
                    case '[':
                        // InitFromSquareBracket returns the index from which parsing goes on, so
                        // continue skips the usual i++.
                        i = m_Params.InitFromSquareBracket(chars, i, chars.Length, null, true);
                        continue;
                    default:
                        sb.Append(chars[i]);
                        break;
                }
                i++;
            }

            // The text after the last '@', or the whole pattern when there is none, becomes the
            // final part.
            if (sb.Length > 0)
            {
                parts.Add(sb.ToString());
            }
            else
            {
                parts.Add(null);
            }

            m_AppendParts = new char[parts.Count][];
            int totalSize = 0;
            for (int i = m_AppendParts.Length - 1; i >= 0; i--)
            {
                object temp = parts[i];
                if (temp != null)
                {
                    string tempString = (string)temp;
                    chars = tempString.ToCharArray();
                    m_AppendParts[i] = chars;
                    totalSize += chars.Length;
                }
            }
            m_AppendSize = totalSize;

            if (ialPFV != null)
            {
                m_PlaceHolderVal = ialPFV.ToArray(false);
                m_PlaceHolderPartIndex = ial.ToArray(false);
            }
            else
            {
                m_PlaceHolderVal = null;
                m_PlaceHolderPartIndex = null;
            }
        }

        internal int[] PlaceHolders
        {
            get { return m_PlaceHolderVal; }
        }

        internal int StaticContentSize
        {
            get { return m_AppendSize; }
        }

        internal bool StaticContentOnly
        {
            // With fewer than two parts the pattern has no '@', so the value itself never appears
            // in the output.
            get { return m_AppendParts.Length < 2; }
        }

        public override FormattedInfo Format(FormatOptions options, TypeCode vt, object value,
                                             NumberPatternType npt)
        {
            return Format(options, vt, value, npt, false);
        }

        internal FormattedInfo Format(FormatOptions options, TypeCode type, object value, NumberPatternType npt,
                                      bool ofCondition)
        {
            switch (type)
            {
                case TypeCode.DateTime:
                    return FormatNumber(options, ToDouble((DateTime)value), ofCondition, npt);
                case TypeCode.Int32:
                    return FormatNumber(options, (int)value, ofCondition, npt);
                case TypeCode.Double:
                    return FormatNumber(options, (double)value, ofCondition, npt);

                case TypeCode.Boolean:
                    // Booleans become text, "TRUE" or "FALSE" unless options supply a
                    // Globalization, and are then formatted like any string.
                    return FormatString(options,
                                        options.Globalization == null
                                            ? ((bool)value ? "TRUE" : "FALSE") :
                                              options.Globalization.GetBooleanValueString((bool)value), ofCondition, npt);

                default:
                    return FormatString(options, value.ToString(), ofCondition, npt);
            }
        }

        private FormattedInfo FormatNumber(FormatOptions options, double dv, bool ofCondition, NumberPatternType npt)
        {
            // A pattern without '@' shows only its literal text, with a leading '-' for negatives.
            if (StaticContentOnly)
            {
                return(FillPatternText(npt, dv < 0));
            }
            // Inside a condition a number with an '@' pattern produces empty output instead of
            // General formatting.
            if (ofCondition)
            {
                return FormattedInfo.CreateEmptyInstance(npt, 0);
            }
            return m_Params.FormatRelInfo.GeneralFormatter.Format(options, TypeCode.Double, dv, npt);
        }

        private FormattedInfo FormatString(FormatOptions options, string s, bool ofCondition, NumberPatternType npt)
        {
            if (StaticContentOnly)
            {
                // Without '@' a plain string appears unchanged unless it is formatted under a
                // condition, which shows the pattern text instead.
                return ofCondition ? FillPatternText(npt, false) : FormattedInfo.CreateInstance(npt, 0, s);
            }

            //填充...
            char[] data = s.ToCharArray();
            // Each '@' takes a full copy of the value. E.g. pattern "a@b@" gives parts "a", "b"
            // and null; with value "xy" the output has 2+2*2=6 characters, "axybxy".
            var result = new char[m_AppendSize + data.Length * (m_AppendParts.Length - 1)];

            // Fill in the pattern string
            int pos = 0;
            char[] part = m_AppendParts[0];
            if (m_PlaceHolderVal == null)
            {
                if (part != null)
                {
                    Array.Copy(part, 0, result, pos, part.Length);
                    pos += part.Length;
                }
                for (int i = 1; i < m_AppendParts.Length; i++)
                {
                    Array.Copy(data, 0, result, pos, data.Length);
                    pos += data.Length;
                    part = m_AppendParts[i];
                    if (part != null)
                    {
                        Array.Copy(part, 0, result, pos, part.Length);
                        pos += part.Length;
                    }
                }
                return FormattedInfo.CreateInstance(npt, m_Params.FormattedColorOption, result);
            }
            // 比较变态的部分,有place holder时的填充过程...
            int holdIndex = 0;
            var placeHolders = new int[m_PlaceHolderVal.Length];
            // Placeholders in part 0 already have absolute positions, because that part starts at
            // index 0.
            while (holdIndex < placeHolders.Length && m_PlaceHolderPartIndex[holdIndex] == 0)
            {
                placeHolders[holdIndex] = m_PlaceHolderVal[holdIndex];
                holdIndex++;
            }
            if (part != null)
            {
                Array.Copy(part, 0, result, pos, part.Length);
                pos += part.Length;
            }
            for (int i = 1; i < m_AppendParts.Length; i++)
            {
                Array.Copy(data, 0, result, pos, data.Length);
                pos += data.Length;
                while (holdIndex < placeHolders.Length && m_PlaceHolderPartIndex[holdIndex] == i)
                {
                    // Part i starts at pos, right after the i-th copy of the value, so its
                    // placeholders are shifted by pos. E.g. "@_)" with "abc" puts the placeholder
                    // at position 3.
                    placeHolders[holdIndex] = FormattedInfo.ShiftPosition(m_PlaceHolderVal[holdIndex], pos);
                    holdIndex++;
                }
                part = m_AppendParts[i];
                if (part != null)
                {
                    Array.Copy(part, 0, result, pos, part.Length);
                    pos += part.Length;
                }
            }
            return FormattedInfo.CreateInstance(npt, m_Params.FormattedColorOption, result, placeHolders);
        }

        private FormattedInfo FillPatternText(NumberPatternType npt, bool negative)
        {
            // Used only when the pattern has no '@', so part 0 is the whole literal text and may
            // be null.
            char[] temp = m_AppendParts[0];
            if (negative)
            {
                char[] result;
                if (temp == null)
                {
                    result = new char[]
                                 {
                                     '-'
                                 };
                }
                else
                {
                    result = new char[temp.Length + 1];
                    Array.Copy(temp, 0, result, 1, m_AppendParts[0].Length);
                    result[0] = '-';
                }
                // 比较变态的部分,有place holder时的填充过程...
                if (m_PlaceHolderVal == null)
                {
                    return FormattedInfo.CreateInstance(npt, m_Params.FormattedColorOption, result);
                }
                var placeHolders = new int[m_PlaceHolderVal.Length];
                for (int i = 0; i < placeHolders.Length; i++)
                {
                    // The leading '-' moves every placeholder one character to the right.
                    placeHolders[i] = FormattedInfo.ShiftPosition(m_PlaceHolderVal[i], 1);
                }
                return FormattedInfo.CreateInstance(npt, m_Params.FormattedColorOption, result, placeHolders);
            }

            if (m_PlaceHolderVal == null)
            {
                return FormattedInfo.CreateInstance(npt, m_Params.FormattedColorOption, temp);
            }
            var copyPH = new int[m_PlaceHolderVal.Length];
            // The returned instance gets its own copy of the placeholder array, not the
            // formatter's field.
            Array.Copy(m_PlaceHolderVal, copyPH, copyPH.Length);
            return FormattedInfo.CreateInstance(npt, m_Params.FormattedColorOption, temp, copyPH);
        }

        public override NumberPatternType NumberPatternType
        {
            get { return NumberPatternType.Text; }
        }

        public override NumberCategoryType NumberCategoryType
        {
            get { return NumberCategoryType.Text; }
        }

        // implement the abstract method OnFormatRelInfoChanged,
        // this method will be called by the outer when
        // the FormatRelInfo is changed.
        public override bool OnFormatRelInfoChanged(FormatRelInfo relInfo)
        {
            // Nothing locale-dependent is stored here, so there is nothing to refresh.
            return true;
        }
    }
}
