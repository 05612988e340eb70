/*
 * Keeps a string only if it exactly matches one of two decoded names, using a case-sensitive
 * List.Contains. Null stays null, and any other value becomes the cache's default value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal sealed class NameFilter : NotifyingCache<string>
{
    static readonly List<string> Props;
    static NameFilter()
    {
        Props = new List<string>();
        Props.Add(StringDecoder2.GetString(1580350191));
        Props.Add(StringDecoder2.GetString(1580350207));
    }
    internal override string Normalize(string element)
    {
        if (element == null)
            return null;

        var index = Props.Contains(element);
        if (index)
            return element;

        return GetDefaultValue();
    }
}
