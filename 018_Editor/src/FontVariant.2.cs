/*
 * Represents a font-variant keyword as a one-byte code, with five fixed instances, keyword text
 * for each code from StringResolver, and parsing of keyword text back to an instance. Serialize
 * and SerializeTo pass the same resolved property name that GetName returns, together with
 * GetValue's keyword, to MarkupWriter. Equality, hashing and IsDefault depend only on the code.
 */
using System;
using System.IO;

/// <summary>
/// Corresponds to font-variant CSS property.
/// </summary>
internal struct FontVariant : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<FontVariant>
{

  public const string Name = "font-variant";

  private readonly byte code;

  private FontVariant(byte code)
  {
    this.code = code;
  }

  /// <summary>
  /// Codes 0 to 4 here must line up with the cases in GetValue and the checks in TryFromKeyword. A
  /// default(FontVariant) also has code 0, so it equals Normal.
  /// </summary>
  public static readonly FontVariant Normal = new FontVariant(0);

  public static readonly FontVariant SmallCaps = new FontVariant(1);

  public static readonly FontVariant AllSmallCaps = new FontVariant(2);

  public static readonly FontVariant PetiteCaps = new FontVariant(3);

  public static readonly FontVariant AllPetiteCaps = new FontVariant(4);



  public string GetName()
  {
    return StringResolver.GetString(-1069149506);
  }

  public bool IsSerializable()
  {
    return true;
  }

  public ValueKind GetValueKind()
  {
    return ValueKind.Standard;
  }

  public string GetValue()
  {
    switch (this.code) {
      case 0:
        return StringResolver.GetString(-1069146214);
      case 1:
        return StringResolver.GetString(-1069109180);
      case 2:
        return StringResolver.GetString(-1069031508);
      case 3:
        return StringResolver.GetString(-1069031580);
      case 4:
        return StringResolver.GetString(-1069031620);
      default:
        throw new InvalidOperationException(string.Format(StringResolver.GetString(-1069114007), this.code));
    }
  }

  public bool IsDefault
  {
    get
    {
      return this.code == 0;
    }
  }

  /// <summary>
  /// True for AllSmallCaps, PetiteCaps and AllPetiteCaps (codes 2 to 4), and false for Normal and
  /// SmallCaps.
  /// </summary>
  public bool IsExtendedValue()
  {
    return this.code >= 2 && this.code <= 4;
  }

  public string Serialize(ISerializationOptions options)
  {
    return MarkupWriter.SerializeAttribute(StringResolver.GetString(-1069149506), GetValue(), options);
  }

  public void SerializeTo(ISerializationOptions options, TextWriter writer)
  {
    MarkupWriter.WriteAttribute(StringResolver.GetString(-1069149506), GetValue(), options, writer);
  }

  public bool Equals(FontVariant other)
  {
    return this.code == other.code;
  }

  bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
  {
    // This call resolves to Equals(object) because other is typed as the interface, so an
    // IOptionalValue that is not a FontVariant compares false.
    return Equals(other);
  }

  public override bool Equals(object obj)
  {
    if (ValueValidator2.IsNull(obj))
    {
      return false;
    }

    return obj is FontVariant && Equals((FontVariant) obj);
  }

  public override int GetHashCode()
  {
    return this.code.GetHashCode();
  }

  public static bool operator ==(FontVariant a, FontVariant b)
  {
    return a.Equals(b);
  } 

  public static bool operator !=(FontVariant a, FontVariant b)
  {
    return !a.Equals(b);
  }

  public static FontVariant? TryFromKeyword(string value)
  {
    if (StringHelpers.IsBlank(value))
    {
      return null;
    }

    // Lowercasing and trimming first means input case and surrounding whitespace are ignored,
    // provided the resolved keywords are themselves lowercase. Blank input, or text that matches
    // none of the five keywords, gives null rather than an exception.
    string token = value.ToLowerInvariant().Trim();
    if (token == StringResolver.GetString(-1069146214)) {
      return Normal;
    }

    if (token == StringResolver.GetString(-1069109180)) {
      return SmallCaps;
    }

    if (token == StringResolver.GetString(-1069031508)) {
      return AllSmallCaps;
    }

    if (token == StringResolver.GetString(-1069031580)) {
      return PetiteCaps;
    }

    if (token == StringResolver.GetString(-1069031620)) {
      return AllPetiteCaps;
    }

    return null;
  }

}
