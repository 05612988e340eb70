/*
 * Shapes Arabic text into Unicode presentation forms and converts digits between ASCII and
 * Arabic-Indic sets. ShapeToBuffer copies a range and calls ShapeText, which groups each letter
 * with its diacritics through CombineChar. ShapeText then picks isolated, final, initial or medial
 * forms from the neighbouring letters through GetFormCount and GetShapedForm, and writes out the
 * groups with AppendState; ApplyLigatures may then fuse pairs. Lookups read the static forms
 * table, which the static constructor fills once. Option bit 1 drops marks and vowels, bits 4 and
 * 8 enable the two ligature sets, bits 32, 64 and 128 choose a digit conversion, and bit 256
 * chooses the digit set.
 */
using System;
using System.Text;

internal sealed class RunMerger
{
    /// <summary>
    /// Each row holds a base Arabic letter followed by its presentation forms in isolated, final,
    /// initial, medial order. Rows are sorted ascending by base letter so that both lookups can
    /// binary search, and a row's length minus one is the letter's form count.
    /// </summary>
    private static char[][] forms;

    public RunMerger()
    {
    }

    static RunMerger()
    {
        // Rows of three hold letters that join only to the letter before them, so they have no
        // initial or medial form. The hamza row has a single form, and the tatweel row repeats one
        // character.
        char[][] table = new char[76][];
        table[0] = new char[2] { 'ء', 'ﺀ' };
        table[1] = new char[3] { 'آ', 'ﺁ', 'ﺂ' };
        table[2] = new char[3] { 'أ', 'ﺃ', 'ﺄ' };
        table[3] = new char[3] { 'ؤ', 'ﺅ', 'ﺆ' };
        table[4] = new char[3] { 'إ', 'ﺇ', 'ﺈ' };
        table[5] = new char[5] { 'ئ', 'ﺉ', 'ﺊ', 'ﺋ', 'ﺌ' };
        table[6] = new char[3] { 'ا', 'ﺍ', 'ﺎ' };
        table[7] = new char[5] { 'ب', 'ﺏ', 'ﺐ', 'ﺑ', 'ﺒ' };
        table[8] = new char[3] { 'ة', 'ﺓ', 'ﺔ' };
        table[9] = new char[5] { 'ت', 'ﺕ', 'ﺖ', 'ﺗ', 'ﺘ' };
        table[10] = new char[5] { 'ث', 'ﺙ', 'ﺚ', 'ﺛ', 'ﺜ' };
        table[11] = new char[5] { 'ج', 'ﺝ', 'ﺞ', 'ﺟ', 'ﺠ' };
        table[12] = new char[5] { 'ح', 'ﺡ', 'ﺢ', 'ﺣ', 'ﺤ' };
        table[13] = new char[5] { 'خ', 'ﺥ', 'ﺦ', 'ﺧ', 'ﺨ' };
        table[14] = new char[3] { 'د', 'ﺩ', 'ﺪ' };
        table[15] = new char[3] { 'ذ', 'ﺫ', 'ﺬ' };
        table[16] = new char[3] { 'ر', 'ﺭ', 'ﺮ' };
        table[17] = new char[3] { 'ز', 'ﺯ', 'ﺰ' };
        table[18] = new char[5] { 'س', 'ﺱ', 'ﺲ', 'ﺳ', 'ﺴ' };
        table[19] = new char[5] { 'ش', 'ﺵ', 'ﺶ', 'ﺷ', 'ﺸ' };
        table[20] = new char[5] { 'ص', 'ﺹ', 'ﺺ', 'ﺻ', 'ﺼ' };
        table[21] = new char[5] { 'ض', 'ﺽ', 'ﺾ', 'ﺿ', 'ﻀ' };
        table[22] = new char[5] { 'ط', 'ﻁ', 'ﻂ', 'ﻃ', 'ﻄ' };
        table[23] = new char[5] { 'ظ', 'ﻅ', 'ﻆ', 'ﻇ', 'ﻈ' };
        table[24] = new char[5] { 'ع', 'ﻉ', 'ﻊ', 'ﻋ', 'ﻌ' };
        table[25] = new char[5] { 'غ', 'ﻍ', 'ﻎ', 'ﻏ', 'ﻐ' };
        table[26] = new char[5] { 'ـ', 'ـ', 'ـ', 'ـ', 'ـ' };
        table[27] = new char[5] { 'ف', 'ﻑ', 'ﻒ', 'ﻓ', 'ﻔ' };
        table[28] = new char[5] { 'ق', 'ﻕ', 'ﻖ', 'ﻗ', 'ﻘ' };
        table[29] = new char[5] { 'ك', 'ﻙ', 'ﻚ', 'ﻛ', 'ﻜ' };
        table[30] = new char[5] { 'ل', 'ﻝ', 'ﻞ', 'ﻟ', 'ﻠ' };
        table[31] = new char[5] { 'م', 'ﻡ', 'ﻢ', 'ﻣ', 'ﻤ' };
        table[32] = new char[5] { 'ن', 'ﻥ', 'ﻦ', 'ﻧ', 'ﻨ' };
        table[33] = new char[5] { 'ه', 'ﻩ', 'ﻪ', 'ﻫ', 'ﻬ' };
        table[34] = new char[3] { 'و', 'ﻭ', 'ﻮ' };
        table[35] = new char[5] { 'ى', 'ﻯ', 'ﻰ', 'ﯨ', 'ﯩ' };
        table[36] = new char[5] { 'ي', 'ﻱ', 'ﻲ', 'ﻳ', 'ﻴ' };
        table[37] = new char[3] { 'ٱ', 'ﭐ', 'ﭑ' };
        table[38] = new char[5] { 'ٹ', 'ﭦ', 'ﭧ', 'ﭨ', 'ﭩ' };
        table[39] = new char[5] { 'ٺ', 'ﭞ', 'ﭟ', 'ﭠ', 'ﭡ' };
        table[40] = new char[5] { 'ٻ', 'ﭒ', 'ﭓ', 'ﭔ', 'ﭕ' };
        table[41] = new char[5] { 'پ', 'ﭖ', 'ﭗ', 'ﭘ', 'ﭙ' };
        table[42] = new char[5] { 'ٿ', 'ﭢ', 'ﭣ', 'ﭤ', 'ﭥ' };
        table[43] = new char[5] { 'ڀ', 'ﭚ', 'ﭛ', 'ﭜ', 'ﭝ' };
        table[44] = new char[5] { 'ڃ', 'ﭶ', 'ﭷ', 'ﭸ', 'ﭹ' };
        table[45] = new char[5] { 'ڄ', 'ﭲ', 'ﭳ', 'ﭴ', 'ﭵ' };
        table[46] = new char[5] { 'چ', 'ﭺ', 'ﭻ', 'ﭼ', 'ﭽ' };
        table[47] = new char[5] { 'ڇ', 'ﭾ', 'ﭿ', 'ﮀ', 'ﮁ' };
        table[48] = new char[3] { 'ڈ', 'ﮈ', 'ﮉ' };
        table[49] = new char[3] { 'ڌ', 'ﮄ', 'ﮅ' };
        table[50] = new char[3] { 'ڍ', 'ﮂ', 'ﮃ' };
        table[51] = new char[3] { 'ڎ', 'ﮆ', 'ﮇ' };
        table[52] = new char[3] { 'ڑ', 'ﮌ', 'ﮍ' };
        table[53] = new char[3] { 'ژ', 'ﮊ', 'ﮋ' };
        table[54] = new char[5] { 'ڤ', 'ﭪ', 'ﭫ', 'ﭬ', 'ﭭ' };
        table[55] = new char[5] { 'ڦ', 'ﭮ', 'ﭯ', 'ﭰ', 'ﭱ' };
        table[56] = new char[5] { 'ک', 'ﮎ', 'ﮏ', 'ﮐ', 'ﮑ' };
        table[57] = new char[5] { 'ڭ', 'ﯓ', 'ﯔ', 'ﯕ', 'ﯖ' };
        table[58] = new char[5] { 'گ', 'ﮒ', 'ﮓ', 'ﮔ', 'ﮕ' };
        table[59] = new char[5] { 'ڱ', 'ﮚ', 'ﮛ', 'ﮜ', 'ﮝ' };
        table[60] = new char[5] { 'ڳ', 'ﮖ', 'ﮗ', 'ﮘ', 'ﮙ' };
        table[61] = new char[3] { 'ں', 'ﮞ', 'ﮟ' };
        table[62] = new char[5] { 'ڻ', 'ﮠ', 'ﮡ', 'ﮢ', 'ﮣ' };
        table[63] = new char[5] { 'ھ', 'ﮪ', 'ﮫ', 'ﮬ', 'ﮭ' };
        table[64] = new char[3] { 'ۀ', 'ﮤ', 'ﮥ' };
        table[65] = new char[5] { 'ہ', 'ﮦ', 'ﮧ', 'ﮨ', 'ﮩ' };
        table[66] = new char[3] { 'ۅ', 'ﯠ', 'ﯡ' };
        table[67] = new char[3] { 'ۆ', 'ﯙ', 'ﯚ' };
        table[68] = new char[3] { 'ۇ', 'ﯗ', 'ﯘ' };
        table[69] = new char[3] { 'ۈ', 'ﯛ', 'ﯜ' };
        table[70] = new char[3] { 'ۉ', 'ﯢ', 'ﯣ' };
        table[71] = new char[3] { 'ۋ', 'ﯞ', 'ﯟ' };
        table[72] = new char[5] { 'ی', 'ﯼ', 'ﯽ', 'ﯾ', 'ﯿ' };
        table[73] = new char[5] { 'ې', 'ﯤ', 'ﯥ', 'ﯦ', 'ﯧ' };
        table[74] = new char[3] { 'ے', 'ﮮ', 'ﮯ' };
        table[75] = new char[3] { 'ۓ', 'ﮰ', 'ﮱ' };
        RunMerger.forms = table;
    }

