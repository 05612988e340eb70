/// <summary>
/// Deduplicates objects while the base rewriter walks a node graph. MapTarget hashes each
/// qualifying target and redirects it to an earlier object with the same hash, provided that object
/// also matches by properties. Hashes are SHA-512 over stream bytes and over a canonical text of
/// sorted dictionary keys, array items and scalar values, recursing at most ten levels. Mode 1
/// hashes a stream's bytes only and is cached per object id; mode 2 also folds in the stream's
/// dictionary. Each mode keeps its first object per hash in its own table, and resolvedById records
/// every redirect, which callers read through GetResolvedById.
/// </summary>
internal sealed class NodeResolver3 : ReferenceRewriter
{
  private bool expandNested;
  private DefaultValueDictionary<string, IChannelState> primaryMatches = new DefaultValueDictionary<string, IChannelState>();
  private DefaultValueDictionary<string, IChannelState> secondaryMatches = new DefaultValueDictionary<string, IChannelState>();
  private DefaultValueDictionary<int, IChannelState> resolvedById = new DefaultValueDictionary<int, IChannelState>();
  private DefaultValueDictionary<int, string> hashCache = new DefaultValueDictionary<int, string>();
  public NodeResolver3()
  {
  }
  public bool GetExpandNested()
  {
    return expandNested;
  }
  public void SetExpandNested(bool value)
  {
    expandNested = value;
  }
  protected override bool ShouldRewriteEntry(INamedValueMap dictionary, string key)
  {
    if (!base.ShouldRewriteEntry(dictionary, key))
    {
      return false;
    }
    // Unless expandNested is set, one specific key is also excluded from rewriting, on top of the
    // base rule.
    if (!GetExpandNested())
    {
      return key != StringDecoder2.GetString(1580249440);
    }
    return true;
  }
  private static char ToHexDigit(byte value)
  {
    // Maps 0 to 9 to '0' to '9' and 10 to 15 to 'A' to 'F'. For example, byte 0xA3 yields 'A' then
    // '3'.
    if (value <= 9)
    {
      return (char)(48 + value);
    }
    return (char)(65 + value - 10);
  }
  private string ToHashHex(byte[] data)
  {
    System.Text.StringBuilder builder = new System.Text.StringBuilder(data.Length);
    ToHashHex(data, builder);
    return builder.ToString();
  }
  private void ToHashHex(byte[] data, System.Text.StringBuilder output)
  {
    byte[] hash;
    using (System.Security.Cryptography.SHA512 sha512 = System.Security.Cryptography.SHA512.Create())
      hash = sha512.ComputeHash(data);
    // Each of the 64 hash bytes becomes two uppercase hex digits, so one hash appends 128
    // characters.
    foreach (byte value in hash)
    {
      output.Append(ToHexDigit((byte)(value >> 4)));
      output.Append(ToHexDigit((byte)(value & 15)));
    }
  }
  private string HashStream(PdfStream stream, int depth, byte mode)
  {
    byte[] data = null;
    int length;
    // For a MemoryStream the whole buffer is copied by ToArray, whatever its position. Other
    // streams are read with one Read call of Length bytes into a new array.
    if (stream.GetContent().GetStream() is System.IO.MemoryStream)
    {
      data = (stream.GetContent().GetStream() as System.IO.MemoryStream).ToArray();
    }
    else
    {
      length = (int)stream.GetContent().GetStream().Length;
      data = new byte[length];
      stream.GetContent().GetStream().Read(data, 0, length);
    }
    System.Text.StringBuilder builder = new System.Text.StringBuilder();
    ToHashHex(data, builder);
    data = null;
    // Mode 1 returns the data hash alone. Mode 2 appends the hash of the stream's own dictionary
    // one level shallower, and any other mode throws.
    if (mode == 1)
    {
      return builder.ToString();
    }
    if (mode == 2)
    {
      AppendDictionaryHash(stream, depth - 1, builder, mode);
      return builder.ToString();
    }
    throw new System.Exception(StringDecoder2.GetString(1580954067) + mode.ToString() + StringDecoder2.GetString(1580704052));
  }
  private string HashText(System.Text.StringBuilder text)
  {
    return ToHashHex(System.Text.Encoding.UTF8.GetBytes(text.ToString()));
  }
  private void AppendDictionaryHash(INamedValueMap dictionary, int depth, System.Text.StringBuilder output, byte mode)
  {
    // depth drops by one per nesting level, and at zero or below nothing is appended.
    if (depth <= 0)
    {
      return;
    }
    System.Collections.Generic.List<string> keys = new System.Collections.Generic.List<string>((System.Collections.Generic.IEnumerable<string>)dictionary.Keys());
    // Sorting the keys makes dictionaries with equal entries in any order produce the same text
    // and hash.
    keys.Sort();
    System.Text.StringBuilder builder = new System.Text.StringBuilder();
    foreach (string key in keys)
    {
      // This one key is left out of the hashed text.
      if (key == StringDecoder2.GetString(1580722739))
      {
        continue;
      }
      builder.Append(' ');
      builder.Append(key);
      builder.Append(' ');
      // Each entry adds " key " and then its value text. The collected text is hashed once, so a
      // nested dictionary adds one 128-character hash to its parent instead of its raw text.
      AppendObjectHash(dictionary[key], depth - 1, builder, mode);
    }
    output.Append(HashText(builder));
  }
  private void AppendArrayHash(IMutableNodeList items, int depth, System.Text.StringBuilder output, byte mode)
  {
    System.Text.StringBuilder builder = new System.Text.StringBuilder();
    foreach (IStreamObject item in items)
    {
      builder.Append(' ');
      AppendObjectHash(item, depth - 1, builder, mode);
    }
    output.Append(HashText(builder));
  }
  private void AppendObjectHash(IStreamObject value, int depth, System.Text.StringBuilder output, byte mode)
  {
    if (value == null || depth == 0)
    {
      return;
    }
    // Kinds are tested in a fixed order: stream, dictionary, array, then scalar types. A value
    // matching none of them adds a single space.
    if (value.GetAbma() != null)
    {
      output.Append(HashStream(value.GetAbma(), depth, mode));
      return;
    }
    if (value.GetDictionary() != null)
    {
      AppendDictionaryHash(value.GetDictionary(), depth, output, mode);
      return;
    }
    if (value.GetSdl() != null)
    {
      AppendArrayHash(value.GetSdl(), depth, output, mode);
      return;
    }
    if (value.GetYuv() != null)
    {
      output.Append(value.GetYuv().ToString());
      return;
    }
    if (value.GetEpg() != null)
    {
      output.Append(value.GetEpg().GetText());
      return;
    }
    if (value.GetSm() != null)
    {
      double number = value.GetSm().ToDouble();
      output.Append(number.ToString());
      return;
    }
    output.Append(' ');
  }
  private string GetHash(IChannelState state, byte mode)
  {
    // Only mode 1 results are cached by object id. Mode 2 hashes are recomputed on every call.
    if (mode == 1 && hashCache.ContainsKey(state.GetId()))
    {
      return hashCache[state.GetId()];
    }
    string hash = null;
    System.Text.StringBuilder builder = new System.Text.StringBuilder();
    // A starting depth of 10 bounds how deep the recursion goes.
    AppendObjectHash(state, 10, builder, mode);
    hash = builder.ToString();
    if (mode == 1)
    {
      hashCache[state.GetId()] = hash;
    }
    return hash;
  }
  protected override IChannelState MapTarget(IChannelState target)
  {
    // Candidates are streams, and dictionaries that hold either of two keys or whose string entry
    // equals one of two values. Anything else is returned unchanged.
    if (target.GetAbma() != null || target.GetDictionary() != null && (target.GetDictionary().ContainsKey(StringDecoder2.GetString(1580727635)) || target.GetDictionary().ContainsKey(StringDecoder2.GetString(1580250535)) || target.GetDictionary()[StringDecoder2.GetString(1580725613)] != null && target.GetDictionary()[StringDecoder2.GetString(1580725613)].GetYuv() != null && (target.GetDictionary()[StringDecoder2.GetString(1580725613)].GetYuv().ToString() == StringDecoder2.GetString(1580727635) || target.GetDictionary()[StringDecoder2.GetString(1580725613)].GetYuv().ToString() == StringDecoder2.GetString(1580228935))))
    {
      IChannelState primary, secondary;
      // A redirect already recorded for this id is reused without hashing again.
      IChannelState resolved = resolvedById[target.GetId()];
      if (resolved != null)
      {
        return resolved;
      }
      string primaryHash = GetHash(target, 1);
      primary = primaryMatches[primaryHash];
      if (primary == null)
      {
        // The first object seen with a given hash becomes the canonical one for that hash.
        primaryMatches[primaryHash] = target;
        return target;
      }
      // An equal hash is confirmed by a property comparison before redirecting. An object that
      // matches itself falls through to the final return unchanged.
      if (GraphCloner.MatchesProperties(target.GetDictionary(), primary.GetDictionary(), 15, false))
      {
        if (primary.GetId() != target.GetId())
        {
          resolvedById[target.GetId()] = primary;
          return primary;
        }
      }
      else
      {
        // When the mode 1 match fails the property check, the mode 2 hash, which also covers the
        // stream dictionary, gets a second chance using its own table.
        string secondaryHash = GetHash(target, 2);
        secondary = secondaryMatches[secondaryHash];
        if (secondary == null)
        {
          secondaryMatches[secondaryHash] = target;
          return target;
        }
        if (GraphCloner.MatchesProperties(target.GetDictionary(), secondary.GetDictionary(), 15, false) && secondary.GetId() != target.GetId())
        {
          resolvedById[target.GetId()] = secondary;
          return secondary;
        }
      }
    }
    return target;
  }
  public void Visit(IStreamObject node)
  {
    RewriteNode(node);
  }
  public DefaultValueDictionary<int, IChannelState> GetResolvedById()
  {
    return resolvedById;
  }
}
