/*
 * Holds an integer index, -1 until set or parsed. When dispatched, it selects the primary target
 * for index 0 and the secondary target for index 1.
 */
using System;

internal sealed class IndexCommand : ValueBase3
{
	private int index = -1;

	public IndexCommand() : base()
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetCommandName()
	{
		return StringTable5.Lookup(-844201737);
	}

	public int ReadIndex()
	{
		return index;
	}

	public void SetIndex(int value)
	{
		index = value;
	}

	public override int ParseIndex(string text)
	{
		// Drops the first two characters and the last one before parsing. For example "xy12z"
		// gives Substring(2, 2) = "12", so index becomes 12; non-numeric text makes int.Parse
		// throw.
		index = int.Parse(text.Substring(2, text.Length - 1 - 2));
		return 0;
	}

	public override void Dispatch(RenderContext2 stream)
	{
		// Any other index, including the initial -1, leaves the stream untouched.
		if (index == 0)
		{
			stream.SelectPrimary();
		}
		else if (index == 1)
		{
			stream.SelectSecondary();
		}
	}

	public override string ToString()
	{
		string prefix = ValueBase3.Prefix;
		string template = StringTable5.Lookup(-844201731);
		string placeholder = StringTable5.Lookup(-844751025);
		return prefix + template.Replace(placeholder, index.ToString());
	}
}
