/*
 * Serializes hyphenation tuples of string, ScopeOwner and string to one string, optionally with an
 * Encoding.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal interface IStringSerializer
{
    string Serialize(List<Tuple<string, ScopeOwner, string>> hyphenations);

    string Serialize(List<Tuple<string, ScopeOwner, string>> hyphenations, Encoding encoding);
}
