/*
 * Converts logical-order text to visual order for display. ReorderText returns one reordered
 * string, and ReorderLines rewrites a list of LabelHolder items into visual-order runs split at
 * spaces and hyphens. Both methods take per-character embedding levels from BidiParagraph and
 * compact runs of characters in fixed code ranges through RunMerger.fmv. They then permute
 * visualOrder with ReverseLevelRuns and ReverseRange and swap characters at odd levels using
 * MirrorPairs. The levels and visualOrder fields are rebuilt on each call, so ApplyMirror,
 * ReverseLevelRuns and ReverseRange need one of the two entry methods to have sized and filled
 * them first.
 */
using System.Collections;

/// <summary>
/// Reorders bidirectional text into visual order.
/// </summary>
internal sealed class BidiReorderer {
    /// <summary>
    /// Allocated per call with the text length; after the compaction loop, index i holds the level
    /// of the i-th kept character, and ApplyMirror and ReverseLevelRuns read it by that index.
    /// </summary>
    private byte[] levels; // embeding levels for BIDI text
    /// <summary>
    /// Starts as the identity 0..n-1 and is only permuted by ReverseRange; its entries index into
    /// the compacted chars array.
    /// </summary>
    private int[] visualOrder; // maps visual positions to logical positions
    /// <summary>
    /// Maps a code unit to its mirrored code unit and is filled once by the static constructor;
    /// keys and values are boxed ints, so a lookup must cast the char to int, because a boxed char
    /// key never equals a boxed int key.
    /// </summary>
    protected static Hashtable MirrorPairs;

