/*
 * Models one CSS border color value as a small immutable struct. A byte state picks one of three
 * fixed keyword states, and state 0 defers to a wrapped OptionalValue, which holds an explicit
 * color or the Initial/Inherit markers. The query methods, GetValueText and the serializers all
 * branch on that pair. Two instances are equal only when both fields match.
 */
#pragma warning disable

using System;
using System.IO;

internal struct BorderRightColor : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<BorderRightColor>
{
  public const string Name = "border-right-color";
  /// <summary>
  /// 0 means the value field carries the content; 1, 2 and 3 are the Transparent, CurrentColor and
  /// Unset instances below, each of which pairs its state with OptionalValue.Empty.
  /// </summary>
  private readonly byte state;
  private readonly OptionalValue value;

  private BorderRightColor(byte state)
  {
    this.state = state;
    this.value = OptionalValue.Empty;
  }

  private BorderRightColor(OptionalValue value)
  {
    this.state = (byte) 0;
    this.value = value;
  }

  /// <summary>
  /// Initial and Inherit both have state 0 and differ only in the wrapped OptionalValue, so callers
  /// tell them apart through value.IsEmpty and value.IsFlagged rather than through state.
  /// </summary>
  public static readonly BorderRightColor Initial = new BorderRightColor(OptionalValue.Empty);
  public static readonly BorderRightColor Inherit = new BorderRightColor(OptionalValue.Explicit);
  public static readonly BorderRightColor Transparent = new BorderRightColor((byte) 1);
  public static readonly BorderRightColor CurrentColor = new BorderRightColor((byte) 2);
  public static readonly BorderRightColor Unset = new BorderRightColor((byte) 3);

  public string PropertyName() => StringResolver.Resolve(-1069137057);

  public bool IsSerializable() => false;

  public ValueKind GetValueKind() => ValueKind.ColorProperty;

  public bool IsDefault => this.state == (byte) 0 && this.value.IsEmpty();

  /// <summary>
  /// Only states 1 to 3 count here; Inherit has state 0 and is reported by IsInheritKeyword
  /// instead.
  /// </summary>
  public bool IsKeyword() => this.state > (byte) 0;

  public bool IsInheritKeyword() => this.state == (byte) 0 && this.value.IsFlagged();

  public bool HasColor() => this.state == (byte) 0 && !this.value.IsEmpty();

  public PackedColor GetColor()
  {
    if (this.HasColor())
      return this.value.GetValue();
    throw new InvalidOperationException(StringResolver.Resolve(-1069117999));
  }

  public OptionalValue GetKeyword()
  {
    // For state 0 this returns the wrapped value whatever it holds, including a color from
    // FromColor; the fixed keyword states have no OptionalValue to hand back and throw.
    if (this.state == (byte) 0)
      return this.value;
    throw new InvalidOperationException(StringResolver.Resolve(-1069121388));
  }

  public string GetValueText()
  {
    // Each state maps to fixed text, and state 0 delegates to the wrapped value's own
    // serialization.
    switch (this.state)
    {
      case 0:
        return this.value.Serialize();
      case 1:
        return StringResolver.Resolve(-1069031508);
      case 2:
        return StringResolver.Resolve(-1069031580);
      case 3:
        return StringResolver.Resolve(-1069031620);
      default:
        throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069114007), (object) this.state));
    }
  }

  public string Serialize(ISerializationOptions options)
  {
    return MarkupWriter.SerializeAttribute(StringResolver.Resolve(-1069137057), this.GetValueText(), options);
  }

  public void SerializeTo(ISerializationOptions options, TextWriter writer)
  {
    MarkupWriter.WriteAttribute(StringResolver.Resolve(-1069137057), this.GetValueText(), options, writer);
  }

  public bool Equals(BorderRightColor other) => this.state == other.state && this.value == other.value;

  /// <summary>
  /// The argument is boxed and routed through Equals(object), so it is true only for another
  /// BorderRightColor with the same state and value.
  /// </summary>
  bool IEquatable<IOptionalValue>.Equals(IOptionalValue other) => this.Equals((object) other);

  public override bool Equals(object obj) => obj != null && obj is BorderRightColor other && this.Equals(other);

  /// <summary>
  /// Multiplying state by 397 before the XOR keeps a state difference from cancelling against equal
  /// bits in the value hash.
  /// </summary>
  public override int GetHashCode() => this.state.GetHashCode() * 397 ^ this.value.GetHashCode();

  public static bool operator ==(BorderRightColor left, BorderRightColor right) => left.Equals(right);

  public static bool operator !=(BorderRightColor left, BorderRightColor right) => !left.Equals(right);

  public static BorderRightColor FromKeyword(OptionalValue value) => new BorderRightColor(value);

  public static BorderRightColor FromColor(PackedColor color) => new BorderRightColor(OptionalValue.Of(color));
}
