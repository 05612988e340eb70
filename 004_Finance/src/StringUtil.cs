/*
 * Small static string helpers: ordinal and case-insensitive comparisons, a character test,
 * lowering of uppercase letters, clearing a StringBuilder and a two-stream hash.
 */
using System;
using System.Text;

internal sealed class StringUtil
{
    /// <summary>
    /// False for null text or an index at or past the end.
    /// </summary>
    public static bool HasCharAt(string text, char value, int index)
    {
        return text != null && text.Length > index && text[index] == value;
    }

    /// <summary>
    /// Finds the first uppercase character by CharRules.IsUpper and only then allocates, lowering
    /// it and every later uppercase one, so "abCdE" becomes "abcde". With no uppercase character,
    /// the same string instance is returned.
    /// </summary>
    public static string LowerFirstUpperChar(string text)
    {
        int length = text.Length;
        int i = 0;
        while (i < length)
        {
            char c = text[i];
            if (CharRules.IsUpper(c))
            {
                char[] array = new char[length];
                for (int j = 0; j < i; j++)
                {
                    array[j] = text[j];
                }
                array[i] = char.ToLowerInvariant(c);
                for (int k = i + 1; k < length; k++)
                {
                    c = text[k];
                    if (CharRules.IsUpper(c))
                    {
                        c = char.ToLowerInvariant(c);
                    }
                    array[k] = c;
                }
                return new string(array);
            }
            i++;
        }
        return text;
    }

    public static bool ContainsEqual(string[] values, string value, StringComparison comparison)
    {
        for (int i = 0; i < values.Length; i++)
        {
            if (values[i].Equals(value, comparison))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// string.Equals is static, so null inputs compare without throwing, and two nulls are equal.
    /// </summary>
    public static bool EqualsOrdinal(string text, string value)
    {
        return string.Equals(text, value, StringComparison.Ordinal);
    }

    /// <summary>
    /// Uses ordinal ignore-case comparison, so the result does not depend on the current culture.
    /// </summary>
    public static bool EqualsIgnoreCaseText(string text, string value)
    {
        return string.Equals(text, value, StringComparison.OrdinalIgnoreCase);
    }

    public static bool EqualsEither(string text, string first, string second)
    {
        return StringUtil.EqualsOrdinal(text, first) || StringUtil.EqualsOrdinal(text, second);
    }

    public static bool EqualsAny(string text, string first, string second, string third)
    {
        return StringUtil.EqualsOrdinal(text, first) || StringUtil.EqualsOrdinal(text, second) || StringUtil.EqualsOrdinal(text, third);
    }

    /// <summary>
    /// object.Equals dispatches to string equality, which is ordinal, so this matches
    /// EqualsOrdinal.
    /// </summary>
    public static bool EqualsCurrent(string text, string value)
    {
        return object.Equals(text, value);
    }

    public static void ClearBuilder(System.Text.StringBuilder builder)
    {
        if (builder != null)
        {
            // Setting Length to 0 empties the builder but keeps its capacity.
            builder.Length = 0;
        }
    }

    /// <summary>
    /// Two accumulators read the even and odd positions, each multiplying by 33 (shift by 5 plus
    /// itself) and XORing in the character; in an odd-length string the last character only reaches
    /// the first one. They combine as num + num2 * 1566083941 with integer wraparound, so empty
    /// text returns the seed plus the seed times that multiplier.
    /// </summary>
    public static int HashText(string text)
    {
        int num = 352654597;
        int num2 = num;
        for (int i = 0; i < text.Length; i += 2)
        {
            num = ((num << 5) + num ^ (int)text[i]);
            if (i == text.Length - 1)
            {
                break;
            }
            num2 = ((num2 << 5) + num2 ^ (int)text[i + 1]);
        }
        return num + num2 * 1566083941;
    }
}
