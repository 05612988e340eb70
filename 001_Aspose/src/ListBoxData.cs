/*
 * List box control data that keeps its items in an ArrayList.
 */
using System.Collections;

internal sealed class ListBoxData : FormControl
{
	internal ArrayList Items;

	public ListBoxData()
	{
		this.auia = StringTable.xjd(-301320749);
	}
}
