/*
 * Forwards a document and its string, value, string entries to a delegate fetched from
 * TypeRegistry7 under the int key type, returning that delegate's disposable result.
 */
using System;
using System.Collections.Generic;

internal static class ResourceFactory4
{
	public static IDisposable InvokeFactory(DomDocument document, List<Tuple<string, EntryValue2, string>> entries)
	{
		return TypeRegistry7<Func<DomDocument, List<Tuple<string, EntryValue2, string>>, IDisposable>>.Get<int>()(document, entries);
	}
}
