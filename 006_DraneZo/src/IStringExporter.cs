/*
 * Declares serialization of string, item and string triples, optionally with a given encoding.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal interface IStringExporter
{
    string Serialize(List<Tuple<string, KeyValueItem, string>> items);
    string Serialize(List<Tuple<string, KeyValueItem, string>> items, Encoding encoding);
}
