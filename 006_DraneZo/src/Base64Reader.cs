/*
 * Encodes a byte range to Base64 once and hands it out in pieces of at most 76 characters.
 * JoinBase64Lines reads pieces until the position reaches the end, putting the separator only
 * between pieces.
 */
using System;
using System.Text;

internal sealed class Base64Reader
{
	private readonly string encoded;

	private int position;

	public Base64Reader(byte[] inArray, int offset, int length)
	{
		encoded = Convert.ToBase64String(inArray, offset, length);
	}

	public string NextChunk()
	{
		int length = checked(Math.Min(76, encoded.Length - position));
		string result = encoded.Substring(position, length);
		position = checked(position + length);
		return result;
	}

	public bool IsAtEnd()
	{
		return (position >= encoded.Length) ? true : false;
	}

	public static string JoinBase64Lines(byte[] bytes, string lineSeparator)
	{
		Base64Reader reader = new Base64Reader(bytes, 0, bytes.Length);
		StringBuilder stringBuilder = new StringBuilder();
		// An empty array still appends one empty piece, so the result is empty and has no
		// separator.
		while (true)
		{
			stringBuilder.Append(reader.NextChunk());
			if (reader.IsAtEnd())
			{
				break;
			}
			stringBuilder.Append(lineSeparator);
		}
		return stringBuilder.ToString();
	}
}
