/*
 * A value-type key that pairs a CssColor with a byte flag computed from that color. Equality, the
 * operators and the hash all cover both fields, and Default is built from a color made from
 * FlagValue.Code8.
 */
using System;

internal struct ResolvedTarget : IEquatable<ResolvedTarget>, IKey
{
  public static readonly ResolvedTarget Default = new ResolvedTarget(CssColor.dfq(FlagValue.Code8));
  private readonly byte kind;
  private readonly CssColor color;

  private ResolvedTarget(CssColor color)
  {
    // kind is 0 only when dft() holds and jkp() returns Code8; otherwise it is 1.
    kind = color.dft() && color.jkp() == FlagValue.Code8 ? (byte) 0 : (byte) 1;
    this.color = color;
  }

  public bool Equals(ResolvedTarget other) => kind == other.kind && color == other.color;

  public override bool Equals(object obj)
  {
    if (Guard.bhl(obj))
      return false;
    return obj is ResolvedTarget && Equals((ResolvedTarget) obj);
  }

  public override int GetHashCode()
  {
    // kind is scaled by 397 before the XOR, so for one color, kind 1 flips the hash by 397 instead
    // of 1.
    return kind.GetHashCode() * 397 ^ color.GetHashCode();
  }

  public static bool operator ==(ResolvedTarget a, ResolvedTarget b) => a.Equals(b);

  public static bool operator !=(ResolvedTarget a, ResolvedTarget b) => !a.Equals(b);
}
