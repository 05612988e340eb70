/*
 * Formats cell values against number-format pattern text and provides helpers that walk such a
 * pattern one field at a time. Subclasses supply the pattern type, category and the four-argument
 * Format that the shorter overloads funnel into. All of them share one CellsFormatterParams
 * holding the 1904 flag, color bits and LID found in the pattern. The field helpers work on a char
 * array and a [start, end) range: ProcessPatternField renders a field as quoted output,
 * KeepCommonPatternField leaves it in place, ToNextPatternField only skips it, and
 * ReplacePatternField swaps one character outside quoted text.
 */
using Aspose.Cells.Format;
using System;
using System.Text;
using Aspose.Cells.Rendering;

namespace Aspose.Cells.Format
{
    internal abstract class AbstractCellsFormatter : ICellsFormatter
    {
        /// <summary>
        /// Assigned once; bracket tags met while rendering write their color, DBNum and LID into
        /// it.
        /// </summary>
        protected readonly CellsFormatterParams m_Params;
        
        #region ICellsFormatter Members

       
        public abstract NumberPatternType NumberPatternType { get; }

        public abstract NumberCategoryType NumberCategoryType{get;}
        
        public abstract bool OnFormatRelInfoChanged(FormatRelInfo relInfo);
         
        public abstract FormattedInfo Format(FormatOptions options, System.TypeCode vt, object value, NumberPatternType npt);
        
  #endregion

        internal AbstractCellsFormatter(CellsFormatterParams formatterParams) 
        {
            m_Params = formatterParams;
        }
        
        
        /// <summary>
        /// The type code comes from value.GetType(), so a null value throws before the abstract
        /// overload runs.
        /// </summary>
        public virtual FormattedInfo Format(FormatOptions options, object value)
        {
            return this.Format(options, System.Type.GetTypeCode(value.GetType()), value, this.NumberPatternType);
        }
        
        public virtual FormattedInfo Format(FormatOptions options, System.TypeCode vt, object value)
        {
            return this.Format(options, vt, value, this.NumberPatternType);
        }
        
        /// <summary>
        /// Returns dv unchanged unless a subclass overrides it.
        /// </summary>
        internal virtual double PrecisionAsDisplayed(double dv)
        {
            return dv;
        }
        
        public CellsFormatterParams FormatterParams 
        {
            get{return m_Params;}
        }

        /// <summary>
        /// Without Globalization the text is the fixed TRUE or FALSE; the pattern's color bits
        /// still apply.
        /// </summary>
        protected FormattedInfo FormatBoolean(FormatOptions options, bool value, NumberPatternType npt)
        {
            string text = options.Globalization == null? 
                (value?"TRUE":"FALSE"): options.Globalization.GetBooleanValueString(value);
           
            return FormattedInfo.CreateInstance(npt, m_Params.FormattedColorOption, text);
        }
        
        protected FormattedInfo FormatUnknowValue(object value, System.TypeCode type, NumberPatternType npt)
        {
            return FormattedInfo.CreateInstance(npt, m_Params.FormattedColorOption, value.ToString());
        }

        protected DateTime ToDateTime(double dv)
        {

            return TransformHelper.GetDateTimeFromDouble(dv, m_Params.FormatRelInfo.Date1904);
        }
        
        protected double ToDouble(System.DateTime dt)
        {
            return TransformHelper.GetDoubleFromDateTime(dt, m_Params.FormatRelInfo.Date1904);
        }

        /// <summary>
        /// Writes the field at start as quoted output after flushing any literal run from
        /// toAppendPos. Every branch returns the resume index p encoded as -p - 1, so a negative
        /// result always means the field was consumed.
        /// </summary>
        protected virtual int ProcessPatternField(char[] cs, int start, int end, int toAppendPos, StringBuilder sb)
        {
            switch(cs[start])
            {
            case '\"':
                {
                    if(toAppendPos < start)
                    {
                        sb.Append(cs, toAppendPos, start - toAppendPos);
                    }
                    for(int i = start + 1; i < end; i++)
                    {
                        if(cs[i] == '\"')
                        {
                            Internal.Porting.PalDateTimeUtil.AppendQuotedChars(sb, cs, start + 1, i);
                            // Closing quote at i, so scanning resumes at i + 1: for "ab" at index
                            // 0 the quote closes at 3, and -5 decodes to 4.
                            return -i - 2;
                        }
                    }
                    Internal.Porting.PalDateTimeUtil.AppendQuotedChars(sb, cs, start + 1, end);
                    return -end - 1;
                }
            case '\\':
                {
                    if(toAppendPos < start)
                    {
                        sb.Append(cs, toAppendPos, start - toAppendPos);
                    }
                    // A trailing backslash has no character to escape, so it is dropped.
                    if(start + 1 == end)
                    {
                        // 这种情况下必须保持
                        return -end - 1;
                    }

                    Internal.Porting.PalDateTimeUtil.AppendQuotedChar(sb, cs[start + 1]);
                    // -start - 3 decodes to start + 2, past the backslash and its character.
                    return -start - 3;
                }
            case '[':
                {
                    if(toAppendPos < start)
                    {
                        sb.Append(cs, toAppendPos, start - toAppendPos);
                    }
                    // InitFromSquareBracket returns the index past ']', which is then encoded like
                    // the other branches.
                    start = this.m_Params.InitFromSquareBracket(cs, start, end, sb, true);
                    return -start - 1;
                }
            default:
                {
                    if(toAppendPos < start)
                    {
                        sb.Append(cs, toAppendPos, start - toAppendPos);
                    }
					Internal.Porting.PalDateTimeUtil.AppendQuotedChar(sb, cs[start]);
                    return -start - 2;
                }

            }
        }

