using System;
using System.Text.RegularExpressions;

internal sealed class NumberListParser2 {
	/// <summary>
	/// Parse a string value into decimal value array.
	/// </summary>
	/// <param name="strNums">Decimal value string.</param>
	/// <returns>Decimal value array</returns>
	public static int[] ParseInts(string strNums, string foldString) {
		// Null or empty input gives null, not an empty array.
		if (string.IsNullOrEmpty(strNums)) return null;

		// Without a separator the whole string is parsed as one int and throws if it is not a
		// number.
		if (string.IsNullOrEmpty(foldString)) return new[] {int.Parse(strNums)};

		// The separator is a regex pattern, so "." or "|" must be escaped. A trailing separator
		// leaves an empty last piece, and int.Parse then throws.
		var valsSplit = Regex.Split(strNums, foldString);

		var len = valsSplit.Length;
		if (len == 0) return null;

		var result = new int[len];
		for (var i = 0; i < len; i++)
			result[i] = int.Parse(valsSplit[i]);

		return result;
	}

	/// <summary>
	/// Parse a string value into double value array.
	/// </summary>
	/// <param name="strNums">Double value string.</param>
	/// <returns>Double value array</returns>
	public static double[] ParseDoubles(string strNums, string foldString) {
		if (string.IsNullOrEmpty(strNums)) return null;

		// Uses NumberStyles.Any with the shared culture, so the thousands and decimal marks follow
		// that culture.
		if (string.IsNullOrEmpty(foldString)) return new[] { Double.Parse(strNums, System.Globalization.NumberStyles.Any, CurrencyCulture.GetInstance().GetCulture()) };

		var valsSplit = Regex.Split(strNums, foldString);

		var len = valsSplit.Length;
		if (len == 0) return null;

		var result = new double[len];
		for (var i = 0; i < len; i++)
			result[i] = Double.Parse(valsSplit[i], System.Globalization.NumberStyles.Any, CurrencyCulture.GetInstance().GetCulture());

		return result;
	}
}
