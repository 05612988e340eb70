/*
 * Caches font entries and writes each unresolved entry that has characters to a single output
 * stream, using a writer chosen by a format string. Entries are keyed by a name and hash taken
 * from the font's biih() object. GetTypeName builds display names by stripping whitespace and
 * appending style suffixes. When UseShortNames is set it also adds a prefix, and ResolveName sets
 * that flag from embedFonts before calling the base. ResolveName therefore has to run before
 * GetTypeName for the flag to take effect.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class ExportWriter : FontEntryCache
{
    private readonly Stream output;
    /// <summary>
    /// Written by ResolveName and read by GetTypeName; it keeps the last embedFonts value passed
    /// in.
    /// </summary>
    protected internal bool UseShortNames;
    /// <summary>
    /// Shared by all instances and filled once by the static constructor; several keys map to the
    /// same target string.
    /// </summary>
    private static readonly Dictionary<string, string> nameMap = new Dictionary<string, string>();

    public ExportWriter(Stream strm)
    {
        output = strm;
    }

    static ExportWriter()
    {
        nameMap[StringTable5.Lookup(-844714228)] = StringTable5.Lookup(-844714213);
        nameMap[StringTable5.Lookup(-844714199)] = StringTable5.Lookup(-844714047);
        nameMap[StringTable5.Lookup(-844714018)] = StringTable5.Lookup(-844714008);
        nameMap[StringTable5.Lookup(-844714105)] = StringTable5.Lookup(-844714085);
        nameMap[StringTable5.Lookup(-844714060)] = StringTable5.Lookup(-844715955);
        nameMap[StringTable5.Lookup(-844715931)] = StringTable5.Lookup(-844715910);
        nameMap[StringTable5.Lookup(-844716002)] = StringTable5.Lookup(-844715991);
        nameMap[StringTable5.Lookup(-844715837)] = StringTable5.Lookup(-844715814);
        nameMap[StringTable5.Lookup(-844715792)] = StringTable5.Lookup(-844715896);
        nameMap[StringTable5.Lookup(-844715857)] = StringTable5.Lookup(-844715709);
        nameMap[StringTable5.Lookup(-844715674)] = StringTable5.Lookup(-844727656);
        nameMap[StringTable5.Lookup(-844715662)] = StringTable5.Lookup(-844727656);
        nameMap[StringTable5.Lookup(-844715776)] = StringTable5.Lookup(-844727656);
        nameMap[StringTable5.Lookup(-844715752)] = StringTable5.Lookup(-844715714);
        nameMap[StringTable5.Lookup(-844715573)] = StringTable5.Lookup(-844715714);
        nameMap[StringTable5.Lookup(-844715549)] = StringTable5.Lookup(-844715714);
    }

    public override IValueFormatter __n77d38615aaba0ac3167a0395()
    {
        return HandlerRegistry.GetInstance().Get(StringTable5.Lookup(-844715643));
    }

    protected internal override void RegisterEntry(CacheEntry type, bool embedFonts, string formatProcessor)
    {
    }

    public override string ResolveName(FontInstance model, IValueFormatter processor, bool embedFonts, string directoryPath)
    {
        UseShortNames = embedFonts;
        return base.ResolveName(model, processor, embedFonts, directoryPath);
    }

    public void ExportAll(bool useFileName, string outFormat)
    {
        // Already-resolved entries and entries whose font has no characters are skipped. Each
        // remaining entry is marked resolved before writing, so a later call does not export it
        // again.
        foreach (CacheEntry type in GetEntries())
        {
            if (!type.IsResolved())
            {
                if (type.__ne43937aa698e441fb4cbdde9().GetCharacters().Count <= 0) continue;
                TextLayoutBase saver = null;
                type.SetResolved(true);
                // The output is flushed before and after each entry's writer runs.
                output.Flush();
                if (useFileName)
                {
                    // The descriptor is replaced by the result of calling
                    // __n05f985ecf000a5cdec08d196 with 1000f before writing.
                    type.descriptor = (FontInstance)type.descriptor.__n05f985ecf000a5cdec08d196(1000f);
                    if (outFormat.Equals(StringTable5.Lookup(-844715627)))
                        saver = new PathStreamWriter(output);
                    else if (outFormat.Equals(StringTable5.Lookup(-844715623)))
                        throw new ArgumentException(StringTable5.Lookup(-844715603));
                    else if (outFormat.Equals(StringTable5.Lookup(-844715431)))
                    {
                        saver = new FontSubsetWriter(type.__ne43937aa698e441fb4cbdde9(), new ContentWriter3(output));
                        // Drops the first two characters of the display name when it starts with
                        // the same prefix GetTypeName adds under UseShortNames.
                        if (type.GetDisplayName().StartsWith(StringTable5.Lookup(-844715414)))
                            ((FontSubsetWriter)saver).SetFontName(type.GetDisplayName().Substring(2));
                    }
                }
                else return;
                saver.Setup(type.__nfdba9b1932336ea9e0d8addd(), type.GetFallback(), type.GetDisplayName());
                output.Flush();
            }
        }
    }

    private static bool ContainsKnownMarker(FontInstance font)
    {
        string content = font.GetName().ToLower();
        // Lowercases the font name and returns true as soon as any one of ten marker substrings
        // occurs in it.
        if (
                content.IndexOf(StringTable5.Lookup(-844715407)) < 0
                && content.IndexOf(StringTable5.Lookup(-844715519)) < 0
                && content.IndexOf(StringTable5.Lookup(-844715504)) < 0
                && content.IndexOf(StringTable5.Lookup(-844715486)) < 0
                && content.IndexOf(StringTable5.Lookup(-844715468)) < 0
                && content.IndexOf(StringTable5.Lookup(-844715314)) < 0
                && content.IndexOf(StringTable5.Lookup(-844715297)) < 0
                && content.IndexOf(StringTable5.Lookup(-844715293)) < 0
                && content.IndexOf(StringTable5.Lookup(-844715280)) < 0
                && content.IndexOf(StringTable5.Lookup(-844715379)) < 0)
            return false;
        return true;
    }

    internal FontInstance FindExisting(FontInstance stream)
    {
        // Returns the cached font stored under the same key as the given font, or null when no
        // entry has that key.
        string key = BuildKey(stream);
        if (entries.ContainsKey(key))
            return entries[key].__ne43937aa698e441fb4cbdde9();
        return null;
    }

    protected override string BuildKey(FontInstance stream)
    {
        return BuildKey2(stream);
    }

    public static string BuildKey2(FontInstance stream)
    {
        int hash = stream.__nfdba9b1932336ea9e0d8addd().biih().GetHashCode();
        // The key is crxg() of the font's biih() object, then a separator, then that object's hash
        // code. For example, a name N with hash 42 gives N, the separator and "42".
        return stream.__nfdba9b1932336ea9e0d8addd().biih().crxg() + StringTable5.Lookup(-844715376) + hash.ToString();
    }

    protected internal override FontInstance Normalize(FontInstance stream)
    {
        return stream;
    }

    protected internal override string GetKeyName(TransformedFont element)
    {
        // Only the ClipRegion2 overload supports key names; that overload casts through object to
        // FontInstance and throws InvalidCastException for any other type.
        throw new InvalidOperationException();
    }

    protected internal override string GetKeyName(ClipRegion2 value)
    {
        return GetTypeName((FontInstance)(object)value);
    }

    protected internal string GetTypeName(FontInstance font)
    {
        string name = font.BaseFont().Name;
        var sb2 = new StringBuilder();
        // Whitespace is removed, so "Times New Roman" becomes "TimesNewRoman".
        for (int i = 0; i < name.Length; i++)
        {
            char ch = name[i];
            if (!Char.IsWhiteSpace(ch))
                sb2.Append(ch);
        }

        bool bl = false;
        // With both biij and biik true, the name gets the first suffix and then the second. With
        // only biik true, a connecting string goes in place of the first suffix before the second.
        if (font.__nfdba9b1932336ea9e0d8addd().biij())
        {
            bl = true;
            sb2.Append(StringTable5.Lookup(-844715368));
        }
        if (font.__nfdba9b1932336ea9e0d8addd().biik())
            sb2.Append((bl ? String.Empty : StringTable5.Lookup(-844748075)) + StringTable5.Lookup(-844715348));
        name = sb2.ToString();
        if (UseShortNames)
        {
            // Under UseShortNames the built name goes through FontPatcher.CreateRandomPrefix and
            // then gets the prefix that ExportAll strips.
            name = FontPatcher.CreateRandomPrefix(name);
            return StringTable5.Lookup(-844715414) + name;
        }
        return name;
    }
}