        protected virtual int KeepPatternField(char[] cs, int start, int end, int toAppendPos, StringBuilder sb)
        {
            return KeepCommonPatternField(cs, start, end, toAppendPos, sb);
        }

        /// <summary>
        /// A positive result is the index past a field left in the pattern. A negative one, -p - 1,
        /// means text before start was flushed into sb and the field was dropped. Only a lone
        /// trailing quote and an empty pair take the negative path.
        /// </summary>
        internal static int KeepCommonPatternField(char[] cs, int start, int end, int toAppendPos, StringBuilder sb)
        {
            switch(cs[start])
            {
            case '\"':
                {
                    int i = start + 1;
                    if(i == end)
                    {
                        if(toAppendPos < start)
                        {
                            sb.Append(cs, toAppendPos, start - toAppendPos);
                        }
                        // 这样的情况下应该保留原来的格式最好
                        return -i - 1;
                    }
                    // An empty pair adds no text, so it is dropped and scanning resumes after both
                    // quotes.
                    if(cs[i] == '\"')
                    {
                        // 这样的情况下应该保留原来的格式最好
                        if(toAppendPos < start)
                        {
                            sb.Append(cs, toAppendPos, start - toAppendPos);
                        }
                        return -i - 2;
                    }
                    // 必须保留原始内容于Format时判断，因为字符串长度可能会导致自动填充
                    // 这里是需要保留原始内容的字符串
                    for(i = i + 1; i < end; i++)
                    {
                        if(cs[i] == '\"')
                        {
                            // Non-empty quoted text stays whole up to its closing quote, or up to
                            // end when unclosed.
                            return i + 1;
                        }
                    }
                    return i;
                }
            case '[':
                {
                    // Bracket tags are kept through ']', or up to end when unclosed.
                    for(int i = start; i < end; i++)
                    {
                        if(cs[i] == ']')
                        {
                            return i + 1;
                        }
                    }
                    return end;
                }
            case '*':
            case '\\':
            case '_':
                {
                    // 这些都是两字符式样,后面的特殊用处在于对齐或重复填充
                    return start + 2;
                }
            default:
                {
                    return start + 1;
                }
            }
        }
        
        /// <summary>
        /// Returns the index past the field at start without writing anything. An unterminated
        /// quote or bracket yields end + 1, because the final increment runs even when the scan
        /// reaches end. A two-character marker with nothing after it stops at end.
        /// </summary>
        internal static int ToNextPatternField(char[] cs, int start, int end)
        {
            switch(cs[start])
            {
            case '\"':
                {
                    while(true)
                    {
                        if(++start >= end || cs[start] == '\"')
                        {
                            ++start;
                            break;
                        }
                    }
                    break;
                }
            case '[':
                {
                    while(true)
                    {
                        if(++start >= end || cs[start] == ']')
                        {
                            ++start;
                            break;
                        }
                    }
                    break;
                }
            case '*':
            case '\\':
            case '_':
                {
                    // 这些都是两字符式样,后面的特殊用处在于对齐或重复填充
                    if(++start < end)
                    {
                        ++start;
                    }
                    break;
                }
            default:
                {
                    ++start;
                    break;
                }
            }
            return start;
        }
        
        /// <summary>
        /// Replaces cToReplace with cNew in place, except inside quoted text and in the argument of
        /// *, \ and _, and returns whether anything changed. Bracket contents get no special case.
        /// Example: 0.00"." with '.' to ',' becomes 0,00"." and returns true.
        /// </summary>
        internal static bool ReplacePatternField(char[] cs, int start, int end, char cToReplace, char cNew)
        {
            bool ret = false;
            while(start < end)
            {
                switch(cs[start])
                {
                    case '\"':
                        {
                            while(true)
                            {
                                if(++start >= end || cs[start] == '\"')
                                {
                                    ++start;
                                    break;
                                }
                            }
                            break;
                        }
                    case '*':
                    case '\\':
                    case '_':
                        {
                            // 这些都是两字符式样,后面的特殊用处在于对齐或重复填充
                            if(++start < end)
                            {
                                ++start;
                            }
                            break;
                        }
                    default:
                        {
                            if(cs[start] == cToReplace)
                            {
                                ret = true;
                                cs[start] = cNew;
                            }
                            ++start;
                            break;
                        }
                }
            }
            
            return ret;
        }
    }
}
