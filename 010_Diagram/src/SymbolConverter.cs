using System.Text;

/// <summary>
/// Static helpers for text values. They detect empty value markup, map a few currency symbols to
/// three-letter codes, and shift characters between the range 0xF020–0xF0FF and the low range by
/// 0xF000.
/// </summary>
internal sealed class SymbolConverter
{
    public SymbolConverter()
    {
    }

    public static bool ContainsSpecialChars(string src)
    {
        // Matches four spellings of an empty value element, including the XML-escaped one.
        return src.IndexOf("<value/>") >= 0 || src.IndexOf("<value />") >= 0 || src.IndexOf("<value></value>") >= 0 || src.IndexOf("&lt;value/&gt;") >= 0;
    }

    public static string MapAlias(string src)
    {
        if (src == "$")
        {
            return "USD";
        }

        if (src == "₫")
        {
            return "VND";
        }

        if (src == "")
        {
            return "VND";
        }

        if (src == "ﺭ.ﺱ")
        {
            return "SAR";
        }

        if (src == "₦")
        {
            return "NGN";
        }

        return src;
    }

    public static int FromPrivateArea(int input)
    {
        if (!IsPrivateArea(input))
        {
            return input;
        }

        // Subtracts 0xF000 (61440), so 0xF041 becomes 0x41; values outside 0xF020–0xF0FF pass
        // through unchanged.
        return input - 61440;
    }

    public static string ConvertFromPrivateArea(string input)
    {
        StringBuilder stringBuilder = new StringBuilder(input.Length);
        for (int i = 0; i < input.Length; i++)
        {
            stringBuilder.Append((char)FromPrivateArea(input[i]));
        }

        return stringBuilder.ToString();
    }

    public static bool IsPrivateArea(int input)
    {
        if (input >= 61472)
        {
            return input <= 61695;
        }

        return false;
    }

    public static int ToPrivateArea(int input)
    {
        if (!IsPrivateArea(input))
        {
            // Adds 0xF000 to values outside the range, so 0x41 becomes 0xF041; values already
            // inside the range are kept as they are.
            return input + 61440;
        }

        return input;
    }
}
