/*
 * Field holder whose FirstIndex, LastIndex and SelectedIndex start at -1 and whose Entries and
 * Notes lists start empty.
 */
using System.Collections;

internal sealed class LayoutState
{
	public LayoutState()
	{
	}

	internal int FirstIndex = -1;

	internal int LastIndex = -1;

	internal double MinValue;

	internal double MaxValue;

	internal bool HasMinimum;

	internal bool HasMaximum;

	internal ArrayList Entries = new ArrayList();

	internal ArrayList Notes = new ArrayList();

	internal int SelectedIndex = -1;

	internal string Label;
}
