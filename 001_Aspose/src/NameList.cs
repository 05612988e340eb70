/*
 * A name plus a list of strings that starts empty.
 */
using System.Collections.Generic;

internal sealed class NameList
{
	internal string Name;

	internal List<string> Items;

	internal NameList()
	{
		Items = new List<string>();
	}
}
