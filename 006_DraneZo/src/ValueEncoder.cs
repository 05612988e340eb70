/*
 * Formats a sequence of 16-bit segments as colon-separated text and replaces the longest run of
 * zero segments with one separator string. A first pass finds that run, and a second pass writes
 * the segments, skipping the run's zeros.
 */
using System.Text;

internal sealed class ValueEncoder {
    public string FormatSegments(UShortSequence sequence) {
        StringBuilder stringBuilder = StringBuilderPool.funb();
        int longestStart = -1;
        // Because this starts at 1, a run needs at least two zeros to be compressed, and the
        // strict comparison keeps the earliest of equally long runs.
        int longestLength = 1;
        bool inZeroRun = false;
        int runStart = -1;
        for (int i = 0; i < sequence.atgm().Length; i++) {
            if (inZeroRun) {
                if (sequence.atgm()[i] != 0) {
                    inZeroRun = false;
                    if (longestLength < i - runStart) {
                        longestLength = i - runStart;
                        longestStart = runStart;
                    }
                }
            } else if (sequence.atgm()[i] == 0) {
                inZeroRun = true;
                runStart = i;
            }
        }
        // A run that reaches the end is closed here. Example: for 1,0,0,0,2, longestStart is 1, so
        // the output is segment 0 formatted, a colon, the separator string, then segment 4.
        if (inZeroRun && longestLength < sequence.atgm().Length - runStart) {
            longestStart = runStart;
        }
        bool skippingZeros = false;
        for (int j = 0; j < sequence.atgm().Length; j++) {
            ushort segment = sequence.atgm()[j];
            if (skippingZeros && 0 == (int)segment) {
                continue;
            }
            if (skippingZeros) {
                skippingZeros = false;
            }
            if (longestStart == j) {
                // A run at index 0 gets a different lookup string from a run further in.
                string value = ((j == 0) ? StringTable5.Lookup(-844949637) : StringTable5.Lookup(-844756051));
                stringBuilder.Append(value);
                skippingZeros = true;
                continue;
            }
            stringBuilder.AppendFormat(StringTable5.Lookup(-844775943), segment);
            if (j != sequence.atgm().Length - 1) {
                stringBuilder.Append(':');
            }
        }
        string result = stringBuilder.ToString();
        // The builder goes back to the pool only after ToString has copied its text.
        StringBuilderPool.func(stringBuilder);
        return result;
    }
}
