/*
 * Holds exactly one of an int, a uint or a string, recorded by a flag that only the matching
 * constructor sets. The explicit casts and GetInt return the held value and throw when the
 * requested kind is not the stored one.
 */
using System;

internal sealed class Scalar
{
  private int intValue;
  private uint uintValue;
  private string stringValue;
  private bool hasInt;
  private bool hasUInt;
  private bool hasString;

  public Scalar(int a)
  {
    this.intValue = a;
    this.hasInt = true;
  }

  public Scalar(uint a)
  {
    this.uintValue = a;
    this.hasUInt = true;
  }

  public Scalar(string a)
  {
    this.stringValue = a;
    this.hasString = true;
  }

  public static explicit operator int(Scalar a)
  {
    if (a == null || !a.hasInt)
      throw new InvalidCastException(StringDecoder2.GetString(1581184166));
    return a.intValue;
  }

  public static explicit operator uint(Scalar a)
  {
    if (a == null || !a.hasUInt)
      throw new InvalidCastException(StringDecoder2.GetString(1581184184));
    return a.uintValue;
  }

  public static explicit operator string(Scalar a)
  {
    // A null Scalar casts to a null string, while the int and uint casts throw on null.
    if (a == null)
      return (string) null;
    if (!a.hasString)
      throw new InvalidCastException(StringDecoder2.GetString(1581229740));
    return a.stringValue;
  }

  /// <summary>
  /// Throws a library exception rather than InvalidCastException, unlike the int cast.
  /// </summary>
  public int GetInt()
  {
    if (!this.hasInt)
      throw new DraneZo.IncorrectFontUsageException(StringDecoder2.GetString(1581184845));
    return this.intValue;
  }
}
