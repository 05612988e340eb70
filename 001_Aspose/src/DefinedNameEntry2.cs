/*
 * Holds a title, subtitle, note and an untyped list of entries, which starts empty.
 */
using System.Collections;

internal sealed class DefinedNameEntry2
{
	internal string Title;
	internal string Subtitle;
	internal string Note;
	internal ArrayList Entries = new ArrayList();

	public DefinedNameEntry2()
	{
	}
}
