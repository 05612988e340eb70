/*
 * Builds matchers that compare a fixed pattern with a char array starting at a given position and
 * report how many leading pattern characters match there. GetCharSequenceMatcher chooses one of
 * three comparison styles: exact char equality, ASCII case folding by setting bit 0x20 on both
 * sides, or a per-position pair of accepted upper and lower forms for patterns that hold a cased
 * character outside A–Z and a–z. Patterns of one to four characters get unrolled classes with one
 * field per character, and longer patterns use array-based classes. Every Match counts consecutive
 * matching characters from startPos, stopping at the first mismatch or at the end of the input,
 * and Size gives the pattern length, so a result equal to Size means the whole pattern was found.
 * No Match method changes any field, so one matcher can be reused for any number of positions.
 */
namespace Aspose.Cells
{
    using Aspose.Cells.Internal.Porting;

    /// <summary>
    /// Static factory whose matcher classes are all private nested types, so callers only ever hold
    /// an ICharSequenceMatcher returned by GetCharSequenceMatcher.
    /// </summary>
    internal class CharSequenceMatcherFactory
    {
        /// <summary>
        /// With only a private constructor, no instance can be created outside this class.
        /// </summary>
        private CharSequenceMatcherFactory()
        {
        }

        /// <summary>
        /// Case-sensitive requests skip straight to the length switch at the end. With ignorecase
        /// set, the pattern is scanned once: the first cased character outside A–Z/a–z returns an
        /// upper/lower pair matcher right away; otherwise any ASCII letter selects a bit-folding AZ
        /// matcher; a pattern with neither falls through to exact comparison, since case can't
        /// matter for it. v is read with ToCharArray and Length, so a null v throws.
        /// </summary>
        internal static ICharSequenceMatcher GetCharSequenceMatcher(string v, bool ignorecase)
        {
            if (ignorecase)
            {
                // ToCharArray returns a new array, so the default branch below may overwrite it
                // with upper forms and the AZCS constructor may fold it in place without touching
                // v.
                char[] cs = v.ToCharArray();
                // Set once any ASCII letter is seen; if the scan ends without returning, this flag
                // alone decides between the AZ matchers and the exact ones.
                bool isUpperOnly = false;

                // The loop only classifies characters until it returns; earlier ASCII letters and
                // caseless characters are converted later by whichever branch builds the matcher.
                for (int i = 0; i < cs.Length; i++)
                {
                    char c = cs[i];

                    // ASCII letters differ from their other case only in bit 0x20, so they need no
                    // upper/lower lookup and are left for the folding matchers.
                    if ((c >= 'a' && c <= 'z') ||
                        (c >= 'A' && c <= 'Z'))
                    {
                        isUpperOnly = true;
                        continue;
                    }

                    // Every other character is checked through its invariant upper and lower
                    // forms; digits, punctuation and other caseless characters give the same char
                    // both ways and don't affect the choice.
                    char ucc = PalCharacter.ToUpperInvariant(c);
                    char lcc = PalCharacter.ToLowerInvariant(c);

                    // The first character whose two forms differ ends the scan: the matcher built
                    // here gets an upper/lower pair for every position, with position i reusing
                    // ucc and lcc and all others converted on the spot. For a three-character
                    // pattern with such a character at index 1, positions 0 and 2 get their forms
                    // from PalCharacter and position 1 takes ucc and lcc.
                    if (ucc != lcc)
                    {
                        // Lengths one to four use the unrolled classes; the index i only decides
                        // which argument slot receives the precomputed pair.
                        switch (cs.Length)
                        {
                            case 1:
                                return new CharSequenceMatcherUCCS1(ucc, lcc);
                            case 2:
                                // A two-character pattern can only stop at index 0 or 1, so the
                                // fallback return covers i == 1.
                                if (i == 0)
                                    return new CharSequenceMatcherUCCS2(ucc, lcc, PalCharacter.ToUpperInvariant(cs[1]), PalCharacter.ToLowerInvariant(cs[1]));
                                return new CharSequenceMatcherUCCS2(PalCharacter.ToUpperInvariant(cs[0]), PalCharacter.ToLowerInvariant(cs[0]), ucc, lcc);
                            case 3:
                                // Index 2 is left to the final return, which places ucc and lcc in
                                // the third slot.
                                if (i == 0)
                                    return new CharSequenceMatcherUCCS3(ucc, lcc, PalCharacter.ToUpperInvariant(cs[1]), PalCharacter.ToLowerInvariant(cs[1]), PalCharacter.ToUpperInvariant(cs[2]), PalCharacter.ToLowerInvariant(cs[2]));
                                if (i == 1)
                                    return new CharSequenceMatcherUCCS3(PalCharacter.ToUpperInvariant(cs[0]), PalCharacter.ToLowerInvariant(cs[0]), ucc, lcc, PalCharacter.ToUpperInvariant(cs[2]), PalCharacter.ToLowerInvariant(cs[2]));
                                return new CharSequenceMatcherUCCS3(PalCharacter.ToUpperInvariant(cs[0]), PalCharacter.ToLowerInvariant(cs[0]), PalCharacter.ToUpperInvariant(cs[1]), PalCharacter.ToLowerInvariant(cs[1]), ucc, lcc);
                            case 4:
                                // Each branch of this inner switch returns, so case 4 never
                                // reaches the outer default; i == 3 lands on the inner default and
                                // puts ucc and lcc in the last slot.
                                switch (i)
                                {
                                    case 0:
                                        return new CharSequenceMatcherUCCS4(ucc, lcc, PalCharacter.ToUpperInvariant(cs[1]), PalCharacter.ToLowerInvariant(cs[1]), PalCharacter.ToUpperInvariant(cs[2]), PalCharacter.ToLowerInvariant(cs[2]), PalCharacter.ToUpperInvariant(cs[3]), PalCharacter.ToLowerInvariant(cs[3]));
                                    case 1:
                                        return new CharSequenceMatcherUCCS4(PalCharacter.ToUpperInvariant(cs[0]), PalCharacter.ToLowerInvariant(cs[0]), ucc, lcc, PalCharacter.ToUpperInvariant(cs[2]), PalCharacter.ToLowerInvariant(cs[2]), PalCharacter.ToUpperInvariant(cs[3]), PalCharacter.ToLowerInvariant(cs[3]));
                                    case 2:
                                        return new CharSequenceMatcherUCCS4(PalCharacter.ToUpperInvariant(cs[0]), PalCharacter.ToLowerInvariant(cs[0]), PalCharacter.ToUpperInvariant(cs[1]), PalCharacter.ToLowerInvariant(cs[1]), ucc, lcc, PalCharacter.ToUpperInvariant(cs[3]), PalCharacter.ToLowerInvariant(cs[3]));
                                    default:
                                        return new CharSequenceMatcherUCCS4(PalCharacter.ToUpperInvariant(cs[0]), PalCharacter.ToLowerInvariant(cs[0]), PalCharacter.ToUpperInvariant(cs[1]), PalCharacter.ToLowerInvariant(cs[1]), PalCharacter.ToUpperInvariant(cs[2]), PalCharacter.ToLowerInvariant(cs[2]), ucc, lcc);
                                }
                            // Patterns of five or more characters build two parallel arrays: cs is
                            // overwritten with upper forms and ccs receives lower forms, and both
                            // are handed to the array-based pair matcher.
                            default:
                                char[] ccs = new char[cs.Length];
                                // Positions before i hold only ASCII letters or caseless
                                // characters, since the scan reached i without returning.
                                for (int j = 0; j < i; j++)
                                {
                                    // The lower form is taken from the original character before
                                    // cs[j] is overwritten with the upper one.
                                    ccs[j] = PalCharacter.ToLowerInvariant(cs[j]);
                                    cs[j] = PalCharacter.ToUpperInvariant(cs[j]);
                                }
                                // The current position takes the pair computed during the scan,
                                // and i++ moves past it so the tail loop starts at the next
                                // character.
                                cs[i] = ucc;
                                ccs[i] = lcc;
                                i++;
                                // The tail is converted in the same order; the method returns
                                // right after, so the advanced i is never seen by the outer scan.
                                for (; i < cs.Length; i++)
                                {
                                    ccs[i] = PalCharacter.ToLowerInvariant(cs[i]);
                                    cs[i] = PalCharacter.ToUpperInvariant(cs[i]);
                                }
                                return new CharSequenceMatcherUCCS(cs, ccs);
                        }
                    }
                }
                // Reached only when no character outside A–Z/a–z had distinct upper and lower
                // forms. For example, "Ab" gives an AZ2 matcher holding 'a' and 'b', and "A1"
                // keeps '1' unchanged because 0x31 already has bit 0x20 set.
                if (isUpperOnly)
                {
                    switch (cs.Length)
                    {
                        case 1:
                            return new CharSequenceMatcherAZ1(cs[0]);
                        case 2:
                            return new CharSequenceMatcherAZ2(cs[0], cs[1]);
                        case 3:
                            return new CharSequenceMatcherAZ3(cs[0], cs[1], cs[2]);
                        case 4:
                            return new CharSequenceMatcherAZ4(cs[0], cs[1], cs[2], cs[3]);
                        // Lengths of five or more land here; the AZCS constructor folds the cs
                        // copy in place and keeps it as its pattern.
                        default:
                            return new CharSequenceMatcherAZCS(cs);
                    }
                }
            }
            // Reached for case-sensitive requests and for ignorecase patterns without any letters,
            // such as "123" or "-+", where exact char equality gives the same result as a
            // case-insensitive test. An empty v reaches the default branch.
            switch (v.Length)
            {
                case 1:
                    return new CharSequenceMatcher1(v[0]);
                case 2:
                    return new CharSequenceMatcher2(v[0], v[1]);
                case 3:
                    return new CharSequenceMatcher3(v[0], v[1], v[2]);
                case 4:
                    return new CharSequenceMatcher4(v[0], v[1], v[2], v[3]);
                default:
                    return new CharSequenceMatcherCS(v);
            }
        }


