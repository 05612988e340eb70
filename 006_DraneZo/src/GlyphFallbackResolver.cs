/// <summary>
/// Maps a character code to a glyph index by trying each of the host's lookup entries in order and
/// keeping the first nonzero result from that entry's first table. With no entries or no match it
/// returns SymbolKey(0). CanProcess accepts everything.
/// </summary>
internal sealed class GlyphFallbackResolver : StreamProcessorBase
{
    /// <summary>
    /// Returns constant flag always <value>true</value>
    /// </summary>
    public override bool CanProcess() => true;

    public override GlyphInfo Evaluate(int code)
    {
        var glyphIndex = 0u;
        var entries = typedHost.__ndb064bcc0e5abdf50b6df8d6().eddd().GetAllEntries();

        if (entries.Length != 0)
            glyphIndex = FindGlyphIndex(entries, (char)code);

        return new SymbolKey(glyphIndex);
    }

    private uint FindGlyphIndex(LookupTable4.EntryKey[] entries, char ch)
    {
        var glyphIndex = 0u;

        foreach (var entry in entries)
        {
            glyphIndex = typedHost.__ndb064bcc0e5abdf50b6df8d6().eddd().GetEntries(entry.GetPlatformId(), entry.GetEncodingId())[0].__n1b7f34d7fad25837c3b0ee6a(ch);
            if (glyphIndex != 0)
                return glyphIndex;
        }

        return glyphIndex;
    }
}
