/*
 * Writes text through a StreamWriter whose line break is chosen by the given style, and counts the
 * characters written. ClearBuffer marks a point in that count, and __ne747a926adcbe58b46c3dc6f
 * returns how many characters were written after the mark. Lengths count characters, not encoded
 * bytes. Commit flushes and closes the writer, so nothing can be written after it.
 */
using System;
using System.IO;

internal sealed class ContentStreamWriter : ITextBuffer
{
	private readonly string newLine;

	private readonly StreamWriter writer;

	/// <summary>
	/// The total length at the last ClearBuffer call, or 0 if it was never called.
	/// </summary>
	private int clearedLength;

	private int length;

	public ContentStreamWriter(Stream stream, DraneZo.LineBreakStyle lineBreakStyle, bool flag = false)
	{
		newLine = GetLineBreak(lineBreakStyle);
		writer = new StreamWriter(stream);
		writer.NewLine = newLine;
		SetLength(0);
	}

	public ContentStreamWriter(Stream stream, bool flag = false)
	{
		newLine = GetLineBreak(DraneZo.LineBreakStyle.Auto);
		writer = new StreamWriter(stream);
		writer.NewLine = newLine;
		SetLength(0);
	}

	public int GetLength()
	{
		return length;
	}

	private void SetLength(int value)
	{
		length = value;
	}

	/// <summary>
	/// For example, with 120 characters written, a ClearBuffer call, and then "abc", this returns
	/// 3.
	/// </summary>
	public int __ne747a926adcbe58b46c3dc6f()
	{
		return GetLength() - clearedLength;
	}

	private string GetLineBreak(DraneZo.LineBreakStyle lineBreakStyle)
	{
		switch (lineBreakStyle)
		{
			case DraneZo.LineBreakStyle.Unix:
				return StringTable5.Lookup(-844753847);
			case DraneZo.LineBreakStyle.Windows:
				return StringTable5.Lookup(-844702103);
			case DraneZo.LineBreakStyle.Auto:
				return Environment.NewLine;
			default:
				// Any style other than the three handled ones throws here, so no writer is
				// created.
				throw new ArgumentOutOfRangeException(StringTable5.Lookup(-844448368), lineBreakStyle, null);
		}
	}

	public void ClearBuffer()
	{
		clearedLength = GetLength();
	}

	public void Flush()
	{
		// Only adds a line break, and only once something has been written; Commit is what pushes
		// data to the stream.
		if (GetLength() == 0)
		{
			return;
		}
		writer.WriteLine();
		SetLength(GetLength() + newLine.Length);
	}

	public void AppendText(string text)
	{
		// The count grows by the text plus the line break, so "ab" with a two-character line break
		// adds 4.
		writer.WriteLine(text);
		SetLength(GetLength() + text.Length);
		SetLength(GetLength() + newLine.Length);
	}

	public void __ne615c8d6406eccdde53b4a9c(string text)
	{
		writer.Write(text);
		SetLength(GetLength() + text.Length);
	}

	public void __ne615c8d6406eccdde53b4a9c(char character)
	{
		writer.Write(character);
		int current = GetLength();
		SetLength(current + 1);
	}

	public void Commit()
	{
		writer.Flush();
		writer.Close();
	}
}