    /// <summary>
    /// Trimming first makes null, empty and whitespace-only input return false. The ranges cover
    /// the Hebrew and Arabic blocks and both Arabic presentation-form blocks, and one matching
    /// character is enough.
    /// </summary>
    internal static bool ContainsArabic(string value)
    {
        if (value != null && value.Trim().Length > 0)
        {
            string text = value.Trim();
            for (int index = 0; index < text.Length; index++)
            {
                char c = text[index];
                if ((c >= '\u0590' && c <= '\u06ff') || (c >= '\ufb50' && c <= '\ufdff') || (c >= '\ufe70' && c <= '\ufeff'))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Decides on the first decisive character: a slash, an ASCII letter or any non-ASCII character
    /// outside the listed ranges gives false, while a character in the Arabic, Hebrew or U+2100 to
    /// U+27FF ranges gives true. Digits, spaces and other ASCII punctuation are skipped, so "12 ب"
    /// gives true while "12 b" and "123" give false. A null string throws at the foreach.
    /// </summary>
    internal static bool IsArabicText(string s)
    {
        foreach (char c in s)
        {
            if (c == '/')
            {
                return false;
            }

            if ((c >= '\u0600' && c <= '\u06ff') || (c >= '\u0590' && c <= '\u05ff') || (c >= '\u2100' && c <= '\u27ff'))
            {
                return true;
            }

            if (c > '\u007f')
            {
                return false;
            }

            if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z'))
            {
                return false;
            }
        }

        return false;
    }

    /// <summary>
    /// Unlike ContainsArabic, presentation-form characters do not count here.
    /// </summary>
    internal static bool IsArabicChar(char c)
    {
        if (c >= '\u0600' && c <= '\u06ff')
        {
            return true;
        }

        if (c >= '\u0590' && c <= '\u05ff')
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Treats U+064B through U+0655 and U+0670 as marks that CombineChar attaches to the open group
    /// instead of starting a new one.
    /// </summary>
    private static bool IsDiacritic(char c)
    {
        if (c >= '\u064b' && c <= '\u0655')
        {
            return true;
        }

        if (c == '\u0670')
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Maps a letter to form 0 (isolated), 1 (final), 2 (initial) or 3 (medial) by binary search
    /// over forms. The caller must keep form below the row's form count, which ShapeText does by
    /// taking it modulo Step. Characters not found, including diacritics inside the range, come
    /// back unchanged.
    /// </summary>
    private static char GetShapedForm(char c, int form)
    {
        if (c >= '\u0621' && c <= '\u06d3')
        {
            int low = 0;
            int high = RunMerger.forms.Length - 1;
            while (low <= high)
            {
                int middle = (low + high) / 2;
                if (c == RunMerger.forms[middle][0])
                {
                    // form + 1 skips the base letter held in column 0.
                    return RunMerger.forms[middle][form + 1];
                }

                if (c < RunMerger.forms[middle][0])
                {
                    high = middle - 1;
                }
                else
                {
                    low = middle + 1;
                }
            }
        }
        else if (c >= '\ufef5' && c <= '\ufefb')
        {
            // Each lam-alef ligature code is followed directly by its final form, so U+FEFB with
            // form 1 becomes U+FEFC; the Step of 2 set in CombineChar keeps form at 0 or 1.
            return ( char )(c + form);
        }

        return c;
    }

    /// <summary>
    /// Returns 1 for characters that do not join, 2 for letters with only isolated and final forms,
    /// and 4 for dual-joining letters and for U+200D, so a joiner makes its neighbours take joining
    /// forms. Diacritics and the hamza row report 1.
    /// </summary>
    private static int GetFormCount(char c)
    {
        if (c >= '\u0621' && c <= '\u06d3' && !RunMerger.IsDiacritic( c ))
        {
            int low = 0;
            int high = RunMerger.forms.Length - 1;
            while (low <= high)
            {
                int middle = (low + high) / 2;
                if (c == RunMerger.forms[middle][0])
                {
                    return RunMerger.forms[middle].Length - 1;
                }

                if (c < RunMerger.forms[middle][0])
                {
                    high = middle - 1;
                }
                else
                {
                    low = middle + 1;
                }
            }
        }
        else if (c == '\u200d')
        {
            return 4;
        }

        return 1;
    }

    /// <summary>
    /// Tries to merge c into the open group and reports the outcome. 0 means c must start a new
    /// group, and 1 means a diacritic was attached and counted in Depth. 2 means a diacritic was
    /// taken in without being counted, either merged into the base letter or arriving after a vowel
    /// is already held. 3 means lam and an alef form were fused into one ligature.
    /// </summary>
    private static int CombineChar(char c, ParseState state)
    {
        int result = 0;
        if (state.OpenerChar == 0)
        {
            return 0;
        }

        if (RunMerger.IsDiacritic( c ))
        {
            result = 1;
            // Once a vowel is held, any further diacritic other than shadda is not counted in
            // Depth.
            if (state.Vowel != 0 && c != '\u0651')
            {
                result = 2;
            }

            switch (c)
            {
                case '\u0651':
                    // A group holds one shadda only; a second one returns 0 and so opens a group
                    // of its own.
                    if (state.Mark == 0)
                    {
                        state.Mark = '\u0651';
                    }
                    else
                    {
                        result = 0;
                    }

                    break;
                case '\u0655':
                    // Hamza below on a bare alef or on the isolated lam-alef is folded into the
                    // precomposed letter; on any other base it is kept as the group's mark.
                    switch (state.OpenerChar)
                    {
                        case 'ا':
                            state.OpenerChar = 'إ';
                            result = 2;
                            break;
                        case 'ﻻ':
                            state.OpenerChar = 'ﻹ';
                            result = 2;
                            break;
                        default:
                            state.Mark = '\u0655';
                            break;
                    }

                    break;
                case '\u0654':
                    // Hamza above folds alef, lam-alef, waw and the three yeh-like letters into
                    // their precomposed hamza letters; for example, ا followed by U+0654 becomes
                    // أ.
                    switch (state.OpenerChar)
                    {
                        case 'ا':
                            state.OpenerChar = 'أ';
                            result = 2;
                            break;
                        case 'ﻻ':
                            state.OpenerChar = 'ﻷ';
                            result = 2;
                            break;
                        case 'و':
                            state.OpenerChar = 'ؤ';
                            result = 2;
                            break;
                        case 'ى':
                        case 'ي':
                        case 'ی':
                            state.OpenerChar = 'ئ';
                            result = 2;
                            break;
                        default:
                            state.Mark = '\u0654';
                            break;
                    }

                    break;
                case '\u0653':
                    // Maddah combines only with a bare alef, giving آ; for other letters the
                    // group's fields stay as they were.
                    if (state.OpenerChar == 'ا')
                    {
                        state.OpenerChar = 'آ';
                        result = 2;
                    }

                    break;
                default:
                    // Any other mark in the diacritic range is stored as the group's vowel and
                    // replaces an earlier one.
                    state.Vowel = c;
                    break;
            }

            if (result == 1)
            {
                state.Depth += 1;
            }

            return result;
        }

        // A letter after a vowel always starts a new group, so lam, vowel, alef does not form a
        // ligature.
        if (state.Vowel != 0)
        {
            return 0;
        }

        // Lam followed directly by an alef form becomes one lam-alef character, which has only two
        // forms, so Step is set to 2 and the alef is consumed.
        if (state.OpenerChar == 'ل')
        {
            switch (c)
            {
                case 'ا':
                    state.OpenerChar = 'ﻻ';
                    state.Step = 2;
                    result = 3;
                    break;
                case 'أ':
                    state.OpenerChar = 'ﻷ';
                    state.Step = 2;
                    result = 3;
                    break;
                case 'إ':
                    state.OpenerChar = 'ﻹ';
                    state.Step = 2;
                    result = 3;
                    break;
                case 'آ':
                    state.OpenerChar = 'ﻵ';
                    state.Step = 2;
                    result = 3;
                    break;
            }
        }

        return result;
    }

    /// <summary>
    /// Writes a finished group as base, then mark, then vowel, whatever order those arrived in.
    /// With option bit 1 set, the mark and vowel are left out but Depth is still reduced for them.
    /// A group whose OpenerChar is 0 writes nothing.
    /// </summary>
    private static void AppendState(StringBuilder output, ParseState state, int options)
    {
        if (state.OpenerChar == 0)
        {
            return;
        }

        output.Append( state.OpenerChar );
        state.Depth -= 1;
        if (state.Mark != 0)
        {
            if ((options & 1) == 0)
            {
                output.Append( state.Mark );
                state.Depth -= 1;
            }
            else
            {
                state.Depth -= 1;
            }
        }

        if (state.Vowel != 0)
        {
            if ((options & 1) == 0)
            {
                output.Append( state.Vowel );
                state.Depth -= 1;
                return;
            }

            state.Depth -= 1;
        }
    }

    /// <summary>
    /// Compacts text in place: target indexes the last kept character and source the next one read.
    /// Each pair found in an enabled table replaces text[target] and drops text[source]. Bit 4
    /// fuses shadda with an adjacent vowel sign, and bit 8 fuses selected initial or medial letter
    /// pairs; for example, ﻟ then ﻤ becomes ﳌ, and the length falls from 2 to 1. Empty or
    /// one-character text is left as is.
    /// </summary>
    internal static void ApplyLigatures(StringBuilder text, int options)
    {
        int sourceLength = text.Length;
        int length = sourceLength;
        int target = 0;
        int source = 1;
        while (source < sourceLength)
        {
            char ligature = '\0';
            if ((options & 4) != 0)
            {
                switch (text[target])
                {
                    case '\u0651':
                        switch (text[source])
                        {
                            case '\u0650':
                                ligature = 'ﱢ';
                                break;
                            case '\u064e':
                                ligature = 'ﱠ';
                                break;
                            case '\u064f':
                                ligature = 'ﱡ';
                                break;
                            case '\u064c':
                                ligature = 'ﱞ';
                                break;
                            case '\u064d':
                                ligature = 'ﱟ';
                                break;
                        }

                        break;
                    case '\u0650':
                        if (text[source] == '\u0651')
                        {
                            ligature = 'ﱢ';
                        }

                        break;
                    case '\u064e':
                        if (text[source] == '\u0651')
                        {
                            ligature = 'ﱠ';
                        }

                        break;
                    case '\u064f':
                        if (text[source] == '\u0651')
                        {
                            ligature = 'ﱡ';
                        }

                        break;
                }
            }

            if ((options & 8) != 0)
            {
                switch (text[target])
                {
                    case 'ﺑ':
                        switch (text[source])
                        {
                            case 'ﺠ':
                                ligature = 'ﲜ';
                                break;
                            case 'ﺤ':
                                ligature = 'ﲝ';
                                break;
                            case 'ﺨ':
                                ligature = 'ﲞ';
                                break;
                        }

                        break;
                    case 'ﺗ':
                        switch (text[source])
                        {
                            case 'ﺠ':
                                ligature = 'ﲡ';
                                break;
                            case 'ﺤ':
                                ligature = 'ﲢ';
                                break;
                            case 'ﺨ':
                                ligature = 'ﲣ';
                                break;
                        }

                        break;
                    case 'ﻓ':
                        if (text[source] == '\ufef2')
                        {
                            ligature = 'ﰲ';
                        }

                        break;
                    case 'ﻟ':
                        switch (text[source])
                        {
                            case 'ﺞ':
                                ligature = 'ﰿ';
                                break;
                            case 'ﺠ':
                                ligature = 'ﳉ';
                                break;
                            case 'ﺢ':
                                ligature = 'ﱀ';
                                break;
                            case 'ﺤ':
                                ligature = 'ﳊ';
                                break;
                            case 'ﺦ':
                                ligature = 'ﱁ';
                                break;
                            case 'ﺨ':
                                ligature = 'ﳋ';
                                break;
                            case 'ﻢ':
                                ligature = 'ﱂ';
                                break;
                            case 'ﻤ':
                                ligature = 'ﳌ';
                                break;
                        }

                        break;
                    case 'ﻧ':
                        switch (text[source])
                        {
                            case 'ﺠ':
                                ligature = 'ﳒ';
                                break;
                            case 'ﺤ':
                                ligature = 'ﳓ';
                                break;
                            case 'ﺨ':
                                ligature = 'ﳔ';
                                break;
                        }

                        break;
                    case 'ﻨ':
                        switch (text[source])
                        {
                            case 'ﺮ':
                                ligature = 'ﲊ';
                                break;
                            case 'ﺰ':
                                ligature = 'ﲋ';
                                break;
                        }

                        break;
                    case 'ﻣ':
                        switch (text[source])
                        {
                            case 'ﺠ':
                                ligature = 'ﳎ';
                                break;
                            case 'ﺤ':
                                ligature = 'ﳏ';
                                break;
                            case 'ﺨ':
                                ligature = 'ﳐ';
                                break;
                            case 'ﻤ':
                                ligature = 'ﳑ';
                                break;
                        }

                        break;
                }
            }

            // A merged ligature stays at target, so the next character is compared with the
            // ligature itself.
            if (ligature != 0)
            {
                text[target] = ligature;
                length--;
                source++;
            }
            else
            {
                target++;
                text[target] = text[source];
                source++;
            }
        }

        // length dropped by one for each merge; truncating removes the tail left over from
        // shifting.
        text.Length = length;
    }

    /// <summary>
    /// True only for groups with more than two forms, meaning dual-joining letters or a joiner,
    /// which also join to what follows them.
    /// </summary>
    private static bool HasExtendedForms(ParseState state)
    {
        bool result = false;
        if (state.Step > 2)
        {
            result = true;
        }

        return result;
    }

    /// <summary>
    /// Walks the characters once while holding two groups: current, still open for diacritics, and
    /// previous, whose form is already fixed and which is written out when current closes. When a
    /// character cannot merge, current's letter is shaped. It gets 2 (initial) if that next
    /// character joins and 0 otherwise, plus 1 if previous joins forward.
    /// </summary>
    internal static void ShapeText(char[] chars, StringBuilder output, int options)
    {
        int position = 0;
        ParseState previous = new ParseState();
        ParseState current = new ParseState();
        while (position < chars.Length)
        {
            char c = chars[position++];
            int combined = RunMerger.CombineChar( c, current );
            if (combined == 0)
            {
                int formCount = RunMerger.GetFormCount( c );
                int form;
                if (formCount == 1)
                {
                    form = 0;
                }
                else
                {
                    form = 2;
                }

                if (RunMerger.HasExtendedForms( previous ))
                {
                    form++;
                }

                // Taking the value modulo Step keeps the index inside the letter's row. ب between
                // two ب gets 2 + 1 = 3, its medial form, while alef (Step 2) between two ب gets 3
                // mod 2 = 1, its final form, and a character with Step 1 always gets 0.
                form %= current.Step;
                current.OpenerChar = RunMerger.GetShapedForm( current.OpenerChar, form );
                RunMerger.AppendState( output, previous, options );
                // previous now owns the group just shaped; current restarts with c as its base and
                // c's form count as its Step.
                previous = current;
                current = new ParseState();
                current.OpenerChar = c;
                current.Step = formCount;
                current.Depth += 1;
            }
        }

        // The last group has no following character, so it is final when previous joins forward
        // and isolated otherwise; both remaining groups are then flushed in order.
        int lastForm;
        if (RunMerger.HasExtendedForms( previous ))
        {
            lastForm = 1;
        }
        else
        {
            lastForm = 0;
        }

        lastForm %= current.Step;
        current.OpenerChar = RunMerger.GetShapedForm( current.OpenerChar, lastForm );
        RunMerger.AppendState( output, previous, options );
        RunMerger.AppendState( output, current, options );
    }

    /// <summary>
    /// Bit 256 chooses the digit set: clear gives Arabic-Indic digits from U+0660, set gives
    /// extended digits from U+06F0. Mode 32 turns ASCII digits into that set, and 64 turns that set
    /// back into ASCII. Modes 96 and 128 convert ASCII digits only in Arabic context, and 128
    /// starts as if already in it. Other combinations, such as 160, match no case and leave chars
    /// untouched.
    /// </summary>
    internal static void ConvertDigits(char[] chars, int start, int length, int options)
    {
        if ((options & 224) != 0)
        {
            char zero = '0';
            switch (options & 256)
            {
                case 0:
                    zero = '٠';
                    break;
                case 256:
                    zero = '۰';
                    break;
            }

            int mode = options & 224;
            switch (mode)
            {
                case 32:
                {
                    // offset is zero minus '0', so for zero U+0660 the offset is 0x0630, and '5'
                    // (U+0035) becomes U+0665.
                    int offset = zero - 48;
                    for (int index = start; index < start + length; index++)
                    {
                        char c = chars[index];
                        if (c <= '9' && c >= '0')
                        {
                            chars[index] = ( char )(chars[index] + offset);
                        }
                    }

                    break;
                }
                case 64:
                {
                    char nine = ( char )(zero + 9);
                    // Reverse shift; only characters inside the chosen set change, so digits of
                    // the other Arabic set stay as they are.
                    int offset = 48 - zero;
                    for (int index = start; index < start + length; index++)
                    {
                        char c = chars[index];
                        if (c <= nine && c >= zero)
                        {
                            chars[index] = ( char )(chars[index] + offset);
                        }
                    }

                    break;
                }
                case 96:
                    RunMerger.ReplaceDigits( chars, start, length, zero, false );
                    break;
                case 128:
                    RunMerger.ReplaceDigits( chars, start, length, zero, true );
                    break;
            }
        }
    }

    /// <summary>
    /// Shifts ASCII digits only while arabicContext holds. The flag is cleared by characters whose
    /// BidiParagraph.imf class is 0 or 3 and set by class 4, while classes 1 and 2 leave it as is.
    /// Class 8 characters at or below '9' are shifted.
    /// </summary>
    internal static void ReplaceDigits(char[] chars, int start, int length, char zero, bool arabicContext)
    {
        // zero becomes the amount to add to an ASCII digit, for example 0x0630 for the U+0660 set.
        zero = ( char )(zero - 48);
        int end = start + length;
        for (int index = start; index < end; index++)
        {
            char c = chars[index];
            switch (BidiParagraph.imf( c ))
            {
                case 1:
                case 2:
                    break;
                case 0:
                case 3:
                    arabicContext = false;
                    break;
                case 4:
                    arabicContext = true;
                    break;
                case 8:
                    if (!arabicContext || c > '9')
                    {
                        break;
                    }

                    chars[index] = ( char )(c + zero);
                    break;
            }
        }
    }

    /// <summary>
    /// Shapes length characters from start, applies ligatures if bit 4 or 8 is set, and copies the
    /// result into destination at destinationStart, returning the count written. The output is
    /// never longer than the input, since each group writes at most its base, mark and vowel, each
    /// from a separate input character. Array.Copy throws if destination lacks room from
    /// destinationStart.
    /// </summary>
    internal static int ShapeToBuffer(char[] source, int start, int length, char[] destination, int destinationStart, int destinationSize, int options)
    {
        char[] buffer = new char[length];
        // The loop runs backwards, but buffer[i] still receives source[start + i], so the order is
        // kept.
        for (int index = length + start - 1; index >= start; index--)
        {
            buffer[index - start] = source[index];
        }

        StringBuilder stringBuilder = new StringBuilder( length );
        RunMerger.ShapeText( buffer, stringBuilder, options );
        if ((options & 0xC) != 0)
        {
            RunMerger.ApplyLigatures( stringBuilder, options );
        }

        Array.Copy( stringBuilder.ToString().ToCharArray(), 0, destination, destinationStart, stringBuilder.Length );
        return stringBuilder.Length;
    }
}