        /// <summary>
        /// Exact single-character matcher; its Match reads cs[startPos] with no length test, so
        /// startPos must be an index inside cs.
        /// </summary>
        private class CharSequenceMatcher1 : ICharSequenceMatcher
        {
            private readonly char cBase;

            internal CharSequenceMatcher1(char c)
            {
                cBase = c;
            }

            public int Size
            {
                get
                {
                    return 1;
                }
            }

            /// <summary>
            /// Returns 1 on equality and 0 otherwise, which is also the full-match value since Size
            /// is 1.
            /// </summary>
            public int Match(char[] cs, int startPos)
            {
                return cs[startPos] == cBase ? 1 : 0;
            }
        }

        /// <summary>
        /// Single-character matcher that ignores ASCII case: 'Q' (0x51) and 'q' (0x71) both become
        /// 0x71 once bit 0x20 is set.
        /// </summary>
        private class CharSequenceMatcherAZ1 : ICharSequenceMatcher
        {
            private readonly char cBase;

            internal CharSequenceMatcherAZ1(char c)
            {
                // The pattern character is folded once here, so Match only has to fold the input
                // character.
                cBase = (char)(c | 0x20);
            }

            public int Size
            {
                get
                {
                    return 1;
                }
            }

            /// <summary>
            /// Like the exact version, startPos must be inside cs because the character is read
            /// without a length test.
            /// </summary>
            public int Match(char[] cs, int startPos)
            {
                return (cs[startPos] | 0x20) == cBase ? 1 : 0;
            }
        }

