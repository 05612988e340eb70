/*
 * Converts between .NET UTF-16 strings and arrays of Unicode code points, each remembering the
 * index of its first UTF-16 unit in the source. A regex finds high-low surrogate pairs and
 * combines each into one code point; every other unit, an unpaired surrogate included, becomes its
 * own entry. The reverse methods split code points from 0x10000 up back into two units.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Aspose.Cells.Internal.Rendering.TrueType
{
    internal class Int32CharUtil
    {
        #region Singleton
        private static readonly Int32CharUtil gInstance = new Int32CharUtil();

        private Int32CharUtil()
        {
            // If building the regex throws, isNormal stays false and every UTF-16 unit, surrogates
            // included, is returned as a separate entry.
            try
            {
                this.fourBytesCharRegex = new System.Text.RegularExpressions.Regex(@"[\uD800-\uDBFF][\uDC00-\uDFFF]");
                this.isNormal = true;
            }
            catch
            {
                isNormal = false;
            }
        }
        #endregion

        #region Other
        internal Int32Char[] StringToInt32CharArray(string text)
        {
            if (text == null || text.Length == 0)
            {
                return new Int32Char[] { };
            }
            System.Collections.ArrayList list = new System.Collections.ArrayList();
            int i = 0;
            if (isNormal)
            {
                MatchCollection matches = this.fourBytesCharRegex.Matches(text);
                foreach (Match m in matches)
                {
                    // Units between the previous pair and this match are added one by one with
                    // their own indexes.
                    for (int j = i; j < m.Index; j++)
                    {
                        list.Add(new Int32Char(text[j], j));
                    }
                    // Surrogate decoding: for D83D DE00, 0x3D * 0x400 + 0x200 + 0x10000 = 0x1F600.
                    // The entry keeps the index of the high surrogate, and scanning resumes after
                    // the pair.
                    int code = m.Value[1] - 0xDC00 + (m.Value[0] - 0xD800) * 0x400 + 0x10000;
                    list.Add(new Int32Char(code, m.Index));
                    i = m.Index + 2;
                }
            }
            for (int j = i; j < text.Length; j ++)
            {
                list.Add(new Int32Char(text[j], j));
            }

            Int32Char[] results = new Int32Char[list.Count];
            for (int j = 0; j < list.Count; j++){
                results[j] = ((Int32Char)list[j]);
            }
            return results;
        }

        internal char[] Int32CharToInt16CharArray(int charCode)
        {
            // Values below 0x10000 come back as one char unchanged; for 0x1F600, 0xF600 splits
            // into 0x3D + 0xD800 = 0xD83D and 0x200 + 0xDC00 = 0xDE00.
            if (charCode < 0x10000)
            {
                return new char[] { (char)charCode };
            }
            char[] results = new char[2];
            int v = charCode - 0x10000;
            int n = 0x400;
            results[0] = (char)(v / n + 0xD800);
            results[1] = (char)(v % n + 0xDC00);
            return results;
        }

        internal String Int32CharToInt16CharString(int charCode)
        {
            StringBuilder builder = new StringBuilder();
            char[] cs = this.Int32CharToInt16CharArray(charCode);
            foreach (char c in cs)
            {
                builder.Append(c);
            }
            return builder.ToString();
        }

        internal String Int32CharsToInt16CharString(Int32Char[] int32Chars)
        {
            // The capacity is the code point count; pairs make the string longer, and the builder
            // grows as needed.
            StringBuilder builder = new StringBuilder(int32Chars.Length);
            foreach (Int32Char i in int32Chars)
            {
                builder.Append(this.Int32CharToInt16CharString(i.CharCode));
            }
            return builder.ToString();
        }
        #endregion

        #region Property
        internal static Int32CharUtil Instance
        {
            get
            {
                return gInstance;
            }
        }


        //如果系统报出异常，我们仍按照老的方法继续。
        private System.Text.RegularExpressions.Regex fourBytesCharRegex;
        private bool isNormal = false;
        #endregion
    }

    internal class Int32Char
    {
        internal readonly int CharCode;
        /// <summary>
        /// Index of the code point's first UTF-16 unit in the source string.
        /// </summary>
        internal readonly int IndexInSrc;

        internal Int32Char(int charCode, int indexInSrc){
            this.CharCode = charCode;
            this.IndexInSrc = indexInSrc;
        }
    }
}
