/// <summary>
/// Tries ValueConverter5 first and falls back to the given parser only when that result is NaN.
/// </summary>
internal sealed class NumberParser3 {
	public static double ParseDouble(string text, ILocaleNumberParser parser) {
		double value = ValueConverter5.ParseDoubleOrNaN(text);
		if (!double.IsNaN(value)) {
			return value;
		}
		return parser.ParseDouble(text);
	}
}
