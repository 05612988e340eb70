/*
 * A read-only text buffer over an in-memory string paired with an encoding. NUL characters are
 * replaced once at construction, so every accessor reads the replaced text. Length, indexing and
 * ranges all count that stored string.
 */
using System;
using System.Text;

internal sealed class StringTextBuffer : TextBuffer
{
	private readonly Encoding contentEncoding;

	private readonly string content;

	public StringTextBuffer(string text, Encoding encoding)
	{
		// The replacement swaps one char for one char, so lengths and indexes stay aligned with
		// the input text.
		content = text.Replace('\0', '�');
		contentEncoding = encoding;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Encoding GetEncoding()
	{
		return contentEncoding;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int Length()
	{
		return content.Length;
	}

	public override char this[int index]
	{
		get
		{
			return content[index];
		}
	}

	public override void CopyChars(int sourceIndex, char[] destination, int destinationIndex, int count)
	{
		content.CopyTo(sourceIndex, destination, destinationIndex, count);
	}

	public override string GetText(IndexRange range)
	{
		int num = range.GetEnd();
		// Only the end is checked here; a bad start or length is left for Substring to reject.
		if (num > content.Length)
		{
			throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580254664));
		}
		if (range.GetStart() == 0)
		{
			int num2 = range.GetLength();
			if (num2 == Length())
			{
				return content;
			}
		}
		return content.Substring(range.GetStart(), range.GetLength());
	}
}
