using System.Collections.Generic;
using System.Text;

internal sealed class CombiningDotRemover
{
    /// <summary>
    /// In a text normalized for FC, fetch positions of Turkish I's dots combining diacritics.
    /// </summary>
    private static List<int> FindDotPositions(string text)
    {
        DottedIndexFilter filter = new DottedIndexFilter();
        filter.Text = text;
        List<int> diacriticPositions = new List<int>();

        for (int i = 0; i < filter.Text.Length; i++)
        {
            if (filter.Text[i] == '\u0307')
            {
                diacriticPositions.Add(i);
            }
        }

        diacriticPositions.RemoveAll(filter.IsAfterIOrJ);
        return diacriticPositions;
    }

    /// <summary>
    /// in text normilized for FC to lowercase;
    /// </summary>
    public static string RemoveCombiningDots(string text)
    {
        List<int> diacriticPositions = FindDotPositions(text);

        if (diacriticPositions.Count > 0)
        {
            StringBuilder sb = new StringBuilder(text);

            // Deleting from the highest index down keeps the lower stored indices on the same
            // characters: with dots at 1 and 3, removing 3 first leaves 1 valid.
            for (int i = diacriticPositions.Count - 1; i >= 0; i--)
            {
                int j = diacriticPositions[i];
                if (j >= 0 && j < sb.Length)
                {
                    sb.Remove(j, 1);
                }
            }

            return sb.ToString();
        }
        // With no dots found, the input string itself is returned.
        return text;
    }

    private sealed class DottedIndexFilter
    {
        public string Text;

        internal bool IsAfterIOrJ(int index)
        {
            if (index > 0)
            {
                if (Text[index - 1] == 'I')
                {
                    return true;
                }
            }
            return index > 0 && Text[index - 1] == 'J';
        }
    }
}
