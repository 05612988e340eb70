/*
 * Serializes a JsonValue tree to a StreamWriter. Write dispatches on Type, and objects and arrays
 * recurse with the indent lengthened by baseIndent at each level. A non-empty indent turns on line
 * breaks, and notCoded wraps attribute names in quotes; otherwise names are written exactly as
 * stored.
 */
using Aspose.Cells.Internal.Porting;
using System.IO;
using System.Text;

namespace Aspose.Cells.Json
{
	internal class JsonWriter
	{
		private StreamWriter writer;

		private string baseIndent;

		private bool isFormat;

		private bool notCoded;

		internal JsonWriter(StreamWriter writer, string indent, bool notCoded)
		{
			this.baseIndent = indent;
			this.isFormat = !string.IsNullOrEmpty(indent);
			this.writer = writer;
			this.notCoded = notCoded;
		}

		/// <summary>
		/// Quotes str and escapes backspace, tab, newline, carriage return, quote, slash and
		/// backslash, so a/b"c becomes "a\/b\"c"; other chars pass through unchanged.
		/// </summary>
		internal static string ToJsonStringValue(string str)
		{
			var sb = new StringBuilder(str.Length + 2);
			sb.Append("\"");
			char[] array = str.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				switch (array[i])
				{
					case '\b':
						sb.Append('\\');
						sb.Append('b');
						break;
					case '\t':
						sb.Append('\\');
						sb.Append('t');
						break;
					case '\n':
						sb.Append('\\');
						sb.Append('n');
						break;
					case '\r':
						sb.Append('\\');
						sb.Append('r');
						break;
					case '"':
						sb.Append('\\');
						sb.Append(array[i]);
						break;
					case '/':
						sb.Append('\\');
						sb.Append(array[i]);
						break;
					case '\\':
						sb.Append('\\');
						sb.Append(array[i]);
						break;
					default:
						sb.Append(array[i]);
						break;
				}
			}
			sb.Append("\"");
			return sb.ToString();
		}

		internal void Write(JsonValue jsonValue, string indent)
		{
			switch (jsonValue.Type)
			{
				case JsonValueType.IsString:
					{
						JsonString jsonString = (JsonString)jsonValue;
						// Raw strings skip quoting and escaping.
						this.writer.Write(jsonString._IsNotString ? jsonString._Value : JsonWriter.ToJsonStringValue(jsonString._Value));
						return;
					}

				case JsonValueType.IsNumber:
					this.writer.Write(PalFormatter.DoubleToStrG(((JsonNumber)jsonValue)._Value));
					return;

				case JsonValueType.IsBoolean:
					this.writer.Write((((JsonBoolean)jsonValue)._value == true) ? "true" : "false");
					return;

				case JsonValueType.IsObject:
					this.Write((JsonObject)jsonValue, indent);
					return;

				case JsonValueType.IsArray:
					this.Write((JsonArray)jsonValue, indent);
					return;
			}
		}

		/// <summary>
		/// When formatting, each attribute starts a new line at indent, and the closing brace gets
		/// its own line. Every attribute but the last is followed by a comma. Names are not
		/// escaped.
		/// </summary>
		private void Write(JsonObject jsonObject, string indent)
		{
			int num = 0;
			this.writer.Write('{');
			while (true)
			{
				if (num >= jsonObject._attrs.Count)
				{
					break;
				}
				if (this.isFormat)
				{
					this.writer.WriteLine();
					this.writer.Write(indent);
				}
				JsonObjectAttribute jsonObjectAttribute = jsonObject._attrs[num];
				JsonValue val = jsonObjectAttribute._value;
				string str = jsonObjectAttribute._name;
				if (this.notCoded)
				{
					str = "\"" + str + "\"";
				}
				this.writer.Write(str);
				this.writer.Write(':');
				this.Write(val, this.isFormat ? (this.baseIndent + indent) : null);
				if (num != jsonObject._attrs.Count - 1)
				{
					this.writer.Write(',');
				}
				num++;
			}
			if (this.isFormat)
			{
				this.writer.WriteLine();
				this.writer.Write(indent);
			}
			this.writer.Write('}');
		}

		/// <summary>
		/// Items stay on one line; only the closing bracket moves to a new line when formatting, so
		/// [1,2 is followed by a line break, indent and ].
		/// </summary>
		private void Write(JsonArray jsonArray, string indent)
		{
			int num = 0;
			this.writer.Write('[');
			while (num < jsonArray._Value.Count)
			{
				this.Write(jsonArray._Value[num], this.isFormat ? (this.baseIndent + indent) : null);
				if (num != jsonArray._Value.Count - 1)
				{
					this.writer.Write(',');
				}
				num++;
			}
			if (this.isFormat)
			{
				this.writer.WriteLine();
				this.writer.Write(indent);
			}
			this.writer.Write(']');
		}
	}
}
