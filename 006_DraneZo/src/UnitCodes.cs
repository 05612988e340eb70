/*
 * Maps a short code held in a StringBuilder to a resource string, choosing by its length and by
 * its second and third characters. Any code that matches no case returns an empty string.
 */
using System.Text;

internal static class UnitCodes
{
  public static string ParseUnitCode(StringBuilder a)
  {
    // The first character is never checked, so every one-character code maps to the same resource.
    if (a.Length == 1)
      return StringResources.StringResource44;
    if (a.Length == 2)
    {
      switch (a[1])
      {
        case '*':
          return StringResources.StringResource46;
        case 'I':
          return StringResources.StringResource28;
        case 'T':
          return StringResources.StringResource54;
        case 'X':
          return StringResources.StringResource15;
        default:
          return string.Empty;
      }
    }
    if (a.Length == 3 && a[2] == 'C')
    {
      if (a[1] == 'M')
        return StringResources.StringResource32;
      if (a[1] == 'D')
        return StringResources.StringResource31;
    }
    return string.Empty;
  }
}
