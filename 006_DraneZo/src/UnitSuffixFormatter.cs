/*
 * Returns one resource suffix for a one-character builder and another for two characters ending in
 * 's'; any other length, including zero, gives an empty string.
 */
using System.Text;

static class UnitSuffixFormatter
{
    public static string GetUnitSuffix(StringBuilder builder)
    {
        if (builder.Length == 1)
        {
            return StringResources.egud;
        }
        if ((builder.Length == 2) && (builder[1] == 's'))
        {
            return StringResources.egur;
        }
        return string.Empty;
    }
}
