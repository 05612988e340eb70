/*
 * Builds a string from a list of string–segment–string triples, with an optional text encoding.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal interface ITextComposer
{
    string Compose(List<Tuple<string, TextSegment2, string>> namespacePairs);

    string Compose(List<Tuple<string, TextSegment2, string>> namespacePairs, Encoding encoding);
}
