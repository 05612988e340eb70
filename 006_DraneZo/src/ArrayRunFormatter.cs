/*
 * Formats an array of numeric values as colon-separated fields and writes a single marker in place
 * of the longest run of zeros. A first pass finds that run. A second pass builds the text in a
 * pooled StringBuilder, which goes back to the pool only after ToString has run.
 */
using System.Text;

internal sealed class ArrayRunFormatter {
    public string FormatSparseArray(SparseData data) {
        int index, position, runStart;
        StringBuilder builder = StringBuilderPool.gowh();
        bool inRun, skipping;
        // bestStart stays -1 unless a zero run of at least two values is found. Because bestLength
        // starts at 1 and the comparison is strict, a tie keeps the earlier run.
        int bestStart = -1;
        int bestLength = 1;
        inRun = false;
        runStart = -1;
        for (index = 0; index < data.eftd().Length; index++) {
            if (inRun) {
                if (data.eftd()[index] != 0) {
                    inRun = false;
                    if (bestLength < index - runStart) {
                        bestLength = index - runStart;
                        bestStart = runStart;
                    }
                }
            } else if (data.eftd()[index] == 0) {
                inRun = true;
                runStart = index;
            }
        }
        // A run that reaches the array end is only closed here: for [1,0,0,2,0,0,0] the trailing
        // run at index 4 (length 3) beats the run at index 1 (length 2).
        if (inRun && bestLength < data.eftd().Length - runStart) {
            bestStart = runStart;
        }
        skipping = false;
        ushort value;
        string marker;
        for (position = 0; position < data.eftd().Length; position++) {
            value = data.eftd()[position];
            // After the marker, zeros are skipped until the first nonzero value clears skipping;
            // the marker is never followed by a ':' separator.
            if (!skipping || value != 0) {
                if (skipping) {
                    skipping = false;
                }
                if (bestStart == position) {
                    marker = position == 0 ? StringTable.gqox(-1695968835) : StringTable.gqox(-1695771298);
                    builder.Append(marker);
                    skipping = true;
                } else {
                    builder.AppendFormat(StringTable.gqox(-1695601440), (object)value);
                    if (position != data.eftd().Length - 1) {
                        builder.Append(':');
                    }
                }
            }
        }
        string result = builder.ToString();
        StringBuilderPool.gowi(builder);
        return result;
    }
}
