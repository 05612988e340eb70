/*
 * Builds a fixed table of line patterns once, in the static constructor. Each entry is a list of
 * alternating dash and gap lengths, and callers pick a pattern by its index in the shared
 * ArrowSpecs list. Entries 0 to 2 are empty lists. From entry 3 on, a few pattern shapes repeat
 * with 4-unit gaps, then with 2-unit gaps, and then with 6-unit gaps and longer dashes.
 */
using System.Collections.Generic;

/// <summary>
/// Dash and gap lengths of the line patterns, one list per pattern
/// </summary>
internal sealed class ArrowSpecTable {
	private static double Gap;
	private static double ShortGap;
	private static double WideGap;
	private static double Dot;
	private static double Dash;
	private static double LongDash;
	private static double ShortDash;
	private static double ExtraLongDash;
	private static double TinyDash;
	/// <summary>
	/// The order of the Add calls below fixes which index names which pattern, so inserting an
	/// entry shifts every later index. There are 24 entries, indexes 0 to 23.
	/// </summary>
	public static List<List<double>> ArrowSpecs;

	static ArrowSpecTable() {
		Gap = 4d;
		ShortGap = 2d;
		WideGap = 6d;
		Dot = 1d;
		Dash = 8d;
		LongDash = 12d;
		ShortDash = 4d;
		ExtraLongDash = 20d;
		TinyDash = 2d;
		List<List<double>> specs = new List<List<double>>();
		// Indexes 0, 1 and 2 get empty lists, so they hold no dash lengths at all.
		specs.Add(new List<double>());
		specs.Add(new List<double>());
		specs.Add(new List<double>());
		// Index 3 is {1, 4}. Index 4 is {8, 4, 1, 4}: an 8-unit dash, a 4-unit gap, a 1-unit dot
		// and a 4-unit gap, repeated.
		specs.Add(new List<double> { Dot, Gap });
		specs.Add(new List<double> { Dash, Gap, Dot, Gap });
		specs.Add(new List<double> { Dash, Gap, Dot, Gap, Dot, Gap });
		specs.Add(new List<double> { Dash, Gap, Dash, Gap, Dot, Gap });
		specs.Add(new List<double> { LongDash, Gap, ShortDash, Gap });
		specs.Add(new List<double> { LongDash, Gap, ShortDash, Gap, ShortDash, Gap });
		// Indexes 9 to 15 use 2-unit gaps. Indexes 16 to 22 use 6-unit gaps. Index 23 is {2, 2}.
		specs.Add(new List<double> { ShortDash, ShortGap });
		specs.Add(new List<double> { Dot, ShortGap });
		specs.Add(new List<double> { ShortDash, ShortGap, Dot, ShortGap });
		specs.Add(new List<double> { ShortDash, ShortGap, Dot, ShortGap, Dot, ShortGap });
		specs.Add(new List<double> { ShortDash, ShortGap, ShortDash, ShortGap, Dot, ShortGap });
		specs.Add(new List<double> { Dash, ShortGap, ShortDash, ShortGap });
		specs.Add(new List<double> { Dash, ShortGap, ShortDash, ShortGap, ShortDash, ShortGap });
		specs.Add(new List<double> { LongDash, WideGap });
		specs.Add(new List<double> { Dot, WideGap });
		specs.Add(new List<double> { LongDash, WideGap, Dot, WideGap });
		specs.Add(new List<double> { LongDash, WideGap, Dot, WideGap, Dot, WideGap });
		specs.Add(new List<double> { LongDash, WideGap, LongDash, WideGap, Dot, WideGap });
		specs.Add(new List<double> { ExtraLongDash, WideGap, Dash, WideGap });
		specs.Add(new List<double> { ExtraLongDash, WideGap, Dash, WideGap, Dash, WideGap });
		specs.Add(new List<double> { TinyDash, ShortGap });
		ArrowSpecs = specs;
	}
}
