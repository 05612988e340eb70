/// <summary>
/// Looks up entries in a flat array where keys sit at even positions and their values at the
/// following odd positions. Each search scans from the start, returns the partner of the first
/// match, and returns an empty string when nothing matches.
/// </summary>
internal sealed class StringTable4
{
    private static string[] pairs;

    public static string FindKeyByValue(string value)
    {
        string result = string.Empty;
        for (int i = 0; i < pairs.Length; i += 2)
        {
            if (pairs[i + 1].Equals(value))
            {
                result = pairs[i];
                break;
            }
        }
        return result;
    }

    public static string FindValueByKey(string key)
    {
        string result = string.Empty;
        for (int i = 0; i < pairs.Length; i += 2)
        {
            if (pairs[i].Equals(key))
            {
                result = pairs[i + 1];
                break;
            }
        }
        return result;
    }
}
