/*
 * Chooses a font name from a StringBuilder code of up to three characters, by its length and its
 * second and third characters. The first character is never examined, and any unmatched code gives
 * an empty string.
 */
using System.Text;

internal static class CharsetNameResolver
{
  public static string GetCharsetName(StringBuilder code)
  {
    if (code.Length == 1)
      return FontNames.Default;
    if (code.Length == 2)
    {
      switch (code[1])
      {
        case 'c':
          return FontNames.CVariant;
        case 'h':
          return FontNames.HVariant;
        default:
          return string.Empty;
      }
    }
    return code.Length == 3 && code[1] == 'c' && code[2] == 'n' ? FontNames.CnVariant : string.Empty;
  }
}
