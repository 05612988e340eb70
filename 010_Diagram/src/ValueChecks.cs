/*
 * Static helpers for simple input checks: a stream header test, conversion between culture names
 * and LCIDs, boolean parsing, and string tests against string-table values.
 */
using System.IO;
internal sealed class ValueChecks
{
    public ValueChecks()
    {
    }
    /// <summary>
    /// Test whether the given stream is a Zip file.
    /// </summary>
    /// <returns>True if the stream represents a zip file.</returns>
    public static bool IsZipStream(Stream stream)
    {
        // Seeks to 0, reads eight bytes and seeks back, leaving the stream at position 0. A stream
        // shorter than eight bytes makes ReadInt64 throw. Only the low 32 bits, the first four
        // bytes read little-endian, are compared.
        stream.Seek(0L, SeekOrigin.Begin);
        BinaryReader reader = new BinaryReader(stream);
        long header = reader.ReadInt64();
        stream.Seek(-8, SeekOrigin.Current);
        if ((header & 0xffffffffL) == 67324752L)
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// Returns int.MinValue for a rejected name. A null name also returns int.MinValue, since
    /// ArgumentNullException derives from ArgumentException.
    /// </summary>
    public static int GetLcid(string cultureName)
    {
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;
        try
        {
            culture = new System.Globalization.CultureInfo(cultureName);
        }
        catch (System.ArgumentException)
        {
            return int.MinValue;
        }

        return (culture).LCID;
    }
    /// <summary>
    /// If the framework rejects the LCID, the invariant culture stays in place and its name is
    /// returned.
    /// </summary>
    public static string GetCultureName(int lcid)
    {
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;
        try
        {
            culture = new System.Globalization.CultureInfo(lcid);
        }
        catch (System.ArgumentException)
        {
        }

        return culture.ToString();
    }
    /// <summary>
    /// Two string-table words, compared after lowercasing, give true and false. Anything else is
    /// parsed as an invariant double and is true when non-zero, so "2.5" gives true and "0" gives
    /// false.
    /// </summary>
    public static bool ParseBool(string text)
    {
        if (text.ToLower() == StringTable.GetString2(-231429954))
        {
            return true;
        }

        if (text.ToLower() == StringTable.GetString2(-231345144))
        {
            return false;
        }

        double number = DataConversionHelper.ParseInvariantDouble(text);
        if (number != 0.0)
        {
            return true;
        }

        return false;
    }
    public static bool IsNull(string text)
    {
        return text == null;
    }
    public static bool ContainsMarker(string text)
    {
        if (text.IndexOf(StringTable.GetString2(-231303033)) == -1)
        {
            return false;
        }

        return true;
    }
    public static bool IsNullOrMarker(string text)
    {
        return text == null || StringTable.GetString2(-231423256) == text;
    }
    public static bool MatchesPattern(string text)
    {
        // The pattern is compiled again on every call.
        System.Text.RegularExpressions.Regex pattern = new System.Text.RegularExpressions.Regex(StringTable.GetString2(-231303014));
        return pattern.IsMatch(text);
    }
}
