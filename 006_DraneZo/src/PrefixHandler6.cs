using System;
using System.Collections.Generic;

internal sealed class PrefixHandler6 : LocalizedParser
{
  /// <summary>
  /// Order matters: FindPrefix returns the first entry that matches, so a longer prefix that begins
  /// with a shorter one must come first.
  /// </summary>
  private static readonly string[] Prefixes = new string[2]
  {
    StringDecoder2.GetString(1579453493),
    StringDecoder2.GetString(1579453639)
  };

  /// <summary>
  /// Returns null when no prefix matches. The comparison uses StartsWith(string), which is
  /// culture-sensitive.
  /// </summary>
  public static string FindPrefix(string text)
  {
    foreach (string prefix in PrefixHandler6.Prefixes)
    {
      if (text.StartsWith(prefix))
        return prefix;
    }
    return (string) null;
  }

  public override bool CanParse(string text)
  {
    return PrefixHandler6.FindPrefix(text) != null;
  }

  /// <summary>
  /// Assumes CanParse already returned true; otherwise prefix is null and prefix.Length throws.
  /// </summary>
  public override ParseResult Parse(string text)
  {
    string prefix = PrefixHandler6.FindPrefix(text);
    string s = text.Substring(prefix.Length);
    List<string> stringList = (List<string>) null;
    List<List<string>> vals = new List<List<string>>();
    // Argument groups are read until an empty group comes back, so the last entry in vals is
    // always that empty group.
    do
    {
      stringList = this.Source.ReadArguments(ref s, (int?) null);
      vals.Add(stringList);
    }
    while (stringList.Count > 0);
    // Only the second prefix registers a scope. It needs at least three groups, the last being the
    // empty terminator, so vals[0] and vals[1] are real groups and vals[2] may be the empty one.
    if (text.StartsWith(StringDecoder2.GetString(1579453639)))
    {
      if (vals.Count < 3)
        throw new ArgumentException(StringDecoder2.GetString(1579453677));
      this.Source.Register(vals[0][0], new ResourceScope4(this.Source, this.Context, vals[1], vals[2]));
    }
    this.ParseRemainder(s.TrimStart());
    return (ParseResult) null;
  }

  /// <summary>
  /// Dictionary.Add throws if another parser has already claimed the same prefix.
  /// </summary>
  internal override void RegisterPrefixes(Dictionary<string, LocalizedParser> parsers)
  {
    foreach (string prefix in PrefixHandler6.Prefixes)
      parsers.Add(prefix, (LocalizedParser) this);
  }
}
