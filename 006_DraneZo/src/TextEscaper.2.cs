/*
 * Escapes a string into a pooled StringBuilder. Characters below 0x7F other than '=' are copied as
 * they are. '=' is written as its code through a StringTable5 format, and each character from 0x7F
 * up as one formatted entry per byte.
 */
using System.Text;

internal static class TextEscaper {
	public static string EncodeQuotedPrintable(string A_0) {
		StringBuilder stringBuilder = StringBuilderPool.funb();
		char[] array = A_0.ToCharArray();
		foreach (char c in array) {
			if (c == '=') {
				stringBuilder.Append(string.Format(StringTable5.Lookup(-845069292), (byte)c));
			} else if (c < '\u007f') {
				stringBuilder.Append(c);
			} else {
				byte[] bytes = EncodingFactory.bgyt().GetBytes(new char[1] { c });
				foreach (byte b in bytes) {
					stringBuilder.Append(string.Format(StringTable5.Lookup(-845069292), b));
				}
			}
		}
		// The builder goes back to the pool only after its text has been copied out.
		string result = stringBuilder.ToString();
		StringBuilderPool.func(stringBuilder);
		return result;
	}
}
