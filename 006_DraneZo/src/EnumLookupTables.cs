/*
 * Keeps two static read-only dictionaries, one mapping names to xbh values and one mapping xbh
 * values back to names.
 */
using System.Collections.Generic;

internal static class EnumLookupTables
{
  private static readonly IDictionary<string, xbh> ValuesByName;
  private static readonly IDictionary<xbh, string> NamesByValue;
}
