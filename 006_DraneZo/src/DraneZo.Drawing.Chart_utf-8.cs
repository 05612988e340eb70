internal sealed class NullCharSanitizer : ConverterBase3 {
	/// <summary>
	/// Replaces every null character with U+FFFD before parsing. A null string throws.
	/// </summary>
	private static ParsedValue Sanitize(string s) {
		s = s.Replace('\0', '�');
		return ParsedValue.Create(s);
	}
}
