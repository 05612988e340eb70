/*
 * Picks a formatter by the integer in a line's first field and formats the whole field array with
 * it.
 */
using System;

internal sealed class LineFormatter
{
	internal ItemCollection2 Formatters = new ItemCollection2();

	internal LineFormatter()
	{
	}

	public string FormatLine(string[] c)
	{
		int index = int.Parse(c[0].Trim());
		return this.Formatters[index].audj(c);
	}
}
