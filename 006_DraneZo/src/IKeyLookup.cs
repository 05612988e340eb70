/*
 * Looks up a key, returning a string paired with an IStringList, and tests a string list against
 * match options.
 */
using System;


#nullable disable
#pragma warning disable CS1591
internal interface IKeyLookup
{
  Tuple<string, IStringList> Lookup(string key, QueryRequest request);

  bool Matches(IStringList values, MatchOptions options);
}
