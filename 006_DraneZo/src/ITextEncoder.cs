/*
 * Encodes a list of three-part entries into one string, optionally with a given Encoding.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal interface ITextEncoder
{
    string Encode(List<Tuple<string, EntryValue2, string>> entries);
    string Encode(List<Tuple<string, EntryValue2, string>> entries, Encoding encoding);
}
