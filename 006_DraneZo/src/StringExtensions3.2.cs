/*
 * Returns the character at index, or '\0' when out of range.
 */
using global::System;
internal static class StringExtensions3 {
	internal static char SafeCharAt(this String text, int index) {
		return (index >= 0) & (index < text.Length) ? text[index] : '\0';
	}
}