    /// <summary>
    /// Pairs are entered both ways, for example 40 maps to 41 and 41 maps to 40, so either member
    /// of such a pair is replaced by the other.
    /// </summary>
    static BidiReorderer() {
        MirrorPairs = new Hashtable();
        MirrorPairs[40] = 41;
        MirrorPairs[41] = 40;
        MirrorPairs[60] = 62;
        MirrorPairs[62] = 60;
        MirrorPairs[91] = 93;
        MirrorPairs[93] = 91;
        MirrorPairs[123] = 125;
        MirrorPairs[125] = 123;
        MirrorPairs[171] = 187;
        MirrorPairs[187] = 171;
        MirrorPairs[8249] = 8250;
        MirrorPairs[8250] = 8249;
        MirrorPairs[8261] = 8262;
        MirrorPairs[8262] = 8261;
        MirrorPairs[8317] = 8318;
        MirrorPairs[8318] = 8317;
        MirrorPairs[8333] = 8334;
        MirrorPairs[8334] = 8333;
        MirrorPairs[8712] = 8715;
        MirrorPairs[8713] = 8716;
        MirrorPairs[8714] = 8717;
        MirrorPairs[8715] = 8712;
        MirrorPairs[8716] = 8713;
        MirrorPairs[8717] = 8714;
        MirrorPairs[8725] = 10741;
        MirrorPairs[8764] = 8765;
        MirrorPairs[8765] = 8764;
        MirrorPairs[8771] = 8909;
        MirrorPairs[8786] = 8787;
        MirrorPairs[8787] = 8786;
        MirrorPairs[8788] = 8789;
        MirrorPairs[8789] = 8788;
        MirrorPairs[8804] = 8805;
        MirrorPairs[8805] = 8804;
        MirrorPairs[8806] = 8807;
        MirrorPairs[8807] = 8806;
        MirrorPairs[8808] = 8809;
        MirrorPairs[8809] = 8808;
        MirrorPairs[8810] = 8811;
        MirrorPairs[8811] = 8810;
        MirrorPairs[8814] = 8815;
        MirrorPairs[8815] = 8814;
        MirrorPairs[8816] = 8817;
        MirrorPairs[8817] = 8816;
        MirrorPairs[8818] = 8819;
        MirrorPairs[8819] = 8818;
        MirrorPairs[8820] = 8821;
        MirrorPairs[8821] = 8820;
        MirrorPairs[8822] = 8823;
        MirrorPairs[8823] = 8822;
        MirrorPairs[8824] = 8825;
        MirrorPairs[8825] = 8824;
        MirrorPairs[8826] = 8827;
        MirrorPairs[8827] = 8826;
        MirrorPairs[8828] = 8829;
        MirrorPairs[8829] = 8828;
        MirrorPairs[8830] = 8831;
        MirrorPairs[8831] = 8830;
        MirrorPairs[8832] = 8833;
        MirrorPairs[8833] = 8832;
        MirrorPairs[8834] = 8835;
        MirrorPairs[8835] = 8834;
        MirrorPairs[8836] = 8837;
        MirrorPairs[8837] = 8836;
        MirrorPairs[8838] = 8839;
        MirrorPairs[8839] = 8838;
        MirrorPairs[8840] = 8841;
        MirrorPairs[8841] = 8840;
        MirrorPairs[8842] = 8843;
        MirrorPairs[8843] = 8842;
        MirrorPairs[8847] = 8848;
        MirrorPairs[8848] = 8847;
        MirrorPairs[8849] = 8850;
        MirrorPairs[8850] = 8849;
        MirrorPairs[8856] = 10680;
        MirrorPairs[8866] = 8867;
        MirrorPairs[8867] = 8866;
        MirrorPairs[8870] = 10974;
        MirrorPairs[8872] = 10980;
        MirrorPairs[8873] = 10979;
        MirrorPairs[8875] = 10981;
        MirrorPairs[8880] = 8881;
        MirrorPairs[8881] = 8880;
        MirrorPairs[8882] = 8883;
        MirrorPairs[8883] = 8882;
        MirrorPairs[8884] = 8885;
        MirrorPairs[8885] = 8884;
        MirrorPairs[8886] = 8887;
        MirrorPairs[8887] = 8886;
        MirrorPairs[8905] = 8906;
        MirrorPairs[8906] = 8905;
        MirrorPairs[8907] = 8908;
        MirrorPairs[8908] = 8907;
        MirrorPairs[8909] = 8771;
        MirrorPairs[8912] = 8913;
        MirrorPairs[8913] = 8912;
        MirrorPairs[8918] = 8919;
        MirrorPairs[8919] = 8918;
        MirrorPairs[8920] = 8921;
        MirrorPairs[8921] = 8920;
        MirrorPairs[8922] = 8923;
        MirrorPairs[8923] = 8922;
        MirrorPairs[8924] = 8925;
        MirrorPairs[8925] = 8924;
        MirrorPairs[8926] = 8927;
        MirrorPairs[8927] = 8926;
        MirrorPairs[8928] = 8929;
        MirrorPairs[8929] = 8928;
        MirrorPairs[8930] = 8931;
        MirrorPairs[8931] = 8930;
        MirrorPairs[8932] = 8933;
        MirrorPairs[8933] = 8932;
        MirrorPairs[8934] = 8935;
        MirrorPairs[8935] = 8934;
        MirrorPairs[8936] = 8937;
        MirrorPairs[8937] = 8936;
        MirrorPairs[8938] = 8939;
        MirrorPairs[8939] = 8938;
        MirrorPairs[8940] = 8941;
        MirrorPairs[8941] = 8940;
        MirrorPairs[8944] = 8945;
        MirrorPairs[8945] = 8944;
        MirrorPairs[8946] = 8954;
        MirrorPairs[8947] = 8955;
        MirrorPairs[8948] = 8956;
        MirrorPairs[8950] = 8957;
        MirrorPairs[8951] = 8958;
        MirrorPairs[8954] = 8946;
        MirrorPairs[8955] = 8947;
        MirrorPairs[8956] = 8948;
        MirrorPairs[8957] = 8950;
        MirrorPairs[8958] = 8951;
        MirrorPairs[8968] = 8969;
        MirrorPairs[8969] = 8968;
        MirrorPairs[8970] = 8971;
        MirrorPairs[8971] = 8970;
        MirrorPairs[9001] = 9002;
        MirrorPairs[9002] = 9001;
        MirrorPairs[10088] = 10089;
        MirrorPairs[10089] = 10088;
        MirrorPairs[10090] = 10091;
        MirrorPairs[10091] = 10090;
        MirrorPairs[10092] = 10093;
        MirrorPairs[10093] = 10092;
        MirrorPairs[10094] = 10095;
        MirrorPairs[10095] = 10094;
        MirrorPairs[10096] = 10097;
        MirrorPairs[10097] = 10096;
        MirrorPairs[10098] = 10099;
        MirrorPairs[10099] = 10098;
        MirrorPairs[10100] = 10101;
        MirrorPairs[10101] = 10100;
        MirrorPairs[10197] = 10198;
        MirrorPairs[10198] = 10197;
        MirrorPairs[10205] = 10206;
        MirrorPairs[10206] = 10205;
        MirrorPairs[10210] = 10211;
        MirrorPairs[10211] = 10210;
        MirrorPairs[10212] = 10213;
        MirrorPairs[10213] = 10212;
        MirrorPairs[10214] = 10215;
        MirrorPairs[10215] = 10214;
        MirrorPairs[10216] = 10217;
        MirrorPairs[10217] = 10216;
        MirrorPairs[10218] = 10219;
        MirrorPairs[10219] = 10218;
        MirrorPairs[10627] = 10628;
        MirrorPairs[10628] = 10627;
        MirrorPairs[10629] = 10630;
        MirrorPairs[10630] = 10629;
        MirrorPairs[10631] = 10632;
        MirrorPairs[10632] = 10631;
        MirrorPairs[10633] = 10634;
        MirrorPairs[10634] = 10633;
        MirrorPairs[10635] = 10636;
        MirrorPairs[10636] = 10635;
        MirrorPairs[10637] = 10640;
        MirrorPairs[10638] = 10639;
        MirrorPairs[10639] = 10638;
        MirrorPairs[10640] = 10637;
        MirrorPairs[10641] = 10642;
        MirrorPairs[10642] = 10641;
        MirrorPairs[10643] = 10644;
        MirrorPairs[10644] = 10643;
        MirrorPairs[10645] = 10646;
        MirrorPairs[10646] = 10645;
        MirrorPairs[10647] = 10648;
        MirrorPairs[10648] = 10647;
        MirrorPairs[10680] = 8856;
        MirrorPairs[10688] = 10689;
        MirrorPairs[10689] = 10688;
        MirrorPairs[10692] = 10693;
        MirrorPairs[10693] = 10692;
        MirrorPairs[10703] = 10704;
        MirrorPairs[10704] = 10703;
        MirrorPairs[10705] = 10706;
        MirrorPairs[10706] = 10705;
        MirrorPairs[10708] = 10709;
        MirrorPairs[10709] = 10708;
        MirrorPairs[10712] = 10713;
        MirrorPairs[10713] = 10712;
        MirrorPairs[10714] = 10715;
        MirrorPairs[10715] = 10714;
        MirrorPairs[10741] = 8725;
        MirrorPairs[10744] = 10745;
        MirrorPairs[10745] = 10744;
        MirrorPairs[10748] = 10749;
        MirrorPairs[10749] = 10748;
        MirrorPairs[10795] = 10796;
        MirrorPairs[10796] = 10795;
        MirrorPairs[10797] = 10798;
        MirrorPairs[10798] = 10797;
        MirrorPairs[10804] = 10805;
        MirrorPairs[10805] = 10804;
        MirrorPairs[10812] = 10813;
        MirrorPairs[10813] = 10812;
        MirrorPairs[10852] = 10853;
        MirrorPairs[10853] = 10852;
        MirrorPairs[10873] = 10874;
        MirrorPairs[10874] = 10873;
        MirrorPairs[10877] = 10878;
        MirrorPairs[10878] = 10877;
        MirrorPairs[10879] = 10880;
        MirrorPairs[10880] = 10879;
        MirrorPairs[10881] = 10882;
        MirrorPairs[10882] = 10881;
        MirrorPairs[10883] = 10884;
        MirrorPairs[10884] = 10883;
        MirrorPairs[10891] = 10892;
        MirrorPairs[10892] = 10891;
        MirrorPairs[10897] = 10898;
        MirrorPairs[10898] = 10897;
        MirrorPairs[10899] = 10900;
        MirrorPairs[10900] = 10899;
        MirrorPairs[10901] = 10902;
        MirrorPairs[10902] = 10901;
        MirrorPairs[10903] = 10904;
        MirrorPairs[10904] = 10903;
        MirrorPairs[10905] = 10906;
        MirrorPairs[10906] = 10905;
        MirrorPairs[10907] = 10908;
        MirrorPairs[10908] = 10907;
        MirrorPairs[10913] = 10914;
        MirrorPairs[10914] = 10913;
        MirrorPairs[10918] = 10919;
        MirrorPairs[10919] = 10918;
        MirrorPairs[10920] = 10921;
        MirrorPairs[10921] = 10920;
        MirrorPairs[10922] = 10923;
        MirrorPairs[10923] = 10922;
        MirrorPairs[10924] = 10925;
        MirrorPairs[10925] = 10924;
        MirrorPairs[10927] = 10928;
        MirrorPairs[10928] = 10927;
        MirrorPairs[10931] = 10932;
        MirrorPairs[10932] = 10931;
        MirrorPairs[10939] = 10940;
        MirrorPairs[10940] = 10939;
        MirrorPairs[10941] = 10942;
        MirrorPairs[10942] = 10941;
        MirrorPairs[10943] = 10944;
        MirrorPairs[10944] = 10943;
        MirrorPairs[10945] = 10946;
        MirrorPairs[10946] = 10945;
        MirrorPairs[10947] = 10948;
        MirrorPairs[10948] = 10947;
        MirrorPairs[10949] = 10950;
        MirrorPairs[10950] = 10949;
        MirrorPairs[10957] = 10958;
        MirrorPairs[10958] = 10957;
        MirrorPairs[10959] = 10960;
        MirrorPairs[10960] = 10959;
        MirrorPairs[10961] = 10962;
        MirrorPairs[10962] = 10961;
        MirrorPairs[10963] = 10964;
        MirrorPairs[10964] = 10963;
        MirrorPairs[10965] = 10966;
        MirrorPairs[10966] = 10965;
        MirrorPairs[10974] = 8870;
        MirrorPairs[10979] = 8873;
        MirrorPairs[10980] = 8872;
        MirrorPairs[10981] = 8875;
        MirrorPairs[10988] = 10989;
        MirrorPairs[10989] = 10988;
        MirrorPairs[10999] = 11000;
        MirrorPairs[11000] = 10999;
        MirrorPairs[11001] = 11002;
        MirrorPairs[11002] = 11001;
        MirrorPairs[12296] = 12297;
        MirrorPairs[12297] = 12296;
        MirrorPairs[12298] = 12299;
        MirrorPairs[12299] = 12298;
        MirrorPairs[12300] = 12301;
        MirrorPairs[12301] = 12300;
        MirrorPairs[12302] = 12303;
        MirrorPairs[12303] = 12302;
        MirrorPairs[12304] = 12305;
        MirrorPairs[12305] = 12304;
        MirrorPairs[12308] = 12309;
        MirrorPairs[12309] = 12308;
        MirrorPairs[12310] = 12311;
        MirrorPairs[12311] = 12310;
        MirrorPairs[12312] = 12313;
        MirrorPairs[12313] = 12312;
        MirrorPairs[12314] = 12315;
        MirrorPairs[12315] = 12314;
        MirrorPairs[65288] = 65289;
        MirrorPairs[65289] = 65288;
        MirrorPairs[65308] = 65310;
        MirrorPairs[65310] = 65308;
        MirrorPairs[65339] = 65341;
        MirrorPairs[65341] = 65339;
        MirrorPairs[65371] = 65373;
        MirrorPairs[65373] = 65371;
        MirrorPairs[65375] = 65376;
        MirrorPairs[65376] = 65375;
        MirrorPairs[65378] = 65379;
        MirrorPairs[65379] = 65378;
    }

