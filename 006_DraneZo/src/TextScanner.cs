/// <summary>
/// Walks a character buffer from CharCursor2, where Flags steps forward one slot and returns the
/// new character. The Consume and Skip methods compare text against Index lookups before moving
/// position; the Consume methods leave position unchanged when the text does not match.
/// </summary>
internal sealed class TextScanner : CharCursor2
{
    public override int Flags()
    {
        // At the last buffer slot it returns -1 without moving, so repeated calls there keep
        // returning -1.
        if (position == length - 1)
        {
            return -1;
        }

        position++;
        return buffer[position];
    }

    public bool ConsumeText(string text)
    {
        return ConsumeText(text, 1);
    }

    public bool ConsumeTextAtStart(string text)
    {
        return ConsumeText(text, 0);
    }

    public bool ConsumeTextIgnoreCase(string text)
    {
        // Unlike ConsumeText it advances through Flags, one call per character, so position stops
        // at the last buffer slot instead of running past it.
        if (MatchesIgnoreCase(text, 1))
        {
            int count = text.Length;
            while (count-- > 0)
            {
                Flags();
            }
            return true;
        }

        return false;
    }

    public bool SkipUntilText(string text)
    {
        // Text must be non-empty, since text[0] is read before any check.
        char first = text[0];
        int count = text.Length;
        int current;
        while ((current = Flags()) != -1)
        {
            if (current == first)
            {
                bool match = true;
                for (int i = 1; i < count; i++)
                {
                    if (text[i] != Index(i))
                    {
                        match = false;
                    }
                }

                if (match)
                {
                    // After a full match Flags runs count - 1 times: for "abc" with 'a' found at
                    // p, position ends at p + 2, on the 'c'.
                    count--;
                    while (count-- > 0)
                    {
                        Flags();
                    }
                    return true;
                }
            }
        }

        return false;
    }

    private bool ConsumeText(string text, int offset)
    {
        if (Matches(text, offset))
        {
            position += text.Length;
            return true;
        }

        return false;
    }

    private bool Matches(string text, int offset)
    {
        for (int i = 0; i < text.Length; i++)
        {
            // Index can return -1, which never equals a char, so reading past the end counts as a
            // mismatch.
            if (text[i] != Index(offset + i))
            {
                return false;
            }
        }

        return true;
    }

    private bool MatchesIgnoreCase(string text, int offset)
    {
        for (int i = 0; i < text.Length; i++)
        {
            int current = Index(offset + i);
            if (current == -1)
            {
                return false;
            }

            if (char.ToUpper(text[i]) != char.ToUpper((char)current))
            {
                return false;
            }
        }

        return true;
    }
}
