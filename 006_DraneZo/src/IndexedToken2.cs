/*
 * Token that keeps an integer index parsed from its text and prints that index back through a
 * decoded template.
 */
using System;

internal sealed class IndexedToken2 : FlaggedTextBase
{
	public override string GetKey()
	{
		return StringDecoder2.GetString(1581198895);
	}

	public int GetIndex()
	{
		return this.index;
	}

	public void SetIndex(int index)
	{
		this.index = index;
	}

	public override int ParseValue(string text)
	{
		// Drops the first two characters and the last one, so text of length n parses the n - 3
		// characters that start at index 2. Substring throws for text shorter than three
		// characters, and int.Parse throws on anything that is not numeric.
		this.index = int.Parse(text.Substring(2, text.Length - 1 - 2));
		return this.index;
	}

	public override void Accept(IGraphicsContext3 context)
	{
	}

	public override string ToString()
	{
		// A decoded placeholder in the decoded template is replaced by the index, and the text of
		// the base bytes is appended only when they are present.
		string text = NumberFormatterBase.DefaultLabel + StringDecoder2.GetString(1581198881).Replace(StringDecoder2.GetString(1580711850), this.index.ToString());
		if (base.GetBytes() != null)
		{
			text += base.GetBytes().ToString();
		}
		return text;
	}

	private int index;
}
