/*
 * Serialises a text field by escaping it and passing the result to the writer. The text may first
 * go through the value's converter. Escape then turns characters outside printable ASCII into
 * backslash codes, re-encoding the whole string when any character exceeds 0xFF.
 */
using System;
using System.Runtime.Serialization;

internal sealed class Serializer : Serializable2
{
	protected sealed class StringSerializer : xwh
	{
		private static string Escape(string value)
		{
			if (value == null)
			{
				return null;
			}
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			char[] chars = value.ToCharArray();
			foreach (char c in chars)
			{
				// A single character above 0xFF switches the whole string to big-endian UTF-16
				// bytes, one char per byte, after a resolved marker. For example, 'Ω' becomes 0x03
				// and 0xA9, and both are escaped below.
				if (c > 'ÿ')
				{
					byte[] bytes = System.Text.Encoding.BigEndianUnicode.GetBytes(value);
					chars = Array.ConvertAll(bytes, b => (char)b);
					stringBuilder.Append(StringResolver.biuy(-1442530718));
					break;
				}
			}
			string lastCode = null;
			char lastChar = '\0';
			foreach (char current in chars)
			{
				if (current < ' ' || current > '\u007f')
				{
					// A repeated identical character reuses the previous code instead of calling
					// CharCodes.glir again.
					string code = ((lastCode != null && lastChar == current) ? lastCode : CharCodes.glir(current));
					lastCode = code;
					lastChar = current;
					stringBuilder.Append('\\').Append(code);
				}
				else
				{
					stringBuilder.Append(current);
				}
			}
			return stringBuilder.ToString();
		}

		public override long __n45aaccca9a610072a8a9a5ae(Writer writer, Field field, bool reserve)
		{
			try
			{
				long result = 0L;
				Serializable2 value = (Serializable2)(object)field;
				// Returns the writer position read before writing only when reserve is set, and 0
				// otherwise.
				if (reserve)
				{
					long position = writer.__n2ec495f19a249238571160e5();
					result = position;
				}
				bool useConverter = Flags2.fsan(writer.__n4e980e4d0cf8db3850dd44e7());
				System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
				string text = value.__nfb10e30be8b144d76197ca62();
				// The converter is used only when the writer flags enable it and the value's
				// converter reports true. Otherwise the raw text is escaped.
				string escaped = ((!useConverter || !value.__n351f736cd49488fbdbea6037().__n50f46eee6d7458843a161d43()) ? Escape(text) : Escape(value.__n351f736cd49488fbdbea6037().__n0aaba2797dacb2988b71f5ad(text, (Field)value)));
				stringBuilder.Append(escaped);
				writer.__nd5a611c5bd5cb157102f069a(stringBuilder.ToString());
				return result;
			}
			catch (InvalidCastException ex)
			{
				throw new SerializationException(ex.Message);
			}
		}
	}
}
