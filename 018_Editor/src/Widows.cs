/*
 * Holds the widows setting in one short: a positive line count, or a small negative code for a
 * keyword. 0 and 2 both mean the default of 2. The query methods, GetValueText and the serializers
 * decode that single field. FromInteger is the only public way to build a count, and it rejects
 * anything below 1.
 */
#pragma warning disable

using System;
using System.IO;

internal struct Widows : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<Widows>
{
  public const string Name = "widows";
  /// <summary>
  /// 0 is what a zero-initialized struct holds; -1 to -3 are the Auto, Normal and Initial codes
  /// below.
  /// </summary>
  private readonly short value;

  private Widows(short value) => this.value = value;

  public static readonly Widows Default = new Widows((short) 2);
  public static readonly Widows Auto = new Widows((short) -1);
  public static readonly Widows Normal = new Widows((short) -2);
  public static readonly Widows Initial = new Widows((short) -3);

  public string PropertyName() => StringResolver.Resolve(-1069110689);

  public bool IsSerializable() => true;

  public ValueKind GetValueKind() => ValueKind.Integer;

  /// <summary>
  /// Counting 0 as default makes an uninitialized Widows behave like Default, a count of 2.
  /// </summary>
  public bool IsDefault => this.value == 0 || this.value == 2;

  public bool IsKeyword() => this.value < 0 && this.value >= -3;

  public string GetValueText()
  {
    // Both default encodings print as "2", so default(Widows) and Default serialize the same.
    if (this.value == 0 || this.value == 2)
      return 2.ToString();
    // The three keyword codes reuse the same resolved texts that BorderRightColor prints for its
    // states 1 to 3.
    if (this.value == -1)
      return StringResolver.Resolve(-1069031508);
    if (this.value == -2)
      return StringResolver.Resolve(-1069031580);
    if (this.value == -3)
      return StringResolver.Resolve(-1069031620);
    // Any other positive count prints as its number; for example 5 gives "5". A negative code
    // below -3 throws.
    if (this.value > 0)
      return this.value.ToString();
    throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069114007), (object) this.value));
  }

  public string Serialize(ISerializationOptions options)
  {
    return MarkupWriter.SerializeAttribute(StringResolver.Resolve(-1069110689), this.GetValueText(), options);
  }

  public void SerializeTo(ISerializationOptions options, TextWriter writer)
  {
    MarkupWriter.WriteAttribute(StringResolver.Resolve(-1069110689), this.GetValueText(), options, writer);
  }

  /// <summary>
  /// Equality compares the raw short, so 0 and 2 are unequal even though both report IsDefault.
  /// </summary>
  public bool Equals(Widows other) => this.value == other.value;

  bool IEquatable<IOptionalValue>.Equals(IOptionalValue other) => this.Equals((object) other);

  public override bool Equals(object obj) => obj != null && obj is Widows other && this.Equals(other);

  public override int GetHashCode() => this.value.GetHashCode();

  public static bool operator ==(Widows left, Widows right) => left.Equals(right);

  public static bool operator !=(Widows left, Widows right) => !left.Equals(right);

  public static Widows FromInteger(short value)
  {
    // Requiring at least 1 keeps this factory from producing 0 or a value that collides with a
    // keyword code.
    if (value < 1)
      throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069110678), (object) value, StringResolver.Resolve(-1069110428));
    return new Widows(value);
  }
}
