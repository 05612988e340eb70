/*
 * Shapes Arabic text into presentation forms. ShapeText copies the requested slice, and
 * ShapeBuffer walks it, grouping each base letter with the marks that follow it into a
 * ParserState4 cluster. Each cluster's form is picked from whether its neighbours have several
 * forms, and clusters are flushed to a StringBuilder one step behind the input. Lam followed by an
 * alef variant becomes a single lam-alef character, and hamza or madda marks can be folded into
 * their base letter. Option bits then drop marks (1) or merge mark pairs (4) or letter pairs (8)
 * into ligatures, while ShapeDigits separately swaps ASCII and Arabic-Indic digits in place.
 */
using System;

internal sealed class ArabicShaper
{
    /// <summary>
    /// The range covers the Arabic combining marks from U+064B fathatan through U+0655 hamza below,
    /// and U+0670 superscript alef is added separately.
    /// </summary>
    private static bool IsDiacritic(char ch)
    {
        if (ch >= '\u064B' && ch <= '\u0655')
        {
            return true;
        }

        return (ch == '\u0670');
    }

    /// <summary>
    /// The form argument is a column offset, so form 0 reads column 1 of the matching row. Letters
    /// in U+0621..U+06D3 are found by binary search in table. The lam-alef ligatures U+FEF5..U+FEFB
    /// are shaped by adding form to the code point, so U+FEFB with form 1 gives U+FEFC. Anything
    /// else, including a letter in range that has no row, comes back unchanged.
    /// </summary>
    private static char GetShapedForm(char ch, int form)
    {
        if (ch >= 1569 && ch <= 1747)
        {
            int num = 0;
            int num2 = table.Length - 1;
            // The binary search only works if table rows are sorted ascending by their first
            // column.
            while (num <= num2)
            {
                int num3 = (num + num2) / 2;
                if (ch == table[num3][0])
                {
                    return table[num3][form + 1];
                }

                if (ch < table[num3][0])
                {
                    num2 = num3 - 1;
                }
                else
                {
                    num = num3 + 1;
                }
            }
        }
        else if (ch >= 65269 && ch <= 65275)
        {
            return (char)(ch + form);
        }

        return ch;
    }

    /// <summary>
    /// Returns how many forms a character can take, and ShapeBuffer stores this as the cluster step
    /// and uses it as the modulus for the form index. A row with five entries gives 4. U+200D zero
    /// width joiner reports 4, so its neighbours treat it as having many forms. Marks, letters
    /// without a row and everything else report 1.
    /// </summary>
    private static int GetFormCount(char ch)
    {
        if (ch >= 1569 && ch <= 1747 && !IsDiacritic(ch))
        {
            int num = 0;
            int num2 = table.Length - 1;
            while (num <= num2)
            {
                int num3 = (num + num2) / 2;
                if (ch == table[num3][0])
                {
                    return table[num3].Length - 1;
                }

                if (ch < table[num3][0])
                {
                    num2 = num3 - 1;
                }
                else
                {
                    num = num3 + 1;
                }
            }
        }
        else if (ch == 8205)
        {
            return 4;
        }

        return 1;
    }

