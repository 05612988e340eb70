/*
 * Decodes a Base64 string and reads its bytes as UTF-8 text.
 */
using System;
using System.Text;

internal sealed class Base64Decoder
{
  public static string DecodeUtf8(string a)
  {
    byte[] bytes = Convert.FromBase64String(a);
    return Encoding.UTF8.GetString(bytes);
  }
}