    /// <summary>
    /// Puts the text of each label into visual order and splits it into runs
    /// at spaces and hyphens.
    /// </summary>
    /// <param name="labels">labels to be processed; replaced by the resulting runs.</param>
    /// <param name="rightToLeft">if true, paragraph is laid out right-to-left.</param>
    /// <param name="reverse">if true, the resulting runs are reversed.</param>
    internal void ReorderLines(ArrayList labels, bool rightToLeft, bool reverse) {
        // Each label that is not skipped is replaced in the output by its runs and separators,
        // while skipped labels pass through as the same object; labels is only cleared and
        // refilled after the loop, so it is read unchanged while the loop runs.
        char[] chars;
        int index, length, position;
        LabelHolder label;
        int readPos, writePos;
        ArrayList result = new ArrayList();
        for (int labelIndex = 0; labelIndex < labels.Count; labelIndex++) {
            label = (LabelHolder)labels[labelIndex];
            // A label equal to either string-table text, or whose text with leading spaces trimmed
            // equals the second one, or that is empty, is copied to the result without any
            // reordering.
            if (label.Label == StringTable.GetString2(-231421870) || label.Label == StringTable.GetString2(-231431227) || label.Label.TrimStart(new char[] { ' ' }) == StringTable.GetString2(-231431227) || label.Label.Length == 0) {
                result.Add(label);
                continue;
            }
            string text = label.Label;
            chars = text.ToCharArray();
            // Direction 1 requests a right-to-left paragraph and 0 a left-to-right one; imj() is
            // then read as one level per character of the text.
            BidiParagraph paragraph = new BidiParagraph(chars, 0, text.Length, (sbyte)(rightToLeft ? 1 : 0));
            levels = new byte[text.Length];
            visualOrder = new int[text.Length];
            byte[] paragraphLevels = paragraph.imj();
            // Adjusts levels before reordering. A '/' with digits on both sides takes the level of
            // the following digit, so in "12/34" the slash gets the level of '3'. A '-' with a
            // non-digit on either side takes the lower of its neighbours' levels, so neighbours at
            // 2 and 1 give 1. A hyphen at either end of the text, or between two digits, keeps its
            // own level.
            for (index = 0; index < chars.Length; index++) {
                if ('/' == chars[index] && index > 0 && index < chars.Length - 1 && IsDigit(chars[index - 1]) && IsDigit(chars[index + 1])) {
                    paragraphLevels[index] = paragraphLevels[index + 1];
                }
                if ('-' == chars[index] && index > 0 && index < chars.Length - 1) {
                    if (!IsDigit(chars[index - 1]) || !IsDigit(chars[index + 1])) {
                        paragraphLevels[index] = System.Math.Min(paragraphLevels[index - 1], paragraphLevels[index + 1]);
                    }
                }
            }
            // visualOrder starts as the identity, so positions that ReverseLevelRuns never touches
            // stay in logical order.
            length = chars.Length;
            for (position = 0; position < length; position++) {
                levels[position] = paragraphLevels[position];
                visualOrder[position] = position;
            }
            readPos = 0;
            writePos = 0;
            // Compacts chars and levels in place. Each maximal run of characters inside the two
            // checked code ranges is handed to RunMerger.fmv, which writes into chars at writePos
            // and returns how many characters it produced. Every other character is copied down
            // one for one.
            while (readPos < length) {
                char current = chars[readPos];
                if ((current >= 1536 && current <= 1791) || (current >= 0x0590 && current <= 0x05FF)) {
                    int runStart, runLength;
                    runStart = readPos;
                    for (readPos++; readPos < length; readPos++) {
                        char next = chars[readPos];
                        if ((next < 1536 || next > 1791) && (next < 0x0590 || next > 0x05FF)) {
                            break;
                        }
                    }
                    runLength = readPos - runStart;
                    int merged = RunMerger.fmv(chars, runStart, runLength, chars, writePos, runLength, 0);
                    // When the run has not moved, its levels are already in place and only
                    // writePos advances; otherwise one level per produced character is copied from
                    // the run's old position.
                    if (runStart != writePos) {
                        for (int copied = 0; copied < merged; copied++) {
                            levels[writePos++] = levels[runStart++];
                        }
                    } else {
                        writePos = writePos + merged;
                    }
                    // readPos already points past the run, so the shared increment below is
                    // skipped.
                    continue;
                }
                if (readPos != writePos) {
                    chars[writePos] = chars[readPos];
                    levels[writePos] = levels[readPos];
                }
                readPos++;
                writePos++;
            }
            // From here on only the first writePos characters count; anything after them in chars
            // is left over from compaction.
            length = writePos;
            // Builds the visual permutation from the compacted levels, then mirrors characters at
            // odd levels before they are read out in visual order.
            this.ReverseLevelRuns(0, length - 1);
            this.ApplyMirror(chars);
            System.Text.StringBuilder run = new System.Text.StringBuilder();
            // Walks visual positions. Each space or hyphen ends the current run and becomes its
            // own one-character LabelHolder, and code units matched by IsFormattingChar are
            // dropped. For example, "ab cd" at level 0 yields "ab", " ", "cd".
            for (position = 0; position < length; position++) {
                // get the character position in the original string
                int logical = visualOrder[position];
                // get the character
                char current = chars[logical];
                if (current == ' ' || current == '-') {
                    this.FlushRun(run, result, label);
                    LabelHolder separator = new LabelHolder();
                    separator.Label = string.Concat(current);
                    result.Add(separator);
                } else if (!IsFormattingChar(current)) {
                    run.Append(current);
                }
            }
            // Emits any text left after the last separator.
            this.FlushRun(run, result, label);
        }
        // The reversal covers the whole result, including labels that were passed through
        // unchanged.
        if (reverse) {
            result.Reverse();
        }
        labels.Clear();
        labels.AddRange(result);
    }

