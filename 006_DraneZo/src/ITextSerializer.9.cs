/*
 * Serializes a list of string, rfg, string triples to a string; one overload takes an explicit
 * Encoding.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Text;
using DraneZo;

internal interface ITextSerializer
{
    string Serialize(System.Collections.Generic.List<System.Tuple<string, rfg, string>> entries);
    string Serialize(System.Collections.Generic.List<System.Tuple<string, rfg, string>> entries, System.Text.Encoding encoding);
}
