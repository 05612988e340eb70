/*
 * Serializes a list of string, gnt and string triples into one string, optionally using an
 * explicit Encoding.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal interface ITupleSerializer
{
    string Serialize(List<Tuple<string, gnt, string>> entries);

    string Serialize(List<Tuple<string, gnt, string>> entries, Encoding encoding);
}
