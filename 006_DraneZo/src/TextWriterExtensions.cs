/*
 * TextWriter helpers that write named values through format strings from the string table. Numbers
 * and matrix elements pass through IntFormat, and line joins and caps are turned into fixed
 * keywords before writing.
 */
using System.Drawing.Drawing2D;
using System.IO;

internal static class TextWriterExtensions
{
	public static void WriteString(this TextWriter writer, string name, string value)
	{
		writer.Write(StringTable.bjbg(391485754), name, value);
	}

	public static void WriteNumber(this TextWriter writer, string name, float value)
	{
		// The number is turned into text by IntFormat and then written like any string value.
		writer.WriteString(name, IntFormat.axow(value));
	}

	public static void WriteJoinedValue(this TextWriter writer, string prefix, string value, bool lineBreak)
	{
		// A null or empty prefix writes the value alone; otherwise prefix, separator and value are
		// joined.
		writer.Write(StringTable.bjbg(391354379), string.IsNullOrEmpty(prefix) ? value : (prefix + StringTable.bjbg(391515368) + value));
		if (lineBreak)
		{
			writer.WriteLineBreak();
		}
	}

	public static void WriteEndTag(this TextWriter writer)
	{
		writer.Write(StringTable.bjbg(391515380));
	}

	public static void WriteLineBreak(this TextWriter writer)
	{
		writer.Write(StringTable.bjbg(391564713));
	}

	public static void WriteJoinedPair(this TextWriter writer, string prefix, string value)
	{
		writer.Write(StringTable.bjbg(391354374), string.IsNullOrEmpty(prefix) ? value : (prefix + StringTable.bjbg(391515368) + value));
	}

	public static void WriteMatrix(this TextWriter writer, string name, Matrix matrix)
	{
		float[] elements = matrix.Elements;
		// Matrix.Elements gives m11, m12, m21, m22, dx, dy in that order, filling the six format
		// slots.
		writer.WriteString(name, string.Format(StringTable.bjbg(391354387), IntFormat.axox(elements[0]), IntFormat.axox(elements[1]), IntFormat.axox(elements[2]), IntFormat.axox(elements[3]), IntFormat.axox(elements[4]), IntFormat.axox(elements[5])));
	}

	public static void WriteLineJoin(this TextWriter writer, string name, LineJoin lineJoin)
	{
		string value = string.Empty;
		switch (lineJoin)
		{
		case LineJoin.Bevel:
			value = StringTable.bjbg(391277668);
			break;
		case LineJoin.MiterClipped:
			value = StringTable.bjbg(391282882);
			break;
		case LineJoin.Round:
			value = StringTable.bjbg(391277663);
			break;
		// Miter and any other unlisted join share this default keyword.
		default:
			value = StringTable.bjbg(391277968);
			break;
		}
		writer.WriteString(name, value);
	}

	public static void WriteLineCap(this TextWriter writer, string name, LineCap lineCap)
	{
		// Each anchor cap shares its base cap's keyword; Flat, Triangle and other caps take the
		// default.
		string content = lineCap switch
		{
			LineCap.Square => StringTable.bjbg(391277675), 
			LineCap.SquareAnchor => StringTable.bjbg(391277675), 
			LineCap.Round => StringTable.bjbg(391354421), 
			LineCap.RoundAnchor => StringTable.bjbg(391354421), 
			_ => StringTable.bjbg(391277957), 
		};
		writer.WriteString(name, content);
	}
}
