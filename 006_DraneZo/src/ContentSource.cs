/*
 * Enumeration-style nested type with two shared instances, Open and Close, each built from its own
 * decoded name.
 */
using System.Runtime.CompilerServices;

#nullable disable

internal sealed partial class ContentSource : GroupNode3, IRenderable3, IRenderable, INamed3
{
  public sealed partial class MarkerKind : EnumBase
  {
    public static readonly ContentSource.MarkerKind Open = new ContentSource.MarkerKind(StringDecoder2.GetString(1581226900));
    public static readonly ContentSource.MarkerKind Close = new ContentSource.MarkerKind(StringDecoder2.GetString(1581226917));
  }
}
