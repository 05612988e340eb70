/*
 * Holds four text properties and two untyped lists, all left unset.
 */
using System.Collections;

internal sealed class EntryInfo
{
	internal string Title;

	internal string Author;

	internal string Subject;

	internal string Keywords;

	internal ArrayList Items;

	internal ArrayList Extras;

	public EntryInfo()
	{
	}
}
