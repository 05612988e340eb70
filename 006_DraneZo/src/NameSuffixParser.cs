/*
 * Maps a short suffix to a fixed resource string based on its length and the characters after the
 * first, which itself is never inspected; any other suffix yields an empty string.
 */
using System.Text;

internal static class NameSuffixParser
{
  public static string ParseSuffix(StringBuilder suffix)
  {
    if (suffix.Length == 1)
      return StringResources.StringResource51;
    if (suffix.Length == 2)
    {
      switch (suffix[1])
      {
        case 'c':
          return StringResources.StringResource11;
        case 'h':
          return StringResources.StringResource53;
        default:
          return string.Empty;
      }
    }
    // Example: "xcn" matches, while "xcx" or any suffix of four or more characters returns empty.
    if (suffix.Length == 3 && suffix[1] == 'c' && suffix[2] == 'n')
      return StringResources.StringResource13;
    return string.Empty;
  }
}
