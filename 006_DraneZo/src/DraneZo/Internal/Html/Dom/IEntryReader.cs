/*
 * Reads entries from a Stream, given a count, returning them as a List<Item>.
 */
using System.Collections.Generic;
using System.IO;

namespace DraneZo.Internal.Html.Dom
{
	internal interface IEntryReader
	{
		System.Collections.Generic.List<Item> ReadEntries(System.IO.Stream stream, int count);
	}
}
