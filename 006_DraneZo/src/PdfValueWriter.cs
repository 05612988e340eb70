/*
 * Adds typed helpers to ValueWriter2, each writing one keyed entry: a four-number array, a number,
 * a date, plain text, or strings and string arrays. Strings and string arrays are first passed
 * through Context.GetOrAddEntry, so what gets written is whatever entry that shared context
 * returns for the text.
 */
using System;

internal sealed class PdfValueWriter : ValueWriter2
{
	public void WriteBox(double x1, double y1, double x2, double y2)
	{
		// The four coordinates are written in argument order as one list; WriteBounds2 and
		// WriteQuad use the same shape under different keys.
		double[] value = new double[4] { x1, y1, x2, y2 };
		WriteList(StringDecoder2.GetString(1580232159), value);
	}

	public void WriteBounds2(double x1, double y1, double x2, double y2)
	{
		double[] value = new double[4] { x1, y1, x2, y2 };
		WriteList(StringDecoder2.GetString(1580232172), value);
	}

	public void WriteQuad(double x1, double y1, double x2, double y2)
	{
		double[] value = new double[4] { x1, y1, x2, y2 };
		WriteList(StringDecoder2.GetString(1580232162), value);
	}

	public void WriteEncodedText(string text)
	{
		// The text itself is not written. Context.GetOrAddEntry maps it to an entry, and that
		// entry becomes the value.
		Write(StringDecoder2.GetString(1580249440), Context.GetOrAddEntry(text));
	}

	public void WriteEncodedName(string text)
	{
		Write(StringDecoder2.GetString(1580232177), Context.GetOrAddEntry(text));
	}

	public void WriteArray(string[] items)
	{
		object[] value = null;
		// The NamedRange array from the context is widened to object[] so WriteList can accept it.
		NamedRange[] obj = Context.GetOrAddEntry(items);
		value = obj;
		WriteList(StringDecoder2.GetString(1580727562), value);
	}

	public void WriteNumber(double number)
	{
		Write(StringDecoder2.GetString(1580232069), number);
	}

	public void WriteEncodedKey(string text)
	{
		Write(StringDecoder2.GetString(1580232095), Context.GetOrAddEntry(text));
	}

	public void WriteNames(string[] items)
	{
		object[] value = null;
		NamedRange[] obj = Context.GetOrAddEntry(items);
		value = obj;
		WriteList(StringDecoder2.GetString(1580232083), value);
	}

	public void WriteEncodedValue(string text)
	{
		Write(StringDecoder2.GetString(1580446593), Context.GetOrAddEntry(text));
	}

	public void WriteEncodedLabel(string text)
	{
		Write(StringDecoder2.GetString(1580232102), Context.GetOrAddEntry(text));
	}

	public void WriteDate(DateTime date)
	{
		Write(StringDecoder2.GetString(1580232118), date);
	}

	public void WriteInteger(int number)
	{
		Write(StringDecoder2.GetString(1580231747), number);
	}

	public void WriteText2(string text)
	{
		Write(StringDecoder2.GetString(1580231791), text);
	}

	public void WriteReal(double number)
	{
		Write(StringDecoder2.GetString(1580231782), number);
	}

	public void WriteEncodedTag(string text)
	{
		Write(StringDecoder2.GetString(1580231801), Context.GetOrAddEntry(text));
	}
}
