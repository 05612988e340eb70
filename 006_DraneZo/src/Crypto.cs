/// <summary>
/// Converts between AlgorithmKind values and their names held in the string table, in both
/// directions, with exact and lower-cased matching.
/// </summary>
static class Crypto
{
    public static string ToName(AlgorithmKind kind)
    {
        switch (kind)
        {
            case AlgorithmKind.First:
                return StringTable.Get(-1036678484);
            case AlgorithmKind.Second:
                return StringTable.Get(-1036578098);
            case AlgorithmKind.Third:
                return StringTable.Get(-1036571307);
            case AlgorithmKind.Fourth:
                return StringTable.Get(-1036799874);
            case AlgorithmKind.Fifth:
                return StringTable.Get(-1036799989);
            case AlgorithmKind.Sixth:
                // Sixth has no name and maps to null; any value outside the listed cases throws
                // ArgumentException.
                return null;
        }

        throw new System.ArgumentException(StringTable.Get(-1036975539));
    }

    public static bool TryParse(string name, out AlgorithmKind kind)
    {
        // Uses string ==, an ordinal and case-sensitive comparison.
        if (name == StringTable.Get(-1036678484))
        {
            kind = AlgorithmKind.First;
            return true;
        }

        if (name == StringTable.Get(-1036578098))
        {
            kind = AlgorithmKind.Second;
            return true;
        }

        if (name == StringTable.Get(-1036571307))
        {
            kind = AlgorithmKind.Third;
            return true;
        }

        if (name == StringTable.Get(-1036799874))
        {
            kind = AlgorithmKind.Fourth;
            return true;
        }

        if (name == StringTable.Get(-1036799989))
        {
            kind = AlgorithmKind.Fifth;
            return true;
        }

        if (name == StringTable.Get(-1036671220))
        {
            kind = AlgorithmKind.Sixth;
            return true;
        }

        // When nothing matches, kind is still set to First, so callers must check the return value
        // rather than kind.
        kind = AlgorithmKind.First;
        return false;
    }

    public static bool TryParseIgnoreCase(string name, out AlgorithmKind kind)
    {
        // ToLower uses the current culture, and only the lowered input is compared, so a table
        // entry can match only if it is already lowercase.
        string lowered = name.ToLower();

        if (lowered == StringTable.Get(-1036678484))
        {
            kind = AlgorithmKind.First;
            return true;
        }

        if (lowered == StringTable.Get(-1036578098))
        {
            kind = AlgorithmKind.Second;
            return true;
        }

        if (lowered == StringTable.Get(-1036571307))
        {
            kind = AlgorithmKind.Third;
            return true;
        }

        // The Fourth and Fifth checks read different table entries from the ones TryParse and
        // ToName use.
        if (lowered == StringTable.Get(-1036572324))
        {
            kind = AlgorithmKind.Fourth;
            return true;
        }

        if (lowered == StringTable.Get(-1036570663))
        {
            kind = AlgorithmKind.Fifth;
            return true;
        }

        if (lowered == StringTable.Get(-1036671220))
        {
            kind = AlgorithmKind.Sixth;
            return true;
        }

        kind = AlgorithmKind.First;
        return false;
    }
}
