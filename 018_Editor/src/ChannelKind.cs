/*
 * A small value-type key holding one byte. It is exposed as four fixed instances, and equality,
 * the operators and the hash all compare only that byte.
 */
using System;

internal struct ChannelKind : IKey, IEquatable<ChannelKind>
{
  public static readonly ChannelKind Zero = new ChannelKind((byte) 0);
  public static readonly ChannelKind One = new ChannelKind((byte) 1);
  public static readonly ChannelKind Two = new ChannelKind((byte) 2);
  public static readonly ChannelKind Three = new ChannelKind((byte) 3);
  private readonly byte value;

  /// <summary>
  /// The constructor is private, so callers get only the four statics or default(ChannelKind). The
  /// default holds byte 0, so it equals Zero.
  /// </summary>
  private ChannelKind(byte value) => this.value = value;

  public bool Equals(ChannelKind other) => value == other.value;

  public static bool operator ==(ChannelKind a, ChannelKind b) => a.Equals(b);

  public static bool operator !=(ChannelKind a, ChannelKind b) => !a.Equals(b);

  public override bool Equals(object obj)
  {
    return !Guard.bhl(obj) && obj is ChannelKind other && Equals(other);
  }

  public override int GetHashCode() => value.GetHashCode();
}
