/*
 * Immutable horizontal position value that is either unset, a length, or one of three keywords,
 * told apart by a kind byte. Instances come from the static keyword fields or from FromLength.
 * GetValueText turns the kind into text. Serialize and SerializeTo pass that text to MarkupWriter
 * under the same name string that Keyword returns.
 */
using System;
using System.IO;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal struct LeftOffset : 
                      ICssValue, 
                      IOptionalValue, 
                      IStringSerializable,
                      IEquatable<IOptionalValue>, 
                      IEquatable<LeftOffset>
                      {

    public const string Name = "left";

    /// <summary>
    /// 0 is unset, 1 is a length, and 2 to 4 are the Start, End and Center keywords. Only kind 1
    /// carries a meaningful length.
    /// </summary>
    private readonly byte kind;

    private readonly Length length;

    private LeftOffset
                (
                byte kind
                )

    {
      this.kind = kind;
      // Non-length kinds store UnitlessZero, so equality, which also compares the length, matches
      // whenever the kinds are equal.
      this.length = Length.UnitlessZero;
    }

    private LeftOffset
                (
                Length length
                )

    {
      this.kind = (byte) 1;
      this.length = length;
    }

    /// <summary>
    /// Unset is kind 0, which is the only kind IsDefault accepts.
    /// </summary>
    public static readonly LeftOffset Unset = new LeftOffset((byte) 0);

    public static readonly LeftOffset Start = new LeftOffset((byte) 2);

    public static readonly LeftOffset End = new LeftOffset((byte) 3);

    public static readonly LeftOffset Center = new LeftOffset((byte) 4);

    public string Keyword
                  () {

      return StringResolver.GetString(-1069068612);
    }

    public bool IsSerializable () {

      return false;
    }

    public ValueKind GetValueKind () {

      return ValueKind.LeftOffset;
    }

    public bool IsDefault
    {
      get
      {
        return (int) this.kind == 0;
      }
    }

    public bool IsKeywordValue () {

      // Kinds 2, 3 and 4 are keywords; kind 0 (unset) and kind 1 (length) are not.
      if ((int) this.kind >= 2)
        return (int) this.kind <= 4;

      return false;
    }

    public bool HasLength () {

      return (int) this.kind == 1;
    }

    public Length GetLength () {

      // Only the length kind returns its length. Every other kind throws rather than exposing the
      // UnitlessZero filler.
      if (this.HasLength())
        return this.length;

      throw new InvalidOperationException(StringResolver.GetString(-1069121487));
    }

    public string GetValueText () {

      // Kind 0 and the three keywords map to fixed resolved strings, while kind 1 serializes the
      // stored length.
      switch (this.kind)
      {
        case 0:
          return StringResolver.GetString(-1069072309);
        case 1:
          return this.length.SerializeDefault();
        case 2:
          return StringResolver.GetString(-1069031508);
        case 3:
          return StringResolver.GetString(-1069031580);
        case 4:
          return StringResolver.GetString(-1069031620);
        default:
          throw new InvalidOperationException(string.Format(StringResolver.GetString(-1069114007), (object) this.kind));
      }
    }

    public string Serialize (ISerializationOptions writingMode) {

      return MarkupWriter.SerializeAttribute(StringResolver.GetString(-1069068612), this.GetValueText(), writingMode);
    }

    public void SerializeTo (ISerializationOptions writingMode, TextWriter writer) {

      MarkupWriter.WriteAttribute(StringResolver.GetString(-1069068612), this.GetValueText(), writingMode, writer);
    }

    public bool Equals(LeftOffset other)
    {
      if ((int) this.kind == (int) other.kind)
        return this.length == other.length;

      return false;
    }

    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
      // Routes through the object overload, so only a boxed LeftOffset can compare equal.
      return this.Equals((object) other);
    }

    public override bool Equals(object obj)
    {
      if (obj == null)
        return false;

      if (obj is LeftOffset)
        return this.Equals((LeftOffset) obj);
      
      return false;
    }

    public override int GetHashCode()
    {
      return (int) this.kind.GetHashCode() * 397 ^ this.length.GetHashCode();
    }

    public static bool operator ==(LeftOffset left, LeftOffset right)
    {
      return left.Equals(right);
    }

    public static bool operator !=(LeftOffset left, LeftOffset right)
    {
      return !left.Equals(right);
    }

    public static LeftOffset FromLength(Length length)
    {
      // A length with no unit is rejected, and this includes unitless zero. Any other unit passes,
      // with no sign or percent check.
      if (length.UnitType == Length.Unit.None)
        throw new ArgumentOutOfRangeException(StringResolver.GetString(-1069106412));

      return new LeftOffset(length);
    }
}
