/*
 * Collects TextRun objects as a list while mirroring their text in a StringBuilder, with a lazily
 * cached string copy. Every mutator of the builder clears isCached, so the next GetText rebuilds
 * cachedText; SetText refreshes both at once instead. AddRun also counts runs whose jok is
 * non-null.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

internal sealed class TextRunBuffer : List<TextRun>
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool isCached = false;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private StringBuilder buffer = new StringBuilder();

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int paragraphCount = 0;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string cachedText = string.Empty;

	internal string GetText()
	{
		if (!isCached)
		{
			isCached = true;
			cachedText = buffer.ToString();
		}
		return cachedText;
	}

	internal void SetText(string text)
	{
		buffer = new StringBuilder(text);
		cachedText = text;
		isCached = true;
	}

	internal string GetNullText()
	{
		return null;
	}

	internal bool IsEmpty()
	{
		return string.IsNullOrEmpty(GetText());
	}

	internal bool IsBlank()
	{
		return string.IsNullOrEmpty(GetText().Trim());
	}

	internal int GetLength()
	{
		return buffer.Length;
	}

	/// <summary>
	/// Needs a non-empty buffer; with length zero the index is -1 and the StringBuilder indexer
	/// throws.
	/// </summary>
	internal char GetLastChar()
	{
		return buffer[buffer.Length - 1];
	}

	internal bool IsWellFormed()
	{
		return DataConversionHelper.IsNumericString(GetText());
	}

	internal bool EndsWithNewline()
	{
		return buffer.Length > 0 && GetLastChar() == '\n';
	}

	internal bool EndsWithSpace()
	{
		return buffer.Length > 0 && GetLastChar() == ' ';
	}

	internal bool StartsWithSpace()
	{
		return buffer.Length > 0 && buffer[0] == ' ';
	}

	/// <summary>
	/// Clears the runs, the count and the builder; isCached may stay true, which still yields the
	/// emptied cachedText.
	/// </summary>
	public void Reset()
	{
		Clear();
		paragraphCount = 0;
		buffer.Remove(0, buffer.Length);
		cachedText = string.Empty;
	}

	public int GetParagraphCount()
	{
		return paragraphCount;
	}

	internal void ClearBuffer()
	{
		buffer.Remove(0, buffer.Length);
		isCached = false;
	}

	internal void InsertText(string text)
	{
		buffer.Insert(0, text);
		isCached = false;
	}

	/// <summary>
	/// Appends only when the text has a non-whitespace character, so calls on blank text add
	/// nothing and return false.
	/// </summary>
	internal bool AppendNewline()
	{
		if (!string.IsNullOrEmpty(GetText().Trim()))
		{
			buffer.Append('\n');
			isCached = false;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Puts text at the start of the last line: empty content is replaced outright, and with no
	/// newline the text is prefixed. For "ab\ncd" and "X", the result is "ab", the table string,
	/// then "Xcd", because the last newline is dropped and the table string takes its place.
	/// </summary>
	internal void ReplaceLastLine(string text)
	{
		if (string.IsNullOrEmpty(GetText()))
		{
			buffer = new StringBuilder(text);
			isCached = false;
			return;
		}
		int num = GetText().LastIndexOf('\n');
		if (num == -1)
		{
			buffer.Insert(0, text);
			isCached = false;
			return;
		}
		string head = GetText().Substring(0, num) + StringTable.GetString2(-231431227);
		string s = text + GetText().Substring(num + 1);
		buffer = new StringBuilder(head);
		buffer.Append(s);
		isCached = false;
	}

	internal void AppendIndent(int count)
	{
		for (int i = 0; i < count; i++)
		{
			buffer.Append(' ');
		}
		isCached = false;
	}

	public void AddRun(TextRun run)
	{
		Add(run);
		buffer.Append(run.jol);
		isCached = false;
		if (run.jok != null)
		{
			paragraphCount++;
		}
	}

	public void OnRunAdded(TextRun run)
	{
	}

	public void AppendText(string text)
	{
		GetParagraphCount();
		buffer.Append(text);
		isCached = false;
	}
}