    /// <summary>
    /// Tries to absorb ch into the current cluster held in state, and returns 0 when ch must start
    /// a new cluster instead. Nonzero means consumed: 1 for a mark stored or dropped, 2 for a mark
    /// folded into the base or arriving after a stored separator, and 3 for an alef merged with a
    /// preceding lam. ShapeBuffer only tests for 0.
    /// </summary>
    private static int ProcessCharacter(char ch, ParserState4 state)
    {
        int result = 0;
        // An empty cluster has nothing to attach to, so even a mark starts a new cluster here.
        if (state.GetPrefix() == '\0')
        {
            return 0;
        }

        char c;
        if (IsDiacritic(ch))
        {
            result = 1;
            // Once a separator mark is stored, any further non-shadda mark gets 2 and so is not
            // counted in depth.
            if (state.GetSeparator() != '\0' && ch != '\u0651')
            {
                result = 2;
            }
            switch (ch)
            {
                case '\u0651':
                    // Only one shadda fits per cluster; a second one returns 0 and begins its own
                    // cluster.
                    if (state.GetSuffix() == '\0')
                    {
                        state.SetSuffix('\u0651');
                    }
                    else
                    {
                        return 0;
                    }

                    break;
                case '\u0655':
                    // Hamza below turns bare alef into U+0625 and the lam-alef ligature into
                    // U+FEF9. On any other base it is kept as the suffix, replacing a shadda
                    // already stored there.
                    c = state.GetPrefix();
                    switch (c)
                    {
                        case '\u0627':
                            state.SetPrefix('\u0625');
                            result = 2;
                            break;
                        case '\uFEFB':
                            state.SetPrefix('\uFEF9');
                            result = 2;
                            break;
                        default:
                            state.SetSuffix('\u0655');
                            break;
                    }

                    break;
                case '\u0654':
                    // Hamza above combines with alef, lam-alef and waw into their precomposed
                    // forms, and U+0649, U+064A and U+06CC all become U+0626. Otherwise it is
                    // stored as the suffix.
                    c = state.GetPrefix();
                    switch (c)
                    {
                        case '\u0627':
                            state.SetPrefix('\u0623');
                            result = 2;
                            break;
                        case '\uFEFB':
                            state.SetPrefix('\uFEF7');
                            result = 2;
                            break;
                        case '\u0648':
                            state.SetPrefix('\u0624');
                            result = 2;
                            break;
                        case '\u0649':
                        case '\u064A':
                        case '\u06CC':
                            state.SetPrefix('\u0626');
                            result = 2;
                            break;
                        default:
                            state.SetSuffix('\u0654');
                            break;
                    }

                    break;
                case '\u0653':
                    // Madda combines only with bare alef (1575 is U+0627), giving U+0622. On any
                    // other base it is consumed with no state change, so it does not appear in the
                    // output.
                    if (state.GetPrefix() == 1575)
                    {
                        state.SetPrefix('\u0622');
                        result = 2;
                    }

                    break;
                default:
                    // Any other mark becomes the separator, overwriting an earlier one, and
                    // FlushState writes it after the suffix.
                    state.SetSeparator(ch);
                    break;
            }

            // Depth grows only for result 1, which includes a madda that was dropped. Marks that
            // merged, or that followed a stored separator, leave depth unchanged.
            if (result == 1)
            {
                state.SetDepth(state.GetDepth() + 1);
            }

            return result;
        }

        // A letter after a stored separator never merges with the base, so lam, fatha, alef stays
        // as two clusters.
        if (state.GetSeparator() != '\0')
        {
            return 0;
        }

        c = state.GetPrefix();
        // Lam followed by alef, or alef with hamza above, hamza below or madda, becomes the
        // matching lam-alef ligature. Step 2 then limits it to two forms in ShapeBuffer.
        if (c == '\u0644')
        {
            switch (ch)
            {
                case '\u0627':
                    state.SetPrefix('\uFEFB');
                    state.SetStep(2);
                    result = 3;
                    break;
                case '\u0623':
                    state.SetPrefix('\uFEF7');
                    state.SetStep(2);
                    result = 3;
                    break;
                case '\u0625':
                    state.SetPrefix('\uFEF9');
                    state.SetStep(2);
                    result = 3;
                    break;
                case '\u0622':
                    state.SetPrefix('\uFEF5');
                    state.SetStep(2);
                    result = 3;
                    break;
            }
        }

        return result;
    }

