/*
 * Picks a resource string by the second character of a two-character buffer: 'g', 'i' or 'e'. The
 * first character is ignored. For example, "xg" yields StringResource09, and any other length or
 * character yields an empty string.
 */
using System.Text;

internal static class FilterNames
{

    public static string GetFilterName(StringBuilder buffer)
    {
        if (buffer.Length == 2)
        {
            switch (buffer[1])
            {
                case 'g':
                    return StringResources.StringResource09;
                case 'i':
                    return StringResources.eguy;
                case 'e':
                    return StringResources.StringResource40;
            }
        }
        return string.Empty;
    }
}
