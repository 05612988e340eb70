/*
 * Writes one text rule: a header string from the table, then properties for the font name, a
 * source built around the Base64 form of the font bytes, and two values chosen by the Bold and
 * Italic flags, closed with a brace. Each property goes on its own line as name:value; using the
 * owner's line break.
 */
using System;
using System.Text;

internal sealed class FontFaceRule : ShapeRecordBase
{
	private string fontName;
	private System.Drawing.FontStyle fontStyle;
	private byte[] fontData;

	internal FontFaceRule(StyleContext context, string name, System.Drawing.FontStyle style, byte[] data) : base(context)
	{
		fontName = name;
		fontStyle = style;
		fontData = data;
	}

	internal override void WriteRecord(XmlStreamWriter writer)
	{
		writer.WriteRawString(BuildRule());
	}

	private string BuildRule()
	{
		string data = Convert.ToBase64String(fontData);
		// The capacity reserves the Base64 length plus 300 characters; 3000 font bytes give 4000
		// Base64 characters and a capacity of 4300.
		StringBuilder sb = new StringBuilder(data.Length + 300);
		sb.Append(StringTable.Get(-301264239));
		AppendProperty(StringTable.Get(-301256206), ColorConverter.ToCssText(fontName), sb);
		StringBuilder source = new StringBuilder(StringTable.Get(-301286400));
		source.Append(data).Append(StringTable.Get(-301286317));
		AppendProperty(StringTable.Get(-301426371), source.ToString(), sb);
		// The weight and style values each fall back to the same table string when their flag is
		// not set.
		AppendProperty(StringTable.Get(-301256168), (fontStyle & System.Drawing.FontStyle.Bold) != 0 ? StringTable.Get(-301265937) : StringTable.Get(-301354286), sb);
		AppendProperty(StringTable.Get(-301256134), (fontStyle & System.Drawing.FontStyle.Italic) != 0 ? StringTable.Get(-301255798) : StringTable.Get(-301354286), sb);
		sb.Append(Owner.GetLineBreak());
		sb.Append('}');
		sb.Append(Owner.GetLineBreak());
		return sb.ToString();
	}

	private void AppendProperty(string name, string value, StringBuilder sb)
	{
		// Each property starts with a line break and ends with a semicolon, so the closing brace
		// in BuildRule lands on its own line.
		sb.Append(Owner.GetLineBreak());
		sb.Append(name);
		sb.Append(':');
		sb.Append(value);
		sb.Append(';');
	}
}
