/*
 * Resolves a key against a data source into a name paired with strings, and tests a set of strings
 * against a node.
 */
using System;

internal interface IPairResolver
{
    Tuple<string, IStringCollection> ResolvePair(string key, DataSource source);
    bool Matches(IStringCollection values, IDocumentNode3 node);
}
