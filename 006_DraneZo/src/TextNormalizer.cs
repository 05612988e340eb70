/// <summary>
/// Small text helpers. HasMarkers tests for any of four substrings, and NormalizeName maps five
/// specific names to replacements, two of them to the same value, passing others through. The
/// private-use helpers shift characters between ordinary code points and a range offset by 0xF000.
/// </summary>
internal static class TextNormalizer
{
  public static bool HasMarkers(string text)
  {
    // text must not be null, since IndexOf is called on it directly.
    if (0 <= text.IndexOf(StringDecoder2.GetString(1580719029)))
    {
      return true;
    }
    if (0 <= text.IndexOf(StringDecoder2.GetString(1580498404)))
    {
      return true;
    }
    if (0 <= text.IndexOf(StringDecoder2.GetString(1580498421)))
    {
      return true;
    }
    return 0 <= text.IndexOf(StringDecoder2.GetString(1580498309));
  }
  public static string NormalizeName(string name)
  {
    if (name == StringDecoder2.GetString(1580498330))
    {
      return StringDecoder2.GetString(1580728209);
    }
    if (name == StringDecoder2.GetString(1580498351))
    {
      return StringDecoder2.GetString(1580727311);
    }
    if (name == StringDecoder2.GetString(1580498365))
    {
      return StringDecoder2.GetString(1580727311);
    }
    if (name == StringDecoder2.GetString(1580498354))
    {
      return StringDecoder2.GetString(1580728229);
    }
    if (name == StringDecoder2.GetString(1580498014))
    {
      return StringDecoder2.GetString(1580727886);
    }
    return name;
  }
  public static char StripPrivateUseChar(char value)
  {
    if (IsPrivateUse(value))
    {
      // For example, U+F041 becomes U+0041 'A'.
      return (char)(value - 61440);
    }
    return value;
  }
  public static string StripPrivateUse(string text)
  {
    System.Text.StringBuilder builder = new System.Text.StringBuilder(text.Length);
    for (int index = 0; index < text.Length; index++)
    {
      builder.Append(StripPrivateUseChar(text[index]));
    }
    return builder.ToString();
  }
  public static bool IsPrivateUse(char value)
  {
    // Only U+F020 to U+F0FF count, which correspond to 0x20 to 0xFF, so U+F000 to U+F01F are left
    // alone.
    if (value < 61472)
    {
      return false;
    }
    return value <= 61695;
  }
  public static char ToPrivateUse(char value)
  {
    // Adds 0xF000 without checking range. 'A' becomes U+F041, which IsPrivateUse accepts, but
    // inputs below 0x20 land outside the range StripPrivateUseChar reverses.
    return (char)(value + 61440);
  }
}