        /// <summary>
        /// Exact two-character matcher holding one field per pattern character.
        /// </summary>
        private class CharSequenceMatcher2 : ICharSequenceMatcher
        {
            private readonly char cBase1;
            private readonly char cBase2;

            internal CharSequenceMatcher2(char c1, char c2)
            {
                cBase1 = c1;
                cBase2 = c2;
            }

            public int Size
            {
                get
                {
                    return 2;
                }
            }

            /// <summary>
            /// Returns 2 when both characters match, 1 when only the first matches or when only one
            /// input character remains and it matches, and 0 when the first fails. For pattern
            /// "ab", input "ax" gives 1 and input "xb" gives 0.
            /// </summary>
            public int Match(char[] cs, int startPos)
            {
                // The branches follow how many input characters remain from startPos, so no index
                // goes past cs; a startPos at or beyond the end returns 0.
                if (startPos + 1 < cs.Length)
                {
                    if (cs[startPos] == cBase1)
                    {
                        return cs[startPos + 1] == cBase2 ? 2 : 1;
                    }
                }
                else if (startPos < cs.Length)
                {
                    return cs[startPos] == cBase1 ? 1 : 0;
                }
                return 0;
            }
        }


        /// <summary>
        /// Two-character matcher that ignores ASCII case by comparing folded values, used when the
        /// pattern held at least one ASCII letter.
        /// </summary>
        private class CharSequenceMatcherAZ2 : ICharSequenceMatcher
        {
            private readonly char cBase1;
            private readonly char cBase2;

            internal CharSequenceMatcherAZ2(char c1, char c2)
            {
                cBase1 = (char)(c1 | 0x20);
                cBase2 = (char)(c2 | 0x20);
            }

            public int Size
            {
                get
                {
                    return 2;
                }
            }

            /// <summary>
            /// Same counting rules as the exact two-character Match, with bit 0x20 set on each
            /// input character before comparing; for pattern "Ab", input "aB" gives 2.
            /// </summary>
            public int Match(char[] cs, int startPos)
            {
                if (startPos + 1 < cs.Length)
                {
                    if ((cs[startPos] | 0x20) == cBase1)
                    {
                        return (cs[startPos + 1] | 0x20) == cBase2 ? 2 : 1;
                    }
                }
                else if (startPos < cs.Length)
                {
                    return (cs[startPos] | 0x20) == cBase1 ? 1 : 0;
                }
                return 0;
            }
        }


        /// <summary>
        /// Exact three-character matcher holding one field per pattern character.
        /// </summary>
        private class CharSequenceMatcher3 : ICharSequenceMatcher
        {
            private readonly char cBase1;
            private readonly char cBase2;
            private readonly char cBase3;

            internal CharSequenceMatcher3(char c1, char c2, char c3)
            {
                cBase1 = c1;
                cBase2 = c2;
                cBase3 = c3;
            }

            public int Size
            {
                get
                {
                    return 3;
                }
            }

