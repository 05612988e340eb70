/*
 * Picks a resource string from the builder's length. One char gives StringResource36, and two
 * chars ending in 'm' or 's' give egup or egub. Any other case, including an empty builder, gives
 * string.Empty.
 */
using System.Text;

internal static class SuffixResolver2
{
    public static string GetSuffix(StringBuilder pixelType)
    {
        if (pixelType.Length == 1)
        {
            return StringResources.StringResource36;
        }

        if (pixelType.Length == 2)
        {
            char c = pixelType[1];
            if (c != 'm')
            {
                if (c == 's')
                {
                    return StringResources.egub;
                }
            }
            else
            {
                return StringResources.egup;
            }
        }

        return string.Empty;
    }
}
