/*
 * Collects lines, dropping null and empty ones, and joins them with a newline after each, so an
 * empty buffer gives an empty string.
 */
using System.Collections;
using System.Text;

internal sealed class LineBuffer
{
	private ArrayList lines = new ArrayList();

	internal void AddLine(string header)
	{
		if (header != null && header.Length > 0)
		{
			lines.Add(header);
		}
	}

	internal ArrayList GetLines()
	{
		return lines;
	}

	internal string ToText()
	{
		StringBuilder stringBuilder = new StringBuilder(100);
		for (int i = 0; i < lines.Count; i++)
		{
			string value = (string)lines[i];
			stringBuilder.Append(value).Append('\n');
		}
		return stringBuilder.ToString();
	}
}
