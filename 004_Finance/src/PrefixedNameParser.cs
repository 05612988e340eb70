/*
 * Splits a qualified name at its first colon into prefix and local name, and turns an empty
 * namespace into null.
 */
using System;

internal sealed class PrefixedNameParser
{
	public PrefixedNameParser()
	{
	}

	public static void ParsePrefixedName(string qualifiedName, ref string namespaceUri, out string prefix, out string localName)
	{
		if (string.IsNullOrEmpty(namespaceUri))
		{
			namespaceUri = null;
		}
		int colon = qualifiedName.IndexOf(':');
		// The condition needs the colon past index 0. Thus ":a" keeps no prefix and the whole
		// string as local name, while "x:y:z" gives prefix x and local y:z.
		if (colon > 0)
		{
			prefix = qualifiedName.Substring(0, colon);
			localName = qualifiedName.Substring(colon + 1);
			return;
		}
		prefix = null;
		localName = qualifiedName;
	}
}