            /// <summary>
            /// Counts matching leading characters, so the result runs from 0 to 3. For pattern
            /// "abc", input "abx" gives 2, and input "ab" at the end of the array gives at most 2
            /// because only two characters remain.
            /// </summary>
            public int Match(char[] cs, int startPos)
            {
                // Each tier compares only as many characters as remain in cs, so the short tiers
                // can never return the full Size of 3.
                if (startPos + 2 < cs.Length)
                {
                    if (cs[startPos] == cBase1)
                    {
                        if (cs[startPos + 1] == cBase2)
                        {
                            return cs[startPos + 2] == cBase3 ? 3 : 2;
                        }
                        return 1;
                    }
                }
                else if (startPos + 1 < cs.Length)
                {
                    if (cs[startPos] == cBase1)
                    {
                        return cs[startPos + 1] == cBase2 ? 2 : 1;
                    }
                }
                else if (startPos < cs.Length)
                {
                    return cs[startPos] == cBase1 ? 1 : 0;
                }
                return 0;
            }
        }


        /// <summary>
        /// Three-character matcher that ignores ASCII case by folding both pattern and input with
        /// bit 0x20.
        /// </summary>
        private class CharSequenceMatcherAZ3 : ICharSequenceMatcher
        {
            private readonly char cBase1;
            private readonly char cBase2;
            private readonly char cBase3;

            internal CharSequenceMatcherAZ3(char c1, char c2, char c3)
            {
                cBase1 = (char)(c1 | 0x20);
                cBase2 = (char)(c2 | 0x20);
                cBase3 = (char)(c3 | 0x20);
            }

            public int Size
            {
                get
                {
                    return 3;
                }
            }

            /// <summary>
            /// Same tiered counting as the exact three-character Match, applied to folded
            /// characters.
            /// </summary>
            public int Match(char[] cs, int startPos)
            {
                if (startPos + 2 < cs.Length)
                {
                    if ((cs[startPos] | 0x20) == cBase1)
                    {
                        if ((cs[startPos + 1] | 0x20) == cBase2)
                        {
                            return (cs[startPos + 2] | 0x20) == cBase3 ? 3 : 2;
                        }
                        return 1;
                    }
                }
                else if (startPos + 1 < cs.Length)
                {
                    if ((cs[startPos] | 0x20) == cBase1)
                    {
                        return (cs[startPos + 1] | 0x20) == cBase2 ? 2 : 1;
                    }
                }
                else if (startPos < cs.Length)
                {
                    return (cs[startPos] | 0x20) == cBase1 ? 1 : 0;
                }
                return 0;
            }
        }

        /// <summary>
        /// Exact four-character matcher holding one field per pattern character.
        /// </summary>
        private class CharSequenceMatcher4 : ICharSequenceMatcher
        {
            private readonly char cBase1;
            private readonly char cBase2;
            private readonly char cBase3;
            private readonly char cBase4;

            internal CharSequenceMatcher4(char c1, char c2, char c3, char c4)
            {
                cBase1 = c1;
                cBase2 = c2;
                cBase3 = c3;
                cBase4 = c4;
            }

            public int Size
            {
                get
                {
                    return 4;
                }
            }

            /// <summary>
            /// Four tiers cover four or more, three, two and one remaining input characters. For
            /// pattern "abcd", input "abc" at position 0 falls into the three-character tier and
            /// returns 3, one short of Size.
            /// </summary>
            public int Match(char[] cs, int startPos)
            {
                if (startPos + 3 < cs.Length)
                {
                    if (cs[startPos] == cBase1)
                    {
                        if (cs[startPos + 1] == cBase2)
                        {
                            if (cs[startPos + 2] == cBase3)
                            {
                                return cs[startPos + 3] == cBase4 ? 4 : 3;
                            }
                            return 2;
                        }
                        return 1;
                    }
                }
                else if (startPos + 2 < cs.Length)
                {
                    if (cs[startPos] == cBase1)
                    {
                        if (cs[startPos + 1] == cBase2)
                        {
                            return cs[startPos + 2] == cBase3 ? 3 : 2;
                        }
                        return 1;
                    }
                }
                else if (startPos + 1 < cs.Length)
                {
                    if (cs[startPos] == cBase1)
                    {
                        return cs[startPos + 1] == cBase2 ? 2 : 1;
                    }
                }
                else if (startPos < cs.Length)
                {
                    return cs[startPos] == cBase1 ? 1 : 0;
                }
                return 0;
            }
        }

        /// <summary>
        /// Four-character matcher that ignores ASCII case by folding both pattern and input with
        /// bit 0x20.
        /// </summary>
        private class CharSequenceMatcherAZ4 : ICharSequenceMatcher
        {
            private readonly char cBase1;
            private readonly char cBase2;
            private readonly char cBase3;
            private readonly char cBase4;

