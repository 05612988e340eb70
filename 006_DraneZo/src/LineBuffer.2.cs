/*
 * Collects text entries in order and writes them into a StringBuilder, one AppendLine call per
 * stored entry.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal class LineBuffer
{
	protected readonly List<string> Lines;

	private bool trailingNewline;

	internal LineBuffer()
	{
		Lines = new List<string>();
	}

	internal bool HasTrailingNewline()
	{
		return trailingNewline;
	}

	internal void SetTrailingNewline(bool value)
	{
		trailingNewline = value;
	}

	internal bool ContainsLine(string line)
	{
		return Lines.Contains(line);
	}

	/// <summary>
	/// With addNewLine, the newline is stored as its own entry, so WriteTo emits it as an
	/// Environment.NewLine followed by another line break.
	/// </summary>
	internal void AppendLine2(string line, bool addNewLine)
	{
		Lines.Add(line);
		if (addNewLine)
		{
			Lines.Add(Environment.NewLine);
		}
	}

	/// <summary>
	/// Insert throws ArgumentOutOfRangeException when index exceeds the entry count.
	/// </summary>
	internal void InsertLine(int index, string line, bool addNewLine)
	{
		Lines.Insert(index, line);
		if (addNewLine)
		{
			Lines.Insert(index + 1, Environment.NewLine);
		}
	}

	internal void AppendBuffer(LineBuffer other)
	{
		Lines.AddRange(other.Lines);
	}

	internal void AppendSection(string header, LineBuffer section)
	{
		AppendLine2(header, addNewLine: false);
		AppendBuffer(section);
	}

	internal void Clear()
	{
		Lines.Clear();
	}

	internal virtual void WriteTo(StringBuilder builder)
	{
		string text = null;
		foreach (string item in Lines)
		{
			text = item;
			builder.AppendLine(text);
		}
		// When the flag is set, the literal text "false" is written as one final line.
		if (trailingNewline)
		{
			builder.AppendLine("false");
		}
	}
}