    /// <summary>
    /// Merges a two-character lam plus alef-variant string into one ligature; for example U+0644
    /// U+0627 becomes U+FEFB. Every other input, including longer strings, is returned as is.
    /// </summary>
    internal static string NormalizeLamAlef(string text)
    {
        string result = text;
        if (text.Length == 2)
        {
            if (text[0] == '\u0644')
            {
                switch (text[1])
                {
                    case '\u0627':
                        result = '\uFEFB'.ToString();
                        break;
                    case '\u0623':
                        result = '\uFEF7'.ToString();
                        break;
                    case '\u0625':
                        result = '\uFEF9'.ToString();
                        break;
                    case '\u0622':
                        result = '\uFEF5'.ToString();
                        break;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Writes a finished cluster as base letter, then suffix, then separator. With option bit 1
    /// set, the marks are skipped but depth is still decremented as if they had been written. An
    /// empty prefix means the cluster never received a character, and nothing is written.
    /// </summary>
    private static void FlushState(System.Text.StringBuilder output, ParserState4 state, int options)
    {
        if (state.GetPrefix() == '\0')
        {
            return;
        }

        output.Append(state.GetPrefix());
        state.SetDepth(state.GetDepth() - 1);
        if (state.GetSuffix() != '\0')
        {
            if ((options & 1) == 0)
            {
                output.Append(state.GetSuffix());
                state.SetDepth(state.GetDepth() - 1);
            }
            else
            {
                state.SetDepth(state.GetDepth() - 1);
            }
        }

        if (state.GetSeparator() == '\0')
        {
            return;
        }

        if ((options & 1) == 0)
        {
            output.Append(state.GetSeparator());
            state.SetDepth(state.GetDepth() - 1);
            return;
        }

        state.SetDepth(state.GetDepth() - 1);
    }

    /// <summary>
    /// Compacts text in place, with i as the write position and num2 as the read position. When
    /// text[i] and text[num2] form a known pair, the ligature overwrites text[i] and only the read
    /// position advances, so the new ligature can pair again with the next character. Bit 4 enables
    /// shadda plus vowel pairs in either order; bit 8 enables pairs of shaped letter forms.
    /// </summary>
    private static void ApplyLigatures(System.Text.StringBuilder text, int options)
    {
        int num = text.Length;
        int length = text.Length;
        int i = 0;
        // Example with three characters where the first two pair: step one writes the ligature at
        // 0 and num drops to 2. Step two copies the third character to index 1, and the final
        // length is 2.
        int num2 = 1;
        while (num2 < length)
        {
            char c = '\0';
            if ((options & 4) != 0)
            {
                switch (text[i])
                {
                    case '\u0651':
                        switch (text[num2])
                        {
                            case '\u0650':
                                c = '\uFC62';
                                break;
                            case '\u064E':
                                c = '\uFC60';
                                break;
                            case '\u064F':
                                c = '\uFC61';
                                break;
                            case '\u064C':
                                c = '\uFC5E';
                                break;
                            case '\u064D':
                                c = '\uFC5F';
                                break;
                        }

                        break;
                    case '\u0650':
                        if (text[num2] == '\u0651')
                        {
                            c = '\uFC62';
                        }

                        break;
                    case '\u064E':
                        if (text[num2] == '\u0651')
                        {
                            c = '\uFC60';
                        }

                        break;
                    case '\u064F':
                        if (text[num2] == '\u0651')
                        {
                            c = '\uFC61';
                        }

                        break;
                }
            }

            if ((options & 8) != 0)
            {
                switch (text[i])
                {
                    case '\uFEDF':
                        switch (text[num2])
                        {
                            case '\uFE9E':
                                c = '\uFC3F';
                                break;
                            case '\uFEA0':
                                c = '\uFCC9';
                                break;
                            case '\uFEA2':
                                c = '\uFC40';
                                break;
                            case '\uFEA4':
                                c = '\uFCCA';
                                break;
                            case '\uFEA6':
                                c = '\uFC41';
                                break;
                            case '\uFEA8':
                                c = '\uFCCB';
                                break;
                            case '\uFEE2':
                                c = '\uFC42';
                                break;
                            case '\uFEE4':
                                c = '\uFCCC';
                                break;
                        }

                        break;
                    case '\uFE97':
                        switch (text[num2])
                        {
                            case '\uFEA0':
                                c = '\uFCA1';
                                break;
                            case '\uFEA4':
                                c = '\uFCA2';
                                break;
                            case '\uFEA8':
                                c = '\uFCA3';
                                break;
                        }

                        break;
                    case '\uFE91':
                        switch (text[num2])
                        {
                            case '\uFEA0':
                                c = '\uFC9C';
                                break;
                            case '\uFEA4':
                                c = '\uFC9D';
                                break;
                            case '\uFEA8':
                                c = '\uFC9E';
                                break;
                        }

                        break;
                    case '\uFEE7':
                        switch (text[num2])
                        {
                            case '\uFEA0':
                                c = '\uFCD2';
                                break;
                            case '\uFEA4':
                                c = '\uFCD3';
                                break;
                            case '\uFEA8':
                                c = '\uFCD4';
                                break;
                        }

                        break;
                    case '\uFEE8':
                        switch (text[num2])
                        {
                            case '\uFEAE':
                                c = '\uFC8A';
                                break;
                            case '\uFEB0':
                                c = '\uFC8B';
                                break;
                        }

                        break;
                    case '\uFEE3':
                        switch (text[num2])
                        {
                            case '\uFEA0':
                                c = '\uFCCE';
                                break;
                            case '\uFEA4':
                                c = '\uFCCF';
                                break;
                            case '\uFEA8':
                                c = '\uFCD0';
                                break;
                            case '\uFEE4':
                                c = '\uFCD1';
                                break;
                        }

                        break;
                    case '\uFED3':
                        if (text[num2] == 65266)
                        {
                            c = '\uFC32';
                        }

                        break;
                }
            }

            if (c != '\0')
            {
                text[i] = c;
                num--;
                num2++;
            }
            else
            {
                i++;
                text[i] = text[num2];
                num2++;
            }
        }

        // num is one lower for every merged pair, so truncating to it drops the stale tail left by
        // the shift.
        text.Length = num;
    }

    /// <summary>
    /// A step above 2 makes the neighbouring cluster raise its form index in ShapeBuffer.
    /// </summary>
    private static bool HasMultipleForms(ParserState4 state)
    {
        return state.GetStep() > 2;
    }

    /// <summary>
    /// Keeps two clusters: dicritic is the previous one, already shaped and waiting to be written,
    /// and lam is the current one being filled. A new cluster starts whenever ProcessCharacter
    /// returns 0. At that point both neighbours of the current cluster are known, so its form is
    /// fixed, and the previous cluster is flushed.
    /// </summary>
    private static void ShapeBuffer(char[] source, System.Text.StringBuilder output, int options)
    {
        var dicritic = new ParserState4();
        var lam = new ParserState4();
        int num = 0;
        while (num < source.Length)
        {
            char a2 = source[num++];
            int num2 = ProcessCharacter(a2, lam);
            if (num2 == 0)
            {
                // The form index starts at 2 when the incoming character has several forms and at
                // 0 when it has one. The previous cluster adds 1 when it has more than two forms,
                // and the result is reduced modulo the current cluster's own form count. Example:
                // previous and incoming both have 4 forms, and the current cluster has 2, giving
                // (2+1) % 2 = 1; with 4 forms it stays 3.
                int num3 = GetFormCount(a2);
                int num4;
                if (num3 == 1)
                {
                    num4 = 0;
                }
                else
                {
                    num4 = 2;
                }

                if (HasMultipleForms(dicritic))
                {
                    num4++;
                }

                num4 %= lam.GetStep();
                lam.SetPrefix(GetShapedForm(lam.GetPrefix(), num4));
                FlushState(output, dicritic, options);
                // The current cluster becomes the previous one, and a fresh state takes the new
                // character with its form count as step.
                dicritic = lam;
                lam = new ParserState4();
                lam.SetPrefix(a2);
                lam.SetStep(num3);
                lam.SetDepth(lam.GetDepth() + 1);
            }
        }

        // The last cluster has no follower, so only the previous cluster can raise its index to 1.
        // Both pending clusters are then written in order.
        num = ((!HasMultipleForms(dicritic)) ? 0 : 1);
        num %= lam.GetStep();
        lam.SetPrefix(GetShapedForm(lam.GetPrefix(), num));
        FlushState(output, dicritic, options);
        FlushState(output, lam, options);
    }

    /// <summary>
    /// Shapes source[start..start+length) and writes the result to dest at destStart. It returns
    /// the number of characters written, which is below length when letters merge, marks are
    /// dropped or ligatures form. Ligature compaction runs only when option bit 4 or 8 is set.
    /// </summary>
    internal static int ShapeText(char[] source, int start, int length, char[] dest, int destStart, int destSize, int options)
    {
        var array = new char[length];
        int num;
        // Copies the slice into a zero-based buffer; the reverse loop order does not change the
        // character order.
        for (num = length + start - 1; num >= start; num--)
        {
            array[num - start] = source[num];
        }

        var stringBuilder = new System.Text.StringBuilder(length);
        ShapeBuffer(array, stringBuilder, options);
        if ((options & 12) != 0)
        {
            ApplyLigatures(stringBuilder, options);
        }

        Array.Copy(stringBuilder.ToString().ToCharArray(), 0, dest, destStart, stringBuilder.Length);
        return stringBuilder.Length;
    }

    /// <summary>
    /// Converts digits in text[start..start+length) in place. The bits 32 to 128 select the mode,
    /// and bit 256 picks U+06F0 extended Arabic-Indic digits over U+0660 Arabic-Indic ones. With no
    /// mode bit set, nothing changes.
    /// </summary>
    internal static void ShapeDigits(char[] text, int start, int length, int options)
    {
        if ((options & 224) == 0)
        {
            return;
        }

        char c2 = '0';
        int num = options & 256;
        if (num != 0)
        {
            if (num == 256)
            {
                c2 = '\u06F0';
            }
        }
        else
        {
            c2 = '\u0660';
        }

        num = (options & 224);
        switch (num)
        {
            // ASCII to Arabic-Indic: '5' (0x35) plus the offset 0x0660 - 0x30 gives U+0665.
            case 32:
                int num2 = c2 - 48;
                for (int i = start; i < start + length; i++)
                {
                    char c3 = text[i];
                    if (c3 <= 57 && c3 >= 48)
                    {
                        ref char reference = ref text[i];
                        reference = (char)(reference + (ushort)num2);
                    }
                }

                break;
            // Back to ASCII: only the ten digits starting at the chosen base are shifted, so with
            // base U+0660 the U+06F0 digits are left alone.
            case 64:
                {
                    char c4 = (char)(c2 + 9);
                    int num3 = 48 - c2;
                    for (int j = start; j < start + length; j++)
                    {
                        char c5 = text[j];
                        if (c5 <= c4 && c5 >= c2)
                        {
                            ref char reference2 = ref text[j];
                            reference2 = (char)(reference2 + (ushort)num3);
                        }
                    }

                    break;
                }
            // Modes 96 and 128 replace ASCII digits by context, with the context flag starting
            // false or true respectively. The values 160, 192 and 224 match no case and change
            // nothing.
            case 96:
                ShapeDigitsWithContext(text, start, length, c2, false);
                break;
            case 128:
                ShapeDigitsWithContext(text, start, length, c2, true);
                break;
        }
    }

    /// <summary>
    /// Walks the range with a flag that each character's DigitClassifier class updates: classes 0
    /// and 3 clear it, 4 sets it, and all others leave it. Only class 8 characters no higher than
    /// '9' are shifted, and only while the flag is set.
    /// </summary>
    private static void ShapeDigitsWithContext(char[] text, int start, int length, char digitBase, bool isArabicContext)
    {
        bool flag = isArabicContext;
        // Turns the digit base into the offset added to an ASCII digit, for example U+06F0 - 0x30.
        digitBase = (char)(digitBase - 48);
        int num = start + length;
        for (int i = start; i < num; i++)
        {
            char c2 = text[i];
            switch (DigitClassifier.GetDirection(c2))
            {
                case 1:
                case 2:
                    continue;
                case 0:
                case 3:
                    flag = false;
                    continue;
                case 4:
                    flag = true;
                    continue;
                case 8:
                    break;
                default:
                    continue;
            }

            if (flag && c2 <= 57)
            {
                text[i] = (char)(c2 + (ushort)digitBase);
            }
        }
    }

    /// <summary>
    /// A static slot shared by every caller in the process; the getter and setter simply read and
    /// write it.
    /// </summary>
    internal static ParserState4 GetBuffer()
    {
        return buffer;
    }

    internal static void SetBuffer(ParserState4 value)
    {
        buffer = value;
    }

    /// <summary>
    /// Rows are sorted ascending by column 0, which holds the base letter. The remaining columns
    /// hold its forms, read at index form + 1.
    /// </summary>
    private static char[][] table;

    private static ParserState4 buffer;
}