            internal CharSequenceMatcherAZ4(char c1, char c2, char c3, char c4)
            {
                cBase1 = (char)(c1 | 0x20);
                cBase2 = (char)(c2 | 0x20);
                cBase3 = (char)(c3 | 0x20);
                cBase4 = (char)(c4 | 0x20);
            }

            public int Size
            {
                get
                {
                    return 4;
                }
            }

            /// <summary>
            /// Same tiered counting as the exact four-character Match, applied to folded
            /// characters; a result of 4 means the whole pattern was found.
            /// </summary>
            public int Match(char[] cs, int startPos)
            {
                if (startPos + 3 < cs.Length)
                {
                    if ((cs[startPos] | 0x20) == cBase1)
                    {
                        if ((cs[startPos + 1] | 0x20) == cBase2)
                        {
                            if ((cs[startPos + 2] | 0x20) == cBase3)
                            {
                                return (cs[startPos + 3] | 0x20) == cBase4 ? 4 : 3;
                            }
                            return 2;
                        }
                        return 1;
                    }
                }
                else if (startPos + 2 < cs.Length)
                {
                    if ((cs[startPos] | 0x20) == cBase1)
                    {
                        if ((cs[startPos + 1] | 0x20) == cBase2)
                        {
                            return (cs[startPos + 2] | 0x20) == cBase3 ? 3 : 2;
                        }
                        return 1;
                    }
                }
                else if (startPos + 1 < cs.Length)
                {
                    if ((cs[startPos] | 0x20) == cBase1)
                    {
                        return (cs[startPos + 1] | 0x20) == cBase2 ? 2 : 1;
                    }
                }
                else if (startPos < cs.Length)
                {
                    return (cs[startPos] | 0x20) == cBase1 ? 1 : 0;
                }
                return 0;
            }
        }

        /// <summary>
        /// Exact matcher for longer patterns, keeping the pattern as an array; the factory sends it
        /// patterns of five or more characters.
        /// </summary>
        private class CharSequenceMatcherCS : ICharSequenceMatcher
        {
            private readonly char[] cBase;

            internal CharSequenceMatcherCS(string v)
            {
                // ToCharArray gives this matcher its own copy of the pattern.
                cBase = v.ToCharArray();
            }

            public int Size
            {
                get
                {
                    return cBase.Length;
                }
            }

            /// <summary>
            /// The first three characters are compared unrolled and the rest in a loop that returns
            /// the index of the first mismatch. For pattern "hello", input "helpme" passes 'h',
            /// 'e', 'l', then fails at index 3 ('l' against 'p') and returns 3.
            /// </summary>
            public int Match(char[] cs, int startPos)
            {
                if (startPos + 3 < cs.Length)
                {
                    if (cs[startPos] == cBase[0])
                    {
                        if (cs[startPos + 1] == cBase[1])
                        {
                            if (cs[startPos + 2] == cBase[2])
                            {
                                // cnt caps the loop at both the pattern length and the input
                                // remaining from startPos, so i never indexes past either array.
                                for (int cnt = System.Math.Min(cBase.Length, cs.Length - startPos), i = 3; i < cnt; i++)
                                {
                                    if (cBase[i] != cs[startPos + i])
                                    {
                                        return i;
                                    }
                                }
                                // With every compared character equal, the result is the pattern
                                // length if enough input remained, or else the count of remaining
                                // input characters, which is then smaller than Size.
                                return System.Math.Min(cBase.Length, cs.Length - startPos);
                            }
                            return 2;
                        }
                        return 1;
                    }
                }
                else if (startPos + 2 < cs.Length)
                {
                    if (cs[startPos] == cBase[0])
                    {
                        if (cs[startPos + 1] == cBase[1])
                        {
                            return cs[startPos + 2] == cBase[2] ? 3 : 2;
                        }
                        return 1;
                    }
                }
                else if (startPos + 1 < cs.Length)
                {
                    if (cs[startPos] == cBase[0])
                    {
                        return cs[startPos + 1] == cBase[1] ? 2 : 1;
                    }
                }
                else if (startPos < cs.Length)
                {
                    return cs[startPos] == cBase[0] ? 1 : 0;
                }
                return 0;
            }
        }

        /// <summary>
        /// Longer-pattern matcher that ignores ASCII case; both constructors fold the pattern with
        /// ' ', which is the same 0x20 bit the AZ classes use.
        /// </summary>
        private class CharSequenceMatcherAZCS : ICharSequenceMatcher
        {
            private readonly char[] cBase;

            /// <summary>
            /// Folds a fresh copy of the string, leaving v unchanged.
            /// </summary>
            internal CharSequenceMatcherAZCS(string v)
            {
                cBase = v.ToCharArray();
                for (int i = 0; i < cBase.Length; i++)
                {
                    cBase[i] = (char)(cBase[i] | ' ');
                }
            }