    /// <summary>
    /// Only ASCII '0' to '9' count, so other digit characters do not trigger the slash or hyphen
    /// level changes.
    /// </summary>
    private static bool IsDigit(char e) {
        return e >= '0' && e <= '9';
    }

    /// <summary>
    /// Code units matched here never reach a run in ReorderLines; ReorderText does not call this
    /// and keeps them.
    /// </summary>
    private static bool IsFormattingChar(char e) {
        if ((e >= 8234 && e <= 8238) || (e >= 8294 && e <= 8297) || e == 8206 || e == 8207) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Does nothing for an empty run, so a leading separator or two separators in a row add no
    /// empty label; otherwise it emits a new LabelHolder with the run text and clears the builder
    /// for the next run.
    /// </summary>
    private void FlushRun(System.Text.StringBuilder run, ArrayList result, LabelHolder label) {
        if (run.Length <= 0) {
            return;
        }
        string text = (run.ToString());
        LabelHolder item = new LabelHolder();
        item.Label = text;
        result.Add(item);
        run.Remove(0, run.Length);
    }

    /// <summary>
    /// Returns the visual-order string for one paragraph without splitting it. Unlike ReorderLines,
    /// it also merges runs in 0x2100–0x27BF, keeps formatting characters and drops trailing
    /// characters at or below ' '.
    /// </summary>
    internal string ReorderText(string text, bool rightToLeft) {
        int readPos, writePos;
        char[] chars = text.ToCharArray();
        int length, position;
        char current;
        int runStart, runLength;
        System.Text.StringBuilder output;
        BidiParagraph paragraph = new BidiParagraph(chars, 0, text.Length, (sbyte)(rightToLeft ? 1 : 0));
        levels = new byte[text.Length];
        visualOrder = new int[text.Length];
        byte[] paragraphLevels = paragraph.imj();
        // The length is the index of the last character above ' ' plus one. For example, "ab  "
        // gives 1 + 1 = 2, and an empty or all-whitespace string gives -1 + 1 = 0, so the loop
        // below copies nothing.
        length = this.SkipWhitespaceBackward(chars, 0, chars.Length - 1) + 1;
        for (position = 0; position < length; position++) {
            levels[position] = paragraphLevels[position];
            visualOrder[position] = position;
        }
        readPos = 0;
        writePos = 0;
        while (readPos < length) {
            current = chars[readPos];
            // Same compaction as in ReorderLines, with a third code range also treated as part of
            // a run.
            if ((current >= 1536 && current <= 1791) || (current >= 0x0590 && current <= 0x05FF) || (current >= 0x2100 && current <= 0x27BF)) {
                runStart = readPos;
                for (readPos++; readPos < length; readPos++) {
                    char next = chars[readPos];
                    if ((next < 1536 || next > 1791) && (next < 0x0590 || next > 0x05FF) && (next < 0x2100 || next > 0x27BF)) {
                        break;
                    }
                }
                runLength = readPos - runStart;
                int merged;
                merged = RunMerger.fmv(chars, runStart, runLength, chars, writePos, runLength, 0);
                if (runStart != writePos) {
                    for (int copied = 0; copied < merged; copied++) {
                        levels[writePos++] = levels[runStart++];
                    }
                } else {
                    writePos = writePos + merged;
                }
                continue;
            }
            if (readPos != writePos) {
                chars[writePos] = chars[readPos];
                levels[writePos] = levels[readPos];
            }
            readPos++;
            writePos++;
        }
        length = writePos;
        // Skips reordering when nothing is left; for empty text, levels has no element 0 for
        // ReverseLevelRuns to read.
        if (length > 0) {
            this.ReverseLevelRuns(0, length - 1);
        }
        output = new System.Text.StringBuilder();
        this.ApplyMirror(chars);
        // Only the first length visual positions are emitted, so trimmed trailing whitespace and
        // compaction leftovers never appear in the output.
        for (position = 0; position < length; position++) {
            // get the character position in the original string
            int logical = visualOrder[position];
            // get the character
            char visual = ((char)chars[logical]);
            output.Append(visual);
        }
        return output.ToString();
    }

    /// <summary>
    /// Scans from end down to start and returns the index of the last character that is not
    /// whitespace, or start - 1 when every character in the range is whitespace.
    /// </summary>
    public int SkipWhitespaceBackward(char[] chars, int start, int end) {
        int position;
        for (position = end; position >= start; position--) {
            // character to classify
            char current = ((char)chars[position]);
            if (!IsWhitespace(current)) {
                break;
            }
        }
        return position;
    }

    /// <summary>
    /// Every code unit up to and including the space counts, so tab and newline are whitespace,
    /// while space characters above ' ' are not.
    /// </summary>
    public static bool IsWhitespace(char e) {
        return e <= ' ';
    }

    // change brackets and alike symbols inside odd embedding levels
    // into their mirrored equivalents - check string '(abc [DEF]
    // ghi <jkl>)' inside strong right-to-left text.
    public void ApplyMirror(char[] chars) {
        // Walks the whole chars array rather than only the compacted length and reads levels at
        // the same index; both callers allocate levels with the same length as chars.
        for (int position = 0; position < chars.Length; position++) {
            if ((levels[position] & 1) == 1) {
                // do mirrorring only for if depth is an odd number = 1.
                if (MirrorPairs.Contains((int)(chars[position]))) {
                    // Values are also boxed ints, so each is unboxed to int before being narrowed
                    // to char.
                    int mirrored = (int)(MirrorPairs[(int)(chars[position])]);
                    chars[position] = (char)mirrored;
                }
            }
        }
    }

    /// <summary>
    /// Permutes visualOrder over the inclusive range start..end: from the highest level down to the
    /// lowest odd level, every maximal run at or above the current level is reversed. Levels are
    /// only read here.
    /// </summary>
    internal void ReverseLevelRuns(int start, int end) {
        // code block setting up the max and min runlevel variables.
        byte highest = levels[start];
        int runStart;
        byte level;
        int runEnd;
        byte lowest = highest;
        int position;
        byte allLevels = highest;
        byte anyLevels = highest;
        // Tracks the highest and lowest levels plus the AND and OR of all levels; bit 0 of the AND
        // is set only if every level is odd, and bit 0 of the OR is set if any level is.
        for (position = start + 1; position <= end; position++) {
            level = levels[position];
            if (level > highest) {
                highest = level;
            } else if (level < lowest) {
                lowest = level;
            }
            allLevels &= level;
            anyLevels |= level;
        }
        // When every level is even, the order stays logical.
        if ((anyLevels & 1) == 0) {
            return;
        }
        // When every level is odd, one reversal of the whole range is enough; end + 1 is passed
        // because ReverseRange takes an exclusive end.
        if ((allLevels & 1) == 1) {
            this.ReverseRange(start, end + 1);
            return;
        }
        // Raising lowest to the next odd value means even levels never get a pass of their own.
        // For example, levels [0,1,1,2,0] give highest 2 and lowest 1: the level-2 pass reverses
        // index 3 alone, the level-1 pass reverses indices 1..3, and visualOrder becomes
        // [0,3,2,1,4].
        lowest |= 1;
        while (highest >= lowest) {
            // find the segment of text with a level value greater
            // than or equal to the current values.
            runStart = start;
            while (runStart <= end) {
                if (levels[runStart] >= highest) {
                    break;
                }
                runStart++;
            }
            while (runStart <= end) {
                // runEnd stops at the first lower level or at end + 1 and is exclusive, matching
                // ReverseRange.
                runEnd = runStart + 1;
                while (runEnd <= end) {
                    if (levels[runEnd] < highest) {
                        break;
                    }
                    runEnd++;
                }
                this.ReverseRange(runStart, runEnd);
                // runEnd is either past the range or at a lower level, so the search for the next
                // run starts after it.
                runStart = runEnd + 1;
                while (runStart <= end) {
                    if (levels[runStart] >= highest) {
                        break;
                    }
                    runStart++;
                }
            }
            highest--;
        }
    }

    /// <summary>
    /// Reverses visualOrder in the half-open range [start, end) by swapping from both ends. For
    /// example, (1, 4) computes middle 2, swaps indices 1 and 3 and leaves 2 in place; an empty or
    /// one-element range swaps nothing.
    /// </summary>
    internal void ReverseRange(int start, int end) {
        int middle;
        middle = (start + end) / 2;
        end--;
        while (start < middle) {
            int temp = visualOrder[start];
            visualOrder[start] = visualOrder[end];
            visualOrder[end] = temp;
            start++;
            end--;
        }
    }
}
