/// <summary>
/// Stateless helpers that can be called in any order: marker detection and keyword or name mapping
/// through StringTable5 lookups, conversion between character codes and the Unicode Private Use
/// ranges by a fixed 0xF000 offset, and a brush-key comparison over render settings.
/// </summary>
internal static class TextHelpers
{
    public static bool HasPathMarker(string text)
    {
        if (text.IndexOf(StringTable5.Lookup(-844727656)) <= -1 && text.IndexOf(StringTable5.Lookup(-844769609)) <= -1 && text.IndexOf(StringTable5.Lookup(-844769608)) <= -1)
        {
            // Reached only when the first three markers are absent, so the method returns true if
            // any of the four markers occurs anywhere in text.
            return text.IndexOf(StringTable5.Lookup(-844769464)) > -1;
        }

        return true;
    }

    public static string NormalizeKeyword(string text)
    {
        if (text == StringTable5.Lookup(-844769447))
        {
            return StringTable5.Lookup(-844734844);
        }
        // These two inputs map to the same output; any input matching none of the checks is
        // returned unchanged.
        if (text == StringTable5.Lookup(-844769426) || text == StringTable5.Lookup(-844769424))
        {
            return StringTable5.Lookup(-844735122);
        }
        if (text == StringTable5.Lookup(-844769535))
        {
            return StringTable5.Lookup(-844734840);
        }
        if (text == StringTable5.Lookup(-844769507))
        {
            return StringTable5.Lookup(-844734803);
        }

        return text;
    }

    public static int StripPrivateUseOffset(int code)
    {
        if (IsPrivateUseChar(code))
        {
            // 61440 is 0xF000, so 0xF041 becomes 0x41.
            return code - 61440;
        }

        return code;
    }

    public static bool IsPrivateUseChar(int code)
    {
        // The inclusive ranges are 0xE000–0xF8FF, 0xF0000–0xFFFFD and 0x100000–0x10FFFD, which are
        // the Unicode Private Use Area and its two supplementary planes.
        if ((code < 57344 || code > 63743) && (code < 983040 || code > 1048573))
        {
            if (code >= 1048576)
            {
                return code <= 1114109;
            }

            return false;
        }

        return true;
    }

    public static int AddPrivateUseOffset(int code)
    {
        return code + 61440;
    }

    public static string MapSpecialName(string text)
    {
        if (!(text == StringTable5.Lookup(-844999423)))
        {
            if (!(text == StringTable5.Lookup(-844999407)))
            {
                if (!(text == StringTable5.Lookup(-844665066)))
                {
                    if (text == StringTable5.Lookup(-844999387))
                    {
                        return StringTable5.Lookup(-844999216);
                    }
                    if (text == StringTable5.Lookup(-844999384))
                    {
                        return StringTable5.Lookup(-844999200);
                    }
                    // Unlike NormalizeKeyword, an unmatched name yields null, so callers must
                    // check the result.
                    return null;
                }
                return StringTable5.Lookup(-844999219);
            }
            return StringTable5.Lookup(-844999364);
        }
        return StringTable5.Lookup(-844734844);
    }

    public static bool DiffersFromLast(IRenderSettings settings, int index)
    {
        if (settings.Brush()[index] == null)
        {
            return false;
        }

        if (!settings.IsVisible())
        {
            return true;
        }

        // Compares the key at index with the first brush entry's key using ==; a null entry
        // returns false, and hidden settings return true before any comparison is made.
        return !(settings.Brush()[index].GetKey() == settings.Brush().GetFirst().GetKey());
    }
}
