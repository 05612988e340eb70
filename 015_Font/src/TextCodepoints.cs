using System.Collections.Generic;
using System.Globalization;

internal static class TextCodepoints
{
    public static bool TryGetCodepoints(string text, out uint[] codepoints)
    {
        int[] errorIndices;
        return TryGetCodepointsWithErrors(text, out codepoints, out errorIndices);
    }

    public static bool TryGetCodepointsWithErrors(string text, out uint[] codepoints, out int[] errorIndices)
    {
        List<uint> values = new List<uint>();
        List<int> errors = new List<int>();
        // Works on text elements, so one index counts one element, not one UTF-16 unit.
        TextElementEnumerator enumerator = StringInfo.GetTextElementEnumerator(text);
        int index = 0;
        while (enumerator.MoveNext())
        {
            string element = enumerator.Current.ToString();
            // Only the leading char (or surrogate pair) of a longer element is read; combining marks
            // after it are dropped.
            if (element.Length == 1 || !char.IsSurrogate(element[0]))
            {
                values.Add(element[0]);
            }
            else
            {
                uint codepoint;
                if (!CombineSurrogates(element[0], element[1], out codepoint))
                {
                    errors.Add(index);
                }
                // The value is stored even when the pair is rejected, so the output indices stay
                // aligned with the elements.
                values.Add(codepoint);
            }
            index++;
        }

        codepoints = values.ToArray();
        errorIndices = errors.ToArray();
        return errors.Count == 0;
    }

    private static bool CombineSurrogates(uint high, uint low, out uint codepoint)
    {
        // Example: D83D and DE00 give 0x10000 + 0x3D*0x400 + 0x200 = 0x1F600.
        int highPart = 0x10000 + ((int)high - 0xD800) * 0x400;
        codepoint = (uint)highPart + (low - 0xDC00u);
        // A pair counts as valid only when it is a high surrogate followed by a low surrogate.
        return high >= 0xD800 && high <= 0xDBFF && low >= 0xDC00 && low <= 0xDFFF;
    }
}
