using System.Runtime;

namespace DraneZo
{
    internal class EncodingBase : IStringSplitter
    {
        public static string NotDefinedName = global::DraneZo.StringDecoder2.GetString(1580668227);
        private char[] lowCharToCode;
        private char[] highChars;
        private char[] highCharCodes;
        private char[] codeToChar;
        private char missingCode;
        private string name;
        private string[] glyphNames;
        /// <summary>
        /// Build runs first, so the code maps exist even when names is null. A non-null names array
        /// must hold at least 256 entries, and its null entries become NotDefinedName, so later
        /// name lookups never meet null.
        /// </summary>
        public EncodingBase(string name, int[] table, string[] names)
        {
            this.name = name;
            Build(table);
            if (names != null)
            {
                this.glyphNames = new string[256];
                for (int code = 0; code < 256; code++)
                {
                    string glyphName = names[code];
                    if (glyphName == null)
                        this.glyphNames[code] = NotDefinedName;
                    else
                        this.glyphNames[code] = glyphName;
                }
            }
        }

        /// <summary>
        /// table is read as pairs, with the code at the even index and the character after it. Its
        /// length must be even and every code must lie in 0 to 255, or the array accesses throw.
        /// For a repeated code or a repeated low character the first pair wins, because each slot
        /// is written only while it still holds its initial value.
        /// </summary>
        protected void Build(int[] table)
        {
            int slot, index, position;
            int highCount = 0;
            this.lowCharToCode = new char[256];
            char[] codes = new char[256];
            this.codeToChar = codes;
            for (int code = 0; code < codeToChar.Length; code++)
            {
                codeToChar[code] = '\uFFFF';
            }

            char unicode;
            for (index = 0; index < table.Length; index += 2)
            {
                unicode = (char)table[index + 1];
                if (unicode < '\u0100')
                {
                    // Because '\0' means unset here, a pair mapping a low character to code 0
                    // leaves the slot looking empty, and a later pair for the same character can
                    // still claim it.
                    if (this.lowCharToCode[unicode] == '\0')
                        this.lowCharToCode[unicode] = (char)table[index];
                }
                else
                {
                    highCount++;
                }

                if (codeToChar[table[index]] == 65535)
                    codeToChar[table[index]] = unicode;
            }

            this.highChars = new char[highCount];
            this.highCharCodes = new char[highCount];
            int filled = 0;
            // Insertion sort: each high character is placed by shifting larger-or-equal entries
            // one slot right, keeping highCharCodes aligned. Example: pairs (0x80, 0x20AC) then
            // (0x99, 0x2122) give highChars [0x20AC, 0x2122] and highCharCodes [0x80, 0x99].
            for (position = 0; position < table.Length; position += 2)
            {
                char highChar = (char)table[position + 1];
                if (highChar >= 256)
                {
                    filled++;
                    for (slot = filled - 1; slot >= 0; slot--)
                    {
                        if (slot > 0 && highChars[slot - 1] >= highChar)
                        {
                            highChars[slot] = highChars[slot - 1];
                            highCharCodes[slot] = highCharCodes[slot - 1];
                        }
                        else
                        {
                            highChars[slot] = highChar;
                            highCharCodes[slot] = (char)table[position];
                            break;
                        }
                    }
                }
            }
        }

        public string GetText()
        {
            return name;
        }

        /// <summary>
        /// A low character with a nonzero direct entry returns at once. Anything else, including a
        /// low character with no entry, goes to the bisection over highChars, and a character found
        /// nowhere yields missingCode.
        /// </summary>
        public char GetChar(char unicode)
        {
            char code;
            if (unicode < '\u0100')
            {
                code = lowCharToCode[unicode];
                if (code > 0)
                {
                    return code;
                }
            }

            int low = 0;
            int high = highChars.Length - 1;
            while (high >= low)
            {
                int middle = (low + high) / 2;
                char candidate = highChars[middle];
                if (unicode == candidate)
                {
                    return highCharCodes[middle];
                }

                if (unicode < candidate)
                {
                    high = middle - 1;
                }
                else
                {
                    low = middle + 1;
                }
            }

            return missingCode;
        }

        public char CharForCode(int code)
        {
            return codeToChar[code];
        }

        /// <summary>
        /// Returns a copy, so callers cannot alter the encoding's reverse map.
        /// </summary>
        public char[] GetCharTable()
        {
            char[] result = new char[codeToChar.Length];
            System.Array.Copy((System.Array)codeToChar, 0, (System.Array)result, 0, codeToChar.Length);
            return result;
        }

        /// <summary>
        /// Linear search that returns the first code whose name matches, or -1. Without stored
        /// names it rebuilds the derived list on every call.
        /// </summary>
        public short IndexOfName(string glyphName)
        {
            string[] names = this.glyphNames;
            if (names == null)
                names = Split();
            for (short index = 0, count = (short)names.Length; index < count; index++)
            {
                if (names[index].Equals(glyphName))
                    return index;
            }

            return -1;
        }

        public string[] Split()
        {
            string[] copy;
            if (glyphNames != null)
            {
                copy = new string[glyphNames.Length];
                System.Array.Copy((System.Array)glyphNames, 0, (System.Array)copy, 0, glyphNames.Length);
                return copy;
            }

            string[] names = new string[256];
            for (int index = 0; index < names.Length; index++)
            {
                names[index] = NotDefinedName;
            }

            // Only mapped codes are looked up; an empty lookup result keeps NotDefinedName for
            // that code.
            for (int code = 0; code < 256; code++)
            {
                char unicode = CharForCode(code);
                if (unicode != 65535)
                {
                    string found = global::DraneZo.StringTable4.FindValueByKey(unicode.ToString());
                    if (found.Length > 0)
                        names[code] = found;
                }
            }

            return names;
        }

        public override string ToString()
        {
            return GetText();
        }
    }
}
