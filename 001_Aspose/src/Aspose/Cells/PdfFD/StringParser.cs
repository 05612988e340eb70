/*
 * Plain-text state: copies characters into strOutput until a line break or '&'. Either of those
 * flushes the text and hands back to startParser with that character still in strText. Without
 * Arabic in the input, each space, hyphen or CJK character becomes its own section after what came
 * before is flushed, giving wrap points; "ab cd" emits "ab" and " " and leaves "cd". With Arabic,
 * a space or hyphen triggers a width check against paraWidth, and once over, the text is flushed
 * and a newline is put before the rest. Reaching the end flushes the text and empties strText.
 */
namespace Aspose.Cells.PdfFD
{
    internal class StringParser : HFState
    {
        public StringParser(HFExpressionParser hfStringParser)
        {
            parser = hfStringParser;
        }

        public override HFResult ParseString(ref string strText)
        {
            int i = 0;

            while (i < strText.Length)
            {
                switch (strText[i])
                {
                    case '\n':
                    case '\r':
                        parser.AddStringSection();
                        parser.currentParser = parser.startParser;
                        strText = strText.Substring(i);
                        return HFResult.OK;
                    case '&':
                        parser.AddStringSection();
                        parser.currentParser = parser.startParser;
                        strText = strText.Substring(i);
                        return HFResult.OK;
                    default:
                        if (parser.IsContainArabicChar)
                        {
                            parser.strOutput += strText[i].ToString();

                            if (strText[i] == '-' || strText[i] == ' ')
                            {
                                if (PdfHelper.GetTextSize(parser.strOutput, parser.currentFont, parser.fontScale).Width > parser.paraWidth)
                                {
                                    //cut it and show 
                                    parser.AddStringSection();
                                    parser.currentParser = parser.startParser;
                                    // The break character is already in strOutput, so only what
                                    // follows it is kept, behind the inserted "\n".
                                    strText = "\n" + strText.Substring(i + 1);
                                    return HFResult.OK;
                                }
                            }
                        }
                        else
                        {
                            if (strText[i] == '-' || strText[i] == ' ' || IsCJK(strText[i]))
                            {
                                parser.AddStringSection();
                                parser.strOutput = strText[i].ToString();
                                parser.AddStringSection();
                                strText = strText.Substring(i + 1);
                                return HFResult.OK;
                            }
                            else
                            {
                                parser.strOutput += strText[i].ToString();
                            }
                        }
                        i++;
                        break;
                }
            }

            parser.AddStringSection();
            strText = "";

            return HFResult.OK;
        }

        /// <summary>
        /// Each matching character becomes its own section, so CJK text can wrap between any two
        /// characters.
        /// </summary>
        private static bool IsCJK(char c)
        {
            return (c >= 0x2E80 && c <= 0x9FFF)	// Includes CJK Radicals Supplement (U+2E80 - U+2EFF), KangXi Radicals (U+2F00 - U+2FDF), Ideographic Description Characters (U+2FF0 - U+2FFF), Punctuation (U+31C0 - U+31EF), CJK Unified Ideographs Extension A (U+3400–U+4DBF) and CJK Unified Ideographs (U+4E00–U+9FFF)
                || (c >= 0xF900 && c <= 0xFAFF)	// Includes CJK Compatibility Ideographs
                || (c >= 0xFF00 && c <= 0xFFEF);// Fullwidth ASCII variants
        }
    }
}