            /// <summary>
            /// Keeps the given array and folds it in place, so the caller's array changes; the
            /// factory passes its ToCharArray copy.
            /// </summary>
            internal CharSequenceMatcherAZCS(char[] cs)
            {
                cBase = cs;
                for (int i = 0; i < cBase.Length; i++)
                {
                    cBase[i] = (char)(cBase[i] | ' ');
                }
            }

            public int Size
            {
                get
                {
                    return cBase.Length;
                }
            }

            /// <summary>
            /// 32 is the same 0x20 bit applied to the pattern, so each comparison is between folded
            /// values; counting follows the exact longer-pattern Match, returning the index of the
            /// first mismatch.
            /// </summary>
            public int Match(char[] cs, int startPos)
            {
                if (startPos + 3 < cs.Length)
                {
                    if ((cs[startPos] | 32) == cBase[0])
                    {
                        if ((cs[startPos + 1] | 32) == cBase[1])
                        {
                            if ((cs[startPos + 2] | 32) == cBase[2])
                            {
                                for (int cnt = System.Math.Min(cBase.Length, cs.Length - startPos), i = 3; i < cnt; i++)
                                {
                                    if (cBase[i] != (cs[startPos + i] | 32))
                                    {
                                        return i;
                                    }
                                }
                                return System.Math.Min(cBase.Length, cs.Length - startPos);
                            }
                            return 2;
                        }
                        return 1;
                    }
                }
                else if (startPos + 2 < cs.Length)
                {
                    if ((cs[startPos] | 32) == cBase[0])
                    {
                        if ((cs[startPos + 1] | 32) == cBase[1])
                        {
                            return (cs[startPos + 2] | 32) == cBase[2] ? 3 : 2;
                        }
                        return 1;
                    }
                }
                else if (startPos + 1 < cs.Length)
                {
                    if ((cs[startPos] | 32) == cBase[0])
                    {
                        return (cs[startPos + 1] | 32) == cBase[1] ? 2 : 1;
                    }
                }
                else if (startPos < cs.Length)
                {
                    return (cs[startPos] | 32) == cBase[0] ? 1 : 0;
                }
                return 0;
            }
        }

        /// <summary>
        /// Single-character matcher that accepts either of two stored forms, for a cased character
        /// outside A–Z/a–z.
        /// </summary>
        private class CharSequenceMatcherUCCS1 : ICharSequenceMatcher
        {
            private readonly char cBaseU;
            private readonly char cBaseL;

            /// <summary>
            /// Derives both forms itself from one character.
            /// </summary>
            internal CharSequenceMatcherUCCS1(char c)
            {
                cBaseU = PalCharacter.ToUpperInvariant(c);
                cBaseL = PalCharacter.ToLowerInvariant(c);
            }

            /// <summary>
            /// Takes forms already computed by the caller; the factory passes the ucc and lcc found
            /// during its scan.
            /// </summary>
            internal CharSequenceMatcherUCCS1(char cU, char cL)
            {
                cBaseU = cU;
                cBaseL = cL;
            }

            public int Size
            {
                get
                {
                    return 1;
                }
            }

            /// <summary>
            /// Accepts the input character if it equals either form; cs[startPos] is read without a
            /// length test, so startPos must be inside cs.
            /// </summary>
            public int Match(char[] cs, int startPos)
            {
                return (((cBaseU == cs[startPos]) || (cBaseL == cs[startPos])) ? 1 : 0);
            }
        }


        /// <summary>
        /// Two-character matcher that stores an upper and a lower form for each position and
        /// accepts either at that position.
        /// </summary>
        private class CharSequenceMatcherUCCS2 : ICharSequenceMatcher
        {
            private readonly char cBase1U;
            private readonly char cBase1L;
            private readonly char cBase2U;
            private readonly char cBase2L;

            internal CharSequenceMatcherUCCS2(char c1, char c2)
            {
                cBase1U = PalCharacter.ToUpperInvariant(c1);
                cBase1L = PalCharacter.ToLowerInvariant(c1);
                cBase2U = PalCharacter.ToUpperInvariant(c2);
                cBase2L = PalCharacter.ToLowerInvariant(c2);
            }

            internal CharSequenceMatcherUCCS2(char c1U, char c1L, char c2U, char c2L)
            {
                cBase1U = c1U;
                cBase1L = c1L;
                cBase2U = c2U;
                cBase2L = c2L;
            }

            public int Size
            {
                get
                {
                    return 2;
                }
            }

            /// <summary>
            /// Same counting as the exact two-character Match, but each position passes when the
            /// input equals either of its two forms.
            /// </summary>
            public int Match(char[] cs, int startPos)
            {
                if (startPos + 1 < cs.Length)
                {
                    if ((cBase1U == cs[startPos]) || (cBase1L == cs[startPos]))
                    {
                        return ((cBase2U == cs[startPos + 1]) || (cBase2L == cs[startPos + 1])) ? 2 : 1;
                    }
                }
                else if (startPos < cs.Length)
                {
                    return (((cBase1U == cs[startPos]) || (cBase1L == cs[startPos])) ? 1 : 0);
                }
                return 0;
            }
        }

