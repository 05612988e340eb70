/*
 * Splits a string at each '.' into pieces handed out one at a time; position becomes -1 after the
 * last piece.
 */
using System;
internal sealed class DottedNameTokenizer
{
	private readonly string source;

	private int position;

	public DottedNameTokenizer(string path)
	{
		source = path ?? throw new ArgumentNullException("path");
		position = 0;
	}

	public bool HasMoreTokens()
	{
		return position != -1;
	}

	public string NextToken()
	{
		if (position == -1)
		{
			return null;
		}
		// Empty pieces are kept: "a..b" yields "a", "", "b", and "a." yields "a" then "".
		int dotIndex = source.IndexOf('.', position);
		if (dotIndex == -1)
		{
			string lastToken = source.Substring(position);
			position = -1;
			return lastToken;
		}
		string token = source.Substring(position, dotIndex - position);
		position = dotIndex + 1;
		return token;
	}
}
