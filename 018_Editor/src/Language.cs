/*
 * Wraps a locale identifier (LCID) as a named value whose text is the runtime's culture name for
 * it, and checks it against CultureInfo when constructed. Serialize and SerializeTo emit the same
 * key, separator and quoted culture name: one as a string, the other into a writer.
 */
using System;
using System.IO;
using System.Text;

/// <summary>
/// Identifies a default identifier value for a language. <br />
/// Also known as LCID.
/// </summary>
internal struct Language : INamedValue, IStringSerializable, IEquatable<INamedValue>, IEquatable<Language>
{

  /// <summary>
  /// Zero is what default(Language) holds, since a default value skips the constructor's check.
  /// GetValue, and so ToString and both serializers, throw for it.
  /// </summary>
  private readonly int lcid;

  internal Language(int lcid)
  {
    // Ensure the lcid is valid.
    try
    {
      // Called only to see whether it throws. Any failure becomes ArgumentOutOfRangeException, and
      // lcid is stored only after the check passes.
      GetCultureName(lcid);
    }
    catch
    {
      throw new ArgumentOutOfRangeException(StringResolver.GetString(-1069102763), lcid, StringResolver.GetString(-1069102750));
    }

    this.lcid = lcid;
  }

  public string Serialize(ISerializationOptions options)
  {
    var sb = new StringBuilder();
    sb.Append(this.GetKey());
    sb.Append(StringResolver.GetString(-1069097833));
    sb.Append((char) options.GetQuoteType());
    sb.Append(this.GetValue());
    sb.Append((char) options.GetQuoteType());

    return sb.ToString();
  }

  public void SerializeTo(ISerializationOptions options, TextWriter writer)
  {
    writer.Write(this.GetKey());
    writer.Write(StringResolver.GetString(-1069097833));
    writer.Write((char) options.GetQuoteType());
    writer.Write(this.GetValue());
    writer.Write((char) options.GetQuoteType());
  }

  public string GetKey()
  {
    return StringResolver.GetString(-1069074055);
  }

  public string GetValue()
  {
    if (this.lcid == 0)
    {
      throw new InvalidOperationException(StringResolver.GetString(-1069102795));
    }

    return GetCultureName(this.lcid);
  }

  public bool Equals(Language other)
  {
    return this.lcid == other.lcid;
  }

  public override bool Equals(object obj)
  {
    if (obj == null)
    {
      return false;
    }

    return obj is Language && Equals((Language) obj);
  }


  bool System.IEquatable<INamedValue>.Equals(INamedValue other)
  {
    return other is Language && this.Equals((Language)other);
  }

  public override int GetHashCode()
  {
    return this.lcid.GetHashCode();
  }

  public static bool operator ==(Language a, Language b)
  {
    return a.Equals(b);
  }

  public static bool operator !=(Language a, Language b)
  {
    return !a.Equals(b);
  }


  public override string ToString()
  {
    return GetValue();
  }

  public static Language? Parse(string value)
  {
    if (StringHelpers.IsBlank(value))
    {
      return null;
    }

    // Blank input gives null, but a name the runtime cannot resolve throws from GetCultureInfo
    // instead of returning null. The name is stored as its LCID, so GetValue later returns the
    // runtime's Name for that LCID, not the text passed in.
    return new Language(GetLcid(value.Trim()));
  }


  private static int GetLcid(string cultureName)
  {
    return System.Globalization.CultureInfo.GetCultureInfo(cultureName).LCID;
  }

  private static string GetCultureName(int lcid)
  {
    return System.Globalization.CultureInfo.GetCultureInfo(lcid).Name;
  }

}