        /// <summary>
        /// Three-character matcher with an upper and a lower form per position.
        /// </summary>
        private class CharSequenceMatcherUCCS3 : ICharSequenceMatcher
        {
            private readonly char cBase1U;
            private readonly char cBase1L;
            private readonly char cBase2U;
            private readonly char cBase2L;
            private readonly char cBase3U;
            private readonly char cBase3L;

            internal CharSequenceMatcherUCCS3(char c1, char c2, char c3)
            {
                cBase1U = PalCharacter.ToUpperInvariant(c1);
                cBase1L = PalCharacter.ToLowerInvariant(c1);
                cBase2U = PalCharacter.ToUpperInvariant(c2);
                cBase2L = PalCharacter.ToLowerInvariant(c2);
                cBase3U = PalCharacter.ToUpperInvariant(c3);
                cBase3L = PalCharacter.ToLowerInvariant(c3);
            }

            /// <summary>
            /// Takes precomputed pairs in position order, as the factory supplies them.
            /// </summary>
            internal CharSequenceMatcherUCCS3(char c1U, char c1L, char c2U, char c2L, char c3U, char c3L)
            {
                cBase1U = c1U;
                cBase1L = c1L;
                cBase2U = c2U;
                cBase2L = c2L;
                cBase3U = c3U;
                cBase3L = c3L;
            }

            public int Size
            {
                get
                {
                    return 3;
                }
            }

            /// <summary>
            /// Tiered like the other three-character matchers; a position passes when the input
            /// character equals either of its stored forms.
            /// </summary>
            public int Match(char[] cs, int startPos)
            {
                if (startPos + 2 < cs.Length)
                {
                    if ((cBase1U == cs[startPos]) || (cBase1L == cs[startPos]))
                    {
                        if ((cBase2U == cs[startPos + 1]) || (cBase2L == cs[startPos + 1]))
                        {
                            return ((cBase3U == cs[startPos + 2]) || (cBase3L == cs[startPos + 2])) ? 3 : 2;
                        }
                        return 1;
                    }
                }
                else if (startPos + 1 < cs.Length)
                {
                    if ((cBase1U == cs[startPos]) || (cBase1L == cs[startPos]))
                    {
                        return ((cBase2U == cs[startPos + 1]) || (cBase2L == cs[startPos + 1])) ? 2 : 1;
                    }
                }
                else if (startPos < cs.Length)
                {
                    return ((cBase1U == cs[startPos]) || (cBase1L == cs[startPos])) ? 1 : 0;
                }
                return 0;
            }
        }

        /// <summary>
        /// Four-character matcher with an upper and a lower form per position.
        /// </summary>
        private class CharSequenceMatcherUCCS4 : ICharSequenceMatcher
        {
            private readonly char cBase1U;
            private readonly char cBase1L;
            private readonly char cBase2U;
            private readonly char cBase2L;
            private readonly char cBase3U;
            private readonly char cBase3L;
            private readonly char cBase4U;
            private readonly char cBase4L;

            internal CharSequenceMatcherUCCS4(char c1, char c2, char c3, char c4)
            {
                cBase1U = PalCharacter.ToUpperInvariant(c1);
                cBase1L = PalCharacter.ToLowerInvariant(c1);
                cBase2U = PalCharacter.ToUpperInvariant(c2);
                cBase2L = PalCharacter.ToLowerInvariant(c2);
                cBase3U = PalCharacter.ToUpperInvariant(c3);
                cBase3L = PalCharacter.ToLowerInvariant(c3);
                cBase4U = PalCharacter.ToUpperInvariant(c4);
                cBase4L = PalCharacter.ToLowerInvariant(c4);
            }

            /// <summary>
            /// Takes precomputed pairs in position order, so the factory can insert its own ucc and
            /// lcc at any of the four slots.
            /// </summary>
            internal CharSequenceMatcherUCCS4(char c1U, char c1L, char c2U, char c2L, char c3U, char c3L, char c4U, char c4L)
            {
                cBase1U = c1U;
                cBase1L = c1L;
                cBase2U = c2U;
                cBase2L = c2L;
                cBase3U = c3U;
                cBase3L = c3L;
                cBase4U = c4U;
                cBase4L = c4L;
            }

            public int Size
            {
                get
                {
                    return 4;
                }
            }

