/*
 * Formats 16-bit values as colon-separated text, replacing the longest run of zeros with one
 * decoded marker.
 */
using System.Text;

internal sealed class RunFormatter {
	public string FormatZeroRuns(ShortArrayKey key) {
		int index;
		int position;
		int runStart;
		StringBuilder builder = StringBuilderPool.Rent();
		bool inRun;
		bool skipping;
		int bestStart = -1;
		// A run needs at least two zeros to beat the starting length of 1, and the strict
		// comparison keeps the earliest of equally long runs.
		int bestLength = 1;
		inRun = false;
		runStart = -1;
		for (index = 0; index < key.GetValue().Length; index++) {
			if (inRun) {
				if (key.GetValue()[index] != 0) {
					inRun = false;
					if (bestLength < index - runStart) {
						bestLength = index - runStart;
						bestStart = runStart;
					}
				}
			} else if (key.GetValue()[index] == 0) {
				inRun = true;
				runStart = index;
			}
		}

		// A run reaching the end meets no closing nonzero value inside the loop, so it is checked
		// here.
		if (inRun && bestLength < key.GetValue().Length - runStart) {
			bestStart = runStart;
		}

		skipping = false;
		ushort value;
		string marker;
		for (position = 0; position < key.GetValue().Length; position++) {
			value = key.GetValue()[position];
			if (!skipping || value != 0) {
				if (skipping) {
					skipping = false;
				}

				// For 1,0,0,2,0,0,0,3 the run at index 4 wins: 1, 0, 0 and 2 each get a colon,
				// then the marker follows, then 3 ends the text.
				if (bestStart == position) {
					marker = position == 0 ? StringDecoder2.GetString(1580383550) : StringDecoder2.GetString(1580706436);
					builder.Append(marker);
					skipping = true;
				} else {
					builder.AppendFormat(StringDecoder2.GetString(1580473118), value);
					if (position != key.GetValue().Length - 1) {
						builder.Append(':');
					}
				}
			}
		}

		string result = builder.ToString();
		StringBuilderPool.Return(builder);
		return result;
	}
}
