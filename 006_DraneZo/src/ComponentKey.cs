/*
 * Holds six text components as an immutable, reference-counted key, but only the first four take
 * part in equality and hashing, so Component5 and Component6 never affect lookups. The static
 * AreComponentsEqual and ComputeHash let a caller compare or hash four loose values against stored
 * keys without constructing a ComponentKey.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class ComponentKey : RefCountedBase, IEquatable<ComponentKey>
{
  public readonly NullableText Component2;
  public readonly NullableText Component1;
  public readonly NullableText Component3;
  public readonly NullableText Component4;
  public readonly NullableText Component6;
  public readonly NullableText Component5;

  public ComponentKey(NullableText first, NullableText second, NullableText third, NullableText fourth, NullableText fifth, NullableText sixth)
  {
    this.Component1 = first;
    this.Component2 = second;
    this.Component3 = third;
    this.Component4 = fourth;
    this.Component6 = sixth;
    this.Component5 = fifth;
  }

  /// <summary>
  /// Two keys that differ only in Component5 or Component6 compare equal here.
  /// </summary>
  public bool Equals(ComponentKey other)
  {
    if (other == null)
      return false;
    if ((object) this == (object) other)
      return true;
    return ComponentKey.AreComponentsEqual(this, other.Component1, other.Component2, other.Component3, other.Component4);
  }

  public override bool Equals(object other)
  {
    if (other == null)
      return false;
    if ((object) this == other)
      return true;
    return this.Equals(other as ComponentKey);
  }

  [MethodImpl(MethodImplOptions.AggressiveInlining)]
  public static bool AreComponentsEqual(ComponentKey key, NullableText first, NullableText second, NullableText third, NullableText fourth)
  {
    // A null key gives false before any component is read.
    return key != null && key.Component1.Equals(first) && key.Component2.Equals(second) && key.Component3.Equals(third) && key.Component4.Equals(fourth);
  }

  public override int GetHashCode()
  {
    // Component2 is passed ahead of Component1. Equal keys still hash alike because equality
    // requires all four to match. A caller hashing loose values with ComputeHash must use this
    // same order, or its hash will not match a stored key's.
    return ComponentKey.ComputeHash(this.Component2, this.Component1, this.Component3, this.Component4);
  }

  [MethodImpl(MethodImplOptions.AggressiveInlining)]
  public static int ComputeHash(NullableText first, NullableText second, NullableText third, NullableText fourth)
  {
    return HashCodeBuilder.Combine<NullableText, NullableText, NullableText, NullableText>(first, second, third, fourth);
  }

  private string GetComponent4Text() => this.Component4.GetText();
}
