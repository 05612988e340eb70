/*
 * A config node for a single tag that reads its version by looking up a named item and casting
 * that item's number to an int.
 */
#nullable enable

internal sealed class VersionReader : ConfigNode
{
  internal override ConfigNode ParentNode() => new VersionReader();

  internal static string GetDisplayName() => StringDecoder2.GetString(1580917125);

  internal override string GetTagName() => VersionReader.GetDisplayName();

  internal int GetVersion()
  {
    return (int) this.FindItem(StringDecoder2.GetString(1580917241)).GetNumber();
  }
}
