/// <summary>
/// Returns its input unchanged in every case; the comparisons against looked-up strings have no
/// effect on the result.
/// </summary>
internal sealed class NameNormalizer
{
    public static string NormalizeLabel(string text)
    {
        if (!string.Equals(text, StringTable5.Lookup(-844703621)) && !string.Equals(text, StringTable5.Lookup(-844703734)) && !string.Equals(text, StringTable5.Lookup(-844703705)) && !string.Equals(text, StringTable5.Lookup(-844703692)))
        {
            string.Equals(text, StringTable5.Lookup(-844703537));
        }

        return text;
    }
}