            /// <summary>
            /// Tiered like the other four-character matchers, counting leading positions where the
            /// input equals either form.
            /// </summary>
            public int Match(char[] cs, int startPos)
            {
                if (startPos + 3 < cs.Length)
                {
                    if ((cBase1U == cs[startPos]) || (cBase1L == cs[startPos]))
                    {
                        if ((cBase2U == cs[startPos + 1]) || (cBase2L == cs[startPos + 1]))
                        {
                            if ((cBase3U == cs[startPos + 2]) || (cBase3L == cs[startPos + 2]))
                            {
                                return ((cBase4U == cs[startPos + 3]) || (cBase4L == cs[startPos + 3])) ? 4 : 3;
                            }
                            return 2;
                        }
                        return 1;
                    }
                }
                else if (startPos + 2 < cs.Length)
                {
                    if ((cBase1U == cs[startPos]) || (cBase1L == cs[startPos]))
                    {
                        if ((cBase2U == cs[startPos + 1]) || (cBase2L == cs[startPos + 1]))
                        {
                            return ((cBase3U == cs[startPos + 2]) || (cBase3L == cs[startPos + 2])) ? 3 : 2;
                        }
                        return 1;
                    }
                }
                else if (startPos + 1 < cs.Length)
                {
                    if ((cBase1U == cs[startPos]) || (cBase1L == cs[startPos]))
                    {
                        return ((cBase2U == cs[startPos + 1]) || (cBase2L == cs[startPos + 1])) ? 2 : 1;
                    }
                }
                else if (startPos < cs.Length)
                {
                    return ((cBase1U == cs[startPos]) || (cBase1L == cs[startPos])) ? 1 : 0;
                }
                return 0;
            }
        }

        /// <summary>
        /// Longer-pattern matcher holding parallel arrays of upper and lower forms; Size comes from
        /// the upper array, so both arrays must be the same length.
        /// </summary>
        private class CharSequenceMatcherUCCS : ICharSequenceMatcher
        {
            private readonly char[] cBaseU;
            private readonly char[] cBaseL;

            /// <summary>
            /// Builds both arrays from the string, taking each lower form before the same slot is
            /// overwritten with the upper form.
            /// </summary>
            internal CharSequenceMatcherUCCS(string v)
            {
                cBaseU = v.ToCharArray();
                cBaseL = new char[cBaseU.Length];
                for (int i = 0; i < cBaseU.Length; i++)
                {
                    cBaseL[i] = PalCharacter.ToLowerInvariant(cBaseU[i]);
                    cBaseU[i] = PalCharacter.ToUpperInvariant(cBaseU[i]);
                }
            }

            /// <summary>
            /// Keeps the caller's arrays without copying; the factory passes the cs and ccs arrays
            /// it built for this matcher.
            /// </summary>
            internal CharSequenceMatcherUCCS(char[] csU, char[] csL)
            {
                cBaseU = csU;
                cBaseL = csL;
            }

            public int Size
            {
                get
                {
                    return cBaseU.Length;
                }
            }

            /// <summary>
            /// The first three positions are checked unrolled, then the loop returns the index of
            /// the first position whose input character equals neither form at that index.
            /// </summary>
            public int Match(char[] cs, int startPos)
            {
                if (startPos + 3 < cs.Length)
                {
                    if ((cBaseU[0] == cs[startPos]) || (cBaseL[0] == cs[startPos]))
                    {
                        if ((cBaseU[1] == cs[startPos + 1]) || (cBaseL[1] == cs[startPos + 1]))
                        {
                            if ((cBaseU[2] == cs[startPos + 2]) || (cBaseL[2] == cs[startPos + 2]))
                            {
                                // cnt limits the loop to the shorter of the pattern and the
                                // remaining input, as in the other array-based matchers, so a
                                // result equal to Size means a full match.
                                for (int cnt = System.Math.Min(cBaseU.Length, cs.Length - startPos), i = 3; i < cnt; i++)
                                {
                                    if ((cBaseU[i] != cs[startPos + i]) && (cBaseL[i] != cs[startPos + i]))
                                    {
                                        return i;
                                    }
                                }
                                return System.Math.Min(cBaseU.Length, cs.Length - startPos);
                            }
                            return 2;
                        }
                        return 1;
                    }
                }
                else if (startPos + 2 < cs.Length)
                {
                    if ((cBaseU[0] == cs[startPos]) || (cBaseL[0] == cs[startPos]))
                    {
                        if ((cBaseU[1] == cs[startPos + 1]) || (cBaseL[1] == cs[startPos + 1]))
                        {
                            return ((cBaseU[2] == cs[startPos + 2]) || (cBaseL[2] == cs[startPos + 2])) ? 3 : 2;
                        }
                        return 1;
                    }
                }
                else if (startPos + 1 < cs.Length)
                {
                    if ((cBaseU[0] == cs[startPos]) || (cBaseL[0] == cs[startPos]))
                    {
                        return ((cBaseU[1] == cs[startPos + 1]) || (cBaseL[1] == cs[startPos + 1])) ? 2 : 1;
                    }
                }
                else if (startPos < cs.Length)
                {
                    return ((cBaseU[0] == cs[startPos]) || (cBaseL[0] == cs[startPos])) ? 1 : 0;
                }
                return 0;
            }
        }
    }

}
