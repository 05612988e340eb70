/*
 * Maps encoding names to System.Text.Encoding instances, falling back to UTF-8 without a byte
 * order mark when a name is null or unknown. It also holds two string tables, one of preferred
 * names and one of aliases, and a routine that percent-escapes text for URLs. Single encodings sit
 * in Lazy fields and are built on first use. The name map and both string tables are built on
 * first use behind double-checked locks that share one lock object. Every code-page encoding goes
 * through CreateEncoding, which registers the code-pages provider before resolving a name. Names
 * and the escaping prefix come from StringDecoder2 by numeric id.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;

/// <summary>
/// A static class with no instance state. Each table and encoding is built at most once and then
/// shared by every caller for the life of the process.
/// </summary>
internal static class EncodingLookup
{

    /// <summary>
    /// The one lock used by all three table getters. A thread building one table therefore blocks
    /// threads that are waiting for either of the other two, but only until the first build is
    /// done.
    /// </summary>
    private static readonly object syncRoot = new object();

    /// <summary>
    /// The Lazy default mode is ExecutionAndPublication, so each factory runs once even under
    /// concurrent access. If the factory throws, Lazy caches the exception and rethrows it on every
    /// later read of Value. UTF8Encoding(false) returns an empty preamble, so writers that use it
    /// put no BOM in front of the text.
    /// </summary>
    private static readonly Lazy<System.Text.Encoding> utf8NoBom = new Lazy<System.Text.Encoding>(() => new UTF8Encoding(false));
    /// <summary>
    /// The UnicodeEncoding arguments are (bigEndian, byteOrderMark). Here (true, false) gives
    /// UTF-16 in big-endian byte order with no BOM.
    /// </summary>
    private static readonly Lazy<System.Text.Encoding> utf16BigEndian = new Lazy<System.Text.Encoding>(() => new UnicodeEncoding(true, false));
    /// <summary>
    /// The arguments (false, false) give UTF-16 in little-endian byte order with no BOM. Only this
    /// field and the one above count as Unicode in IsUnicodeEncoding and NormalizeEncoding.
    /// </summary>
    private static readonly Lazy<System.Text.Encoding> utf16LittleEndian = new Lazy<System.Text.Encoding>(() => new UnicodeEncoding(false, false));

    // The other encodings are resolved from code pages.
    private static readonly Lazy<System.Text.Encoding> codePage04 = new Lazy<System.Text.Encoding>(() => CreateEncoding(StringDecoder2.GetString(1580265271)));
    /// <summary>
    /// Each code-page field passes a name id to CreateEncoding on its first Value read. Some of
    /// these ids are also keys in CreateEncodings, so those names resolve to the same instance that
    /// the public accessor returns.
    /// </summary>
    private static readonly Lazy<System.Text.Encoding> codePage05 = new Lazy<System.Text.Encoding>(() => CreateEncoding(StringDecoder2.GetString(1580265412)));
    private static readonly Lazy<System.Text.Encoding> codePage06 = new Lazy<System.Text.Encoding>(() => CreateEncoding(StringDecoder2.GetString(1580265429)));
    private static readonly Lazy<System.Text.Encoding> codePage07 = new Lazy<System.Text.Encoding>(() => CreateEncoding(StringDecoder2.GetString(1580466394)));
    private static readonly Lazy<System.Text.Encoding> codePage08 = new Lazy<System.Text.Encoding>(() => CreateEncoding(StringDecoder2.GetString(1580265451)));
    private static readonly Lazy<System.Text.Encoding> codePage09 = new Lazy<System.Text.Encoding>(() => CreateEncoding(StringDecoder2.GetString(1580265461)));
    private static readonly Lazy<System.Text.Encoding> codePage10 = new Lazy<System.Text.Encoding>(() => CreateEncoding(StringDecoder2.GetString(1580265350)));
    private static readonly Lazy<System.Text.Encoding> codePage11 = new Lazy<System.Text.Encoding>(() => CreateEncoding(StringDecoder2.GetString(1580291178)));
    private static readonly Lazy<System.Text.Encoding> codePage12 = new Lazy<System.Text.Encoding>(() => CreateEncoding(StringDecoder2.GetString(1580265363)));
    private static readonly Lazy<System.Text.Encoding> codePage13 = new Lazy<System.Text.Encoding>(() => CreateEncoding(StringDecoder2.GetString(1580265404)));
    private static readonly Lazy<System.Text.Encoding> codePage14 = new Lazy<System.Text.Encoding>(() => CreateEncoding(StringDecoder2.GetString(1580265033)));
    private static readonly Lazy<System.Text.Encoding> codePage15 = new Lazy<System.Text.Encoding>(() => CreateEncoding(StringDecoder2.GetString(1580265050)));
    private static readonly Lazy<System.Text.Encoding> codePage16 = new Lazy<System.Text.Encoding>(() => CreateEncoding(StringDecoder2.GetString(1580265063)));
    private static readonly Lazy<System.Text.Encoding> codePage17 = new Lazy<System.Text.Encoding>(() => CreateEncoding(StringDecoder2.GetString(1580265072)));
    private static readonly Lazy<System.Text.Encoding> codePage18 = new Lazy<System.Text.Encoding>(() => CreateEncoding(StringDecoder2.GetString(1580264989)));
    private static readonly Lazy<System.Text.Encoding> codePage19 = new Lazy<System.Text.Encoding>(() => CreateEncoding(StringDecoder2.GetString(1580265004)));
    private static readonly Lazy<System.Text.Encoding> codePage20 = new Lazy<System.Text.Encoding>(() => CreateEncoding(StringDecoder2.GetString(1580265023)));
    private static readonly Lazy<System.Text.Encoding> codePage21 = new Lazy<System.Text.Encoding>(() => CreateEncoding(StringDecoder2.GetString(1580265166)));
    private static readonly Lazy<System.Text.Encoding> codePage22 = new Lazy<System.Text.Encoding>(() => CreateEncoding(StringDecoder2.GetString(1580265177)));
    private static readonly Lazy<System.Text.Encoding> codePage23 = new Lazy<System.Text.Encoding>(() => CreateEncoding(StringDecoder2.GetString(1580469705)));
    private static readonly Lazy<System.Text.Encoding> codePage24 = new Lazy<System.Text.Encoding>(() => CreateEncoding(StringDecoder2.GetString(1580265195)));


    /// <summary>
    /// Case-insensitive map from name to encoding. It stays null until GetEncodings first builds it
    /// and is never reset afterwards.
    /// </summary>
    private static Dictionary<string, System.Text.Encoding> encodings;
    /// <summary>
    /// Maps a name to its preferred spelling. StringDictionary stores keys in lower case, so
    /// lookups here ignore case.
    /// </summary>
    private static StringDictionary preferredNames;
    /// <summary>
    /// Maps an alias to a name that is then looked up in the encodings map. Like preferredNames,
    /// its keys are matched without regard to case.
    /// </summary>
    private static StringDictionary aliases;

    /// <summary>
    /// Double-checked initialisation. The outer null test skips the lock once the map exists, and
    /// the inner test stops a second build by a thread that was waiting on the lock. If
    /// CreateEncodings throws, the field stays null and the next call tries the build again.
    /// </summary>
    private static Dictionary<string, System.Text.Encoding> GetEncodings()
    {
        if (null == encodings)
        {
            lock (syncRoot)
            {
                if (null == encodings)
                {
                    encodings = CreateEncodings();
                }
            }
        }
        return encodings;
    }

    /// <summary>
    /// Same double-checked pattern as GetEncodings, but for the preferred-name table.
    /// </summary>
    private static StringDictionary GetPreferredNames()
    {
        if (null == preferredNames)
        {
            lock (syncRoot)
            {
                if (null == preferredNames)
                {
                    preferredNames = CreatePreferredNames();
                }
            }
        }
        return preferredNames;
    }

    /// <summary>
    /// Same double-checked pattern as GetEncodings, but for the alias table.
    /// </summary>
    private static StringDictionary GetAliases()
    {
        if (null == aliases)
        {
            lock (syncRoot)
            {
                if (null == aliases)
                {
                    aliases = CreateAliases();
                }
            }
        }
        return aliases;
    }

    public static System.Text.Encoding Utf8NoBomEncoding() { return utf8NoBom.Value; } // Default fallback encoding.
    public static System.Text.Encoding Utf16BigEndianEncoding() { return utf16BigEndian.Value; }
    public static System.Text.Encoding Utf16LittleEndianEncoding() { return utf16LittleEndian.Value; }
    /// <summary>
    /// Each code-page accessor forces its Lazy field on the first call. If the name cannot be
    /// resolved, that call and every later one throw the cached exception.
    /// </summary>
    public static System.Text.Encoding CodePage04Encoding() { return codePage04.Value; }
    public static System.Text.Encoding CodePage05Encoding() { return codePage05.Value; }
    public static System.Text.Encoding CodePage06Encoding() { return codePage06.Value; }
    public static System.Text.Encoding CodePage07Encoding() { return codePage07.Value; }
    public static System.Text.Encoding CodePage08Encoding() { return codePage08.Value; }
    public static System.Text.Encoding CodePage09Encoding() { return codePage09.Value; }
    public static System.Text.Encoding CodePage10Encoding() { return codePage10.Value; }
    public static System.Text.Encoding CodePage11Encoding() { return codePage11.Value; }
    public static System.Text.Encoding CodePage12Encoding() { return codePage12.Value; }
    public static System.Text.Encoding CodePage13Encoding() { return codePage13.Value; }
    public static System.Text.Encoding CodePage14Encoding() { return codePage14.Value; }
    public static System.Text.Encoding CodePage15Encoding() { return codePage15.Value; }
    public static System.Text.Encoding CodePage16Encoding() { return codePage16.Value; }
    public static System.Text.Encoding CodePage17Encoding() { return codePage17.Value; }
    public static System.Text.Encoding CodePage18Encoding() { return codePage18.Value; }
    public static System.Text.Encoding CodePage19Encoding() { return codePage19.Value; }
    public static System.Text.Encoding CodePage20Encoding() { return codePage20.Value; }
    public static System.Text.Encoding CodePage21Encoding() { return codePage21.Value; }
    public static System.Text.Encoding CodePage22Encoding() { return codePage22.Value; }
    public static System.Text.Encoding CodePage23Encoding() { return codePage23.Value; }
    public static System.Text.Encoding CodePage24Encoding() { return codePage24.Value; }



    /// <summary>
    /// Uses Encoding.Equals rather than reference identity, so the result depends on Encoding's own
    /// equality rules. UTF-16 in either byte order counts; UTF-8 and the code pages return false.
    /// </summary>
    public static bool IsUnicodeEncoding(System.Text.Encoding a)
    {
        return(Utf16BigEndianEncoding().Equals(a) || Utf16LittleEndianEncoding().Equals(a));
    }

    /// <summary>
    /// Swaps UTF-16 in either byte order for UTF-8 without BOM and returns any other encoding, null
    /// included, unchanged. For example, the little-endian instance goes in and the UTF-8 instance
    /// comes out.
    /// </summary>
    public static System.Text.Encoding NormalizeEncoding(System.Text.Encoding a)
    {
        return ((Utf16BigEndianEncoding().Equals(a)) || (Utf16LittleEndianEncoding().Equals(a))) ? Utf8NoBomEncoding() : a;
    }

    /// <summary>
    /// Percent-escapes the text and throws away TryEncodeForUrl's flag saying whether anything was
    /// escaped. The result always starts with that method's fixed prefix.
    /// </summary>
    public static string EncodeForUrl(string a)
    {
        string b;
        TryEncodeForUrl(a, out b);
        return b;
    }

    /// <summary>
    /// Checks the name map only, ignoring case. Aliases are not consulted and there is no fallback.
    /// Dictionary.ContainsKey throws on a null key, so this method has no null-tolerant path.
    /// </summary>
    public static bool HasEncoding(string a)
    {
        return GetEncodings().ContainsKey(a);
    }

    /// <summary>
    /// Two-stage fallback. If name a is missing or null, name b is resolved through
    /// GetEncoding(string), which falls back to UTF-8 without BOM. So GetEncoding("unknown", null)
    /// returns the UTF-8 instance and never throws for an unknown name.
    /// </summary>
    public static System.Text.Encoding GetEncoding(string a, string b)
    {
        if (null != a)
        {
            System.Text.Encoding c;
            if (GetEncodings().TryGetValue(a, out c))
            {
                return c;
            }
        }
        return GetEncoding(b);
    }

    /// <summary>
    /// A null a skips the lookup, because Dictionary.TryGetValue throws on a null key. Any miss
    /// returns b exactly as given, even when b is null.
    /// </summary>
    public static System.Text.Encoding GetEncoding(string a, System.Text.Encoding b)
    {
        if (null != a)
        {
            System.Text.Encoding c;
            if (GetEncodings().TryGetValue(a, out c))
            {
                return c;
            }
        }
        return b;
    }

    /// <summary>
    /// A name that is null or not in the map yields the shared UTF-8 instance without BOM.
    /// </summary>
    public static System.Text.Encoding GetEncoding(string a)
    {
        return GetEncoding(a, Utf8NoBomEncoding());
    }

    /// <summary>
    /// Resolves in two steps: alias to name through the alias table, then name to encoding through
    /// GetEncoding(string). An unknown alias, or an alias whose target name is not a key in the
    /// encodings map, ends in UTF-8 without BOM.
    /// </summary>
    public static System.Text.Encoding GetEncodingByAlias(string a)
    {
        if (GetAliases().ContainsKey(a))
        {
            return GetEncoding(GetAliases()[a]);
        }
        return Utf8NoBomEncoding();
    }

    /// <summary>
    /// Returns the stored preferred spelling when the key matches, ignoring case, and otherwise
    /// returns the argument as given. Several keys may map to the same preferred value.
    /// </summary>
    public static string GetPreferredName(string a)
    {
        if (GetPreferredNames().ContainsKey(a))
            return GetPreferredNames()[a];
        return a;
    }



    /// <summary>
    /// Registers the code-pages provider before every lookup, so code-page names resolve whichever
    /// Lazy field or table is built first. Encoding.GetEncoding(string) throws ArgumentException
    /// for a name no registered provider knows.
    /// </summary>
    private static System.Text.Encoding CreateEncoding(string a)
    {
        System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
        return System.Text.Encoding.GetEncoding(a);
    }



    /// <summary>
    /// A new table is built on every call; GetPreferredNames keeps the first one.
    /// StringDictionary.Add throws if two keys match ignoring case, so the initialiser keys must
    /// differ ignoring case.
    /// </summary>
    private static StringDictionary CreatePreferredNames()
    {
        return new StringDictionary()
        {
            { StringDecoder2.GetString(1580291700), StringDecoder2.GetString(1580272168) },
            { StringDecoder2.GetString(1580265206), StringDecoder2.GetString(1580265093) },
            { StringDecoder2.GetString(1580264989), StringDecoder2.GetString(1580265112) },
            { StringDecoder2.GetString(1580265004), StringDecoder2.GetString(1580265131) },
            { StringDecoder2.GetString(1580265023), StringDecoder2.GetString(1580265146) },
            { StringDecoder2.GetString(1580265166), StringDecoder2.GetString(1580263749) },
            { StringDecoder2.GetString(1580263764), StringDecoder2.GetString(1580263783) },
            { StringDecoder2.GetString(1580263798), StringDecoder2.GetString(1580263681) },
            { StringDecoder2.GetString(1580263696), StringDecoder2.GetString(1580263715) },
            { StringDecoder2.GetString(1580263730), StringDecoder2.GetString(1580263903) },
            { StringDecoder2.GetString(1580263912), StringDecoder2.GetString(1580263930) },
            { StringDecoder2.GetString(1580265177), StringDecoder2.GetString(1580263812) },
            { StringDecoder2.GetString(1580263830), StringDecoder2.GetString(1580263840) },
            { StringDecoder2.GetString(1580263858), StringDecoder2.GetString(1580263516) },
            { StringDecoder2.GetString(1580263534), StringDecoder2.GetString(1580263544) },
            { StringDecoder2.GetString(1580263434), StringDecoder2.GetString(1580263449) },
            { StringDecoder2.GetString(1580263468), StringDecoder2.GetString(1580263459) },
            { StringDecoder2.GetString(1580263478), StringDecoder2.GetString(1580263624) },
            { StringDecoder2.GetString(1580466394), StringDecoder2.GetString(1580485959) },
            { StringDecoder2.GetString(1580263618), StringDecoder2.GetString(1580263633) },
            { StringDecoder2.GetString(1580263652), StringDecoder2.GetString(1580263670) },
            { StringDecoder2.GetString(1580263552), StringDecoder2.GetString(1580483255) },
            { StringDecoder2.GetString(1580263568), StringDecoder2.GetString(1580485976) },
            { StringDecoder2.GetString(1580469560), StringDecoder2.GetString(1580483217) },
            { StringDecoder2.GetString(1580263591), StringDecoder2.GetString(1580263610) },
            { StringDecoder2.GetString(1580264267), StringDecoder2.GetString(1580263610) },
        };
    }

    /// <summary>
    /// Each value is an encoding name for GetEncoding(string), not an encoding. Different aliases
    /// may share a target, as several here do. Keys must stay distinct ignoring case, or Add throws
    /// and the table build fails.
    /// </summary>
    private static StringDictionary CreateAliases()
    {
        return new StringDictionary()
        {
            { StringDecoder2.GetString(1580646320), StringDecoder2.GetString(1580265050) },
            { StringDecoder2.GetString(1580645944), StringDecoder2.GetString(1580265350) },
            { StringDecoder2.GetString(1580644632), StringDecoder2.GetString(1580265350) },
            { StringDecoder2.GetString(1580644696), StringDecoder2.GetString(1580265350) },
            { StringDecoder2.GetString(1580719262), StringDecoder2.GetString(1580265461) },
            { StringDecoder2.GetString(1580645366), StringDecoder2.GetString(1580263681) },
            { StringDecoder2.GetString(1580644560), StringDecoder2.GetString(1580265063) },
            { StringDecoder2.GetString(1580644492), StringDecoder2.GetString(1580265050) },
            { StringDecoder2.GetString(1580644978), StringDecoder2.GetString(1580265033) },
            { StringDecoder2.GetString(1580644445), StringDecoder2.GetString(1580265461) },
            { StringDecoder2.GetString(1580644923), StringDecoder2.GetString(1580265112) },
            { StringDecoder2.GetString(1580631316), StringDecoder2.GetString(1580483255) },
            { StringDecoder2.GetString(1580631438), StringDecoder2.GetString(1580265350) },
            { StringDecoder2.GetString(1580631052), StringDecoder2.GetString(1580263568) },
            { StringDecoder2.GetString(1580631061), StringDecoder2.GetString(1580265404) },
            { StringDecoder2.GetString(1580631475), StringDecoder2.GetString(1580265350) },
            { StringDecoder2.GetString(1580631219), StringDecoder2.GetString(1580265063) },
            { StringDecoder2.GetString(1580631275), StringDecoder2.GetString(1580265063) },
            { StringDecoder2.GetString(1580631893), StringDecoder2.GetString(1580265350) },
            { StringDecoder2.GetString(1580631789), StringDecoder2.GetString(1580265112) },
            { StringDecoder2.GetString(1580630369), StringDecoder2.GetString(1580265350) },
            { StringDecoder2.GetString(1580607170), StringDecoder2.GetString(1580265350) },
            { StringDecoder2.GetString(1580630039), StringDecoder2.GetString(1580265461) },
            { StringDecoder2.GetString(1580630078), StringDecoder2.GetString(1580265112) },
            { StringDecoder2.GetString(1580630481), StringDecoder2.GetString(1580265350) },
            { StringDecoder2.GetString(1580630881), StringDecoder2.GetString(1580265350) },
            { StringDecoder2.GetString(1580631005), StringDecoder2.GetString(1580265451) },
            { StringDecoder2.GetString(1580663290), StringDecoder2.GetString(1580265404) },
            { StringDecoder2.GetString(1580630827), StringDecoder2.GetString(1580265350) },
            { StringDecoder2.GetString(1580630536), StringDecoder2.GetString(1580265350) },
            { StringDecoder2.GetString(1580630745), StringDecoder2.GetString(1580265072) },
            { StringDecoder2.GetString(1580264280), StringDecoder2.GetString(1580265429) },
            { StringDecoder2.GetString(1580264300), StringDecoder2.GetString(1580485959) },
        };
    }

    /// <summary>
    /// Builds the whole map in one pass. Any failure, whether an unresolvable name or two keys
    /// equal ignoring case, throws out of here, so GetEncodings leaves the field null and tries
    /// again on the next call. The initialiser entries reuse the shared Lazy instances, so several
    /// names return the same object.
    /// </summary>
    private static Dictionary<string, System.Text.Encoding> CreateEncodings()
    {
        // OrdinalIgnoreCase compares culture-independently, so lookups and duplicate detection
        // both ignore letter case. Keys added with the initialiser or with Add must differ under
        // this comparer.
        Dictionary<string, System.Text.Encoding> map = new Dictionary<string, System.Text.Encoding>(System.StringComparer.OrdinalIgnoreCase)
        {
            { StringDecoder2.GetString(1580264288), Utf8NoBomEncoding() },
            { StringDecoder2.GetString(1580291700), Utf8NoBomEncoding() },
            { StringDecoder2.GetString(1580264200), Utf8NoBomEncoding() },
            { StringDecoder2.GetString(1580467732), Utf16LittleEndianEncoding() },
            { StringDecoder2.GetString(1580469560), Utf16BigEndianEncoding() },
            { StringDecoder2.GetString(1580263591), Utf16LittleEndianEncoding() },
            { StringDecoder2.GetString(1580264267), Utf16LittleEndianEncoding() },
            { StringDecoder2.GetString(1580264221), CodePage08Encoding() },
            { StringDecoder2.GetString(1580264211), CodePage08Encoding() },
            { StringDecoder2.GetString(1580264253), CodePage08Encoding() },
            { StringDecoder2.GetString(1580264396), CodePage08Encoding() },
            { StringDecoder2.GetString(1580264412), CodePage08Encoding() },
            { StringDecoder2.GetString(1580265451), CodePage08Encoding() },
            { StringDecoder2.GetString(1580264402), CodePage09Encoding() },
            { StringDecoder2.GetString(1580265461), CodePage09Encoding() },
            { StringDecoder2.GetString(1580264417), CodePage09Encoding() },
            { StringDecoder2.GetString(1580264438), CodePage10Encoding() },
            { StringDecoder2.GetString(1580265350), CodePage10Encoding() },
            { StringDecoder2.GetString(1580264325), CodePage10Encoding() },
            { StringDecoder2.GetString(1580264346), CodePage11Encoding() },
            { StringDecoder2.GetString(1580264353), CodePage11Encoding() },
            { StringDecoder2.GetString(1580719329), CodePage11Encoding() },
            { StringDecoder2.GetString(1580264012), CodePage11Encoding() },
            { StringDecoder2.GetString(1580264003), CodePage11Encoding() },
            { StringDecoder2.GetString(1580264023), CodePage11Encoding() },
            { StringDecoder2.GetString(1580264033), CodePage11Encoding() },
            { StringDecoder2.GetString(1580485676), CodePage11Encoding() },
            { StringDecoder2.GetString(1580264052), CodePage11Encoding() },
            { StringDecoder2.GetString(1580263943), CodePage11Encoding() },
            { StringDecoder2.GetString(1580263959), CodePage11Encoding() },
            { StringDecoder2.GetString(1580263972), CodePage11Encoding() },
            { StringDecoder2.GetString(1580263991), CodePage11Encoding() },
            { StringDecoder2.GetString(1580264157), CodePage11Encoding() },
            { StringDecoder2.GetString(1580264148), CodePage11Encoding() },
            { StringDecoder2.GetString(1580469705), CodePage11Encoding() },
            { StringDecoder2.GetString(1580291178), CodePage11Encoding() },
            { StringDecoder2.GetString(1580264171), CodePage11Encoding() },
            { StringDecoder2.GetString(1580264184), CodePage12Encoding() },
            { StringDecoder2.GetString(1580265363), CodePage12Encoding() },
            { StringDecoder2.GetString(1580264079), CodePage12Encoding() },
            { StringDecoder2.GetString(1580264092), CodePage13Encoding() },
            { StringDecoder2.GetString(1580264083), CodePage13Encoding() },
            { StringDecoder2.GetString(1580264125), CodePage13Encoding() },
            { StringDecoder2.GetString(1580266828), CodePage13Encoding() },
            { StringDecoder2.GetString(1580266847), CodePage13Encoding() },
            { StringDecoder2.GetString(1580266863), CodePage13Encoding() },
            { StringDecoder2.GetString(1580266876), CodePage13Encoding() },
            { StringDecoder2.GetString(1580266767), CodePage13Encoding() },
            { StringDecoder2.GetString(1580266773), CodePage13Encoding() },
            { StringDecoder2.GetString(1580266796), CodePage13Encoding() },
            { StringDecoder2.GetString(1580265404), CodePage13Encoding() },
            { StringDecoder2.GetString(1580266787), CodePage13Encoding() },
            { StringDecoder2.GetString(1580266800), CodePage14Encoding() },
            { StringDecoder2.GetString(1580265033), CodePage14Encoding() },
            { StringDecoder2.GetString(1580266951), CodePage14Encoding() },
            { StringDecoder2.GetString(1580266964), CodePage15Encoding() },
            { StringDecoder2.GetString(1580265050), CodePage15Encoding() },
            { StringDecoder2.GetString(1580266987), CodePage15Encoding() },
            { StringDecoder2.GetString(1580267000), CodePage16Encoding() },
            { StringDecoder2.GetString(1580265063), CodePage16Encoding() },
            { StringDecoder2.GetString(1580266895), CodePage16Encoding() },
            { StringDecoder2.GetString(1580266908), CodePage17Encoding() },
            { StringDecoder2.GetString(1580265072), CodePage17Encoding() },
            { StringDecoder2.GetString(1580266899), CodePage17Encoding() },
        };

        // From here, groups of names are added one by one to a single freshly created encoding
        // held in the local variable. All names in one group share that instance, but it differs
        // from any instance a public accessor returns.
        System.Text.Encoding encoding = CreateEncoding(StringDecoder2.GetString(1580266912));
        map.Add(StringDecoder2.GetString(1580266928), encoding);
        map.Add(StringDecoder2.GetString(1580652376), encoding);
        map.Add(StringDecoder2.GetString(1580266912), encoding);
        map.Add(StringDecoder2.GetString(1580266562), encoding);

        // The variable is reassigned for each new group, so each Add must stay after the
        // CreateEncoding it belongs to. Moving it would attach the name to the wrong encoding.
        encoding = CreateEncoding(StringDecoder2.GetString(1580266604));
        map.Add(StringDecoder2.GetString(1580266604), encoding);
        map.Add(StringDecoder2.GetString(1580266619), encoding);

        encoding = CreateEncoding(StringDecoder2.GetString(1580266497));
        map.Add(StringDecoder2.GetString(1580266517), encoding);
        map.Add(StringDecoder2.GetString(1580266497), encoding);
        map.Add(StringDecoder2.GetString(1580266543), encoding);
        map.Add(StringDecoder2.GetString(1580265206), encoding);

        // This and the next groups reuse the Lazy-backed accessors. Lookups by these names
        // therefore return the same object as CodePage18Encoding and the other matching accessors.
        map.Add(StringDecoder2.GetString(1580266556), CodePage18Encoding());
        map.Add(StringDecoder2.GetString(1580264989), CodePage18Encoding());
        map.Add(StringDecoder2.GetString(1580266702), CodePage18Encoding());
        map.Add(StringDecoder2.GetString(1580266713), CodePage18Encoding());
        map.Add(StringDecoder2.GetString(1580266729), CodePage18Encoding());
        map.Add(StringDecoder2.GetString(1580266750), CodePage18Encoding());
        map.Add(StringDecoder2.GetString(1580266633), CodePage18Encoding());
        map.Add(StringDecoder2.GetString(1580266647), CodePage18Encoding());
        map.Add(StringDecoder2.GetString(1580266670), CodePage18Encoding());

        map.Add(StringDecoder2.GetString(1580266685), CodePage19Encoding());
        map.Add(StringDecoder2.GetString(1580265004), CodePage19Encoding());
        map.Add(StringDecoder2.GetString(1580267343), CodePage19Encoding());
        map.Add(StringDecoder2.GetString(1580267358), CodePage19Encoding());
        map.Add(StringDecoder2.GetString(1580267374), CodePage19Encoding());
        map.Add(StringDecoder2.GetString(1580267391), CodePage19Encoding());
        map.Add(StringDecoder2.GetString(1580267278), CodePage19Encoding());
        map.Add(StringDecoder2.GetString(1580267284), CodePage19Encoding());
        map.Add(StringDecoder2.GetString(1580267311), CodePage19Encoding());

        map.Add(StringDecoder2.GetString(1580267298), CodePage20Encoding());
        map.Add(StringDecoder2.GetString(1580265023), CodePage20Encoding());
        map.Add(StringDecoder2.GetString(1580267468), CodePage20Encoding());
        map.Add(StringDecoder2.GetString(1580267487), CodePage20Encoding());
        map.Add(StringDecoder2.GetString(1580267503), CodePage20Encoding());
        map.Add(StringDecoder2.GetString(1580267516), CodePage20Encoding());
        map.Add(StringDecoder2.GetString(1580267407), CodePage20Encoding());
        map.Add(StringDecoder2.GetString(1580267413), CodePage20Encoding());
        map.Add(StringDecoder2.GetString(1580267436), CodePage20Encoding());

        map.Add(StringDecoder2.GetString(1580267427), CodePage21Encoding());
        map.Add(StringDecoder2.GetString(1580267082), CodePage21Encoding());
        map.Add(StringDecoder2.GetString(1580265166), CodePage21Encoding());
        map.Add(StringDecoder2.GetString(1580267099), CodePage21Encoding());
        map.Add(StringDecoder2.GetString(1580267114), CodePage21Encoding());
        map.Add(StringDecoder2.GetString(1580267130), CodePage21Encoding());
        map.Add(StringDecoder2.GetString(1580267019), CodePage21Encoding());
        map.Add(StringDecoder2.GetString(1580267034), CodePage21Encoding());

        // Groups built here reuse ids that also appear as keys in the preferred-name table. The
        // map and that table are otherwise independent and are built separately.
        encoding = CreateEncoding(StringDecoder2.GetString(1580263764));
        map.Add(StringDecoder2.GetString(1580267040), encoding);
        map.Add(StringDecoder2.GetString(1580267063), encoding);
        map.Add(StringDecoder2.GetString(1580267204), encoding);
        map.Add(StringDecoder2.GetString(1580267222), encoding);
        map.Add(StringDecoder2.GetString(1580267232), encoding);
        map.Add(StringDecoder2.GetString(1580267145), encoding);
        map.Add(StringDecoder2.GetString(1580263764), encoding);
        map.Add(StringDecoder2.GetString(1580267166), encoding);
        map.Add(StringDecoder2.GetString(1580267179), encoding);
        map.Add(StringDecoder2.GetString(1580267188), encoding);
        map.Add(StringDecoder2.GetString(1580265799), encoding);
        map.Add(StringDecoder2.GetString(1580265815), encoding);
        map.Add(StringDecoder2.GetString(1580265828), encoding);
        map.Add(StringDecoder2.GetString(1580265847), encoding);

        encoding = CreateEncoding(StringDecoder2.GetString(1580263798));
        map.Add(StringDecoder2.GetString(1580265757), encoding);
        map.Add(StringDecoder2.GetString(1580265771), encoding);
        map.Add(StringDecoder2.GetString(1580265784), encoding);
        map.Add(StringDecoder2.GetString(1580411703), encoding);
        map.Add(StringDecoder2.GetString(1580265929), encoding);
        map.Add(StringDecoder2.GetString(1580263798), encoding);
        map.Add(StringDecoder2.GetString(1580265948), encoding);
        map.Add(StringDecoder2.GetString(1580265967), encoding);
        map.Add(StringDecoder2.GetString(1580265983), encoding);
        map.Add(StringDecoder2.GetString(1580265868), encoding);
        map.Add(StringDecoder2.GetString(1580265887), encoding);
        map.Add(StringDecoder2.GetString(1580265893), encoding);

        encoding = CreateEncoding(StringDecoder2.GetString(1580263696));
        map.Add(StringDecoder2.GetString(1580265910), encoding);
        map.Add(StringDecoder2.GetString(1580265536), encoding);
        map.Add(StringDecoder2.GetString(1580411432), encoding);
        map.Add(StringDecoder2.GetString(1580263696), encoding);
        map.Add(StringDecoder2.GetString(1580265577), encoding);
        map.Add(StringDecoder2.GetString(1580265594), encoding);
        map.Add(StringDecoder2.GetString(1580265477), encoding);
        map.Add(StringDecoder2.GetString(1580265493), encoding);
        map.Add(StringDecoder2.GetString(1580265514), encoding);
        map.Add(StringDecoder2.GetString(1580265525), encoding);
        map.Add(StringDecoder2.GetString(1580265667), encoding);

        encoding = CreateEncoding(StringDecoder2.GetString(1580263730));
        map.Add(StringDecoder2.GetString(1580265686), encoding);
        map.Add(StringDecoder2.GetString(1580263730), encoding);
        map.Add(StringDecoder2.GetString(1580265696), encoding);

        encoding = CreateEncoding(StringDecoder2.GetString(1580265177));
        map.Add(StringDecoder2.GetString(1580265177), encoding);
        map.Add(StringDecoder2.GetString(1580265718), encoding);
        map.Add(StringDecoder2.GetString(1580265601), encoding);

        encoding = CreateEncoding(StringDecoder2.GetString(1580263858));
        map.Add(StringDecoder2.GetString(1580265617), encoding);
        map.Add(StringDecoder2.GetString(1580263858), encoding);
        map.Add(StringDecoder2.GetString(1580265635), encoding);
        map.Add(StringDecoder2.GetString(1580265650), encoding);
        map.Add(StringDecoder2.GetString(1580266306), encoding);
        map.Add(StringDecoder2.GetString(1580266348), encoding);

        encoding = CreateEncoding(StringDecoder2.GetString(1580263434));
        map.Add(StringDecoder2.GetString(1580266343), encoding);
        map.Add(StringDecoder2.GetString(1580266357), encoding);
        map.Add(StringDecoder2.GetString(1580266255), encoding);
        map.Add(StringDecoder2.GetString(1580263434), encoding);
        map.Add(StringDecoder2.GetString(1580266240), encoding);

        // A single-name entry whose key is the same id passed to CreateEncoding, so the name
        // resolves to itself.
        map.Add(StringDecoder2.GetString(1580263468), CreateEncoding(StringDecoder2.GetString(1580263468)));

        encoding = CreateEncoding(StringDecoder2.GetString(1580266263));
        map.Add(StringDecoder2.GetString(1580266279), encoding);
        map.Add(StringDecoder2.GetString(1580266293), encoding);
        map.Add(StringDecoder2.GetString(1580266442), encoding);
        map.Add(StringDecoder2.GetString(1580266448), encoding);
        map.Add(StringDecoder2.GetString(1580266471), encoding);
        map.Add(StringDecoder2.GetString(1580266485), encoding);
        map.Add(StringDecoder2.GetString(1580263478), encoding);
        map.Add(StringDecoder2.GetString(1580266372), encoding);
        map.Add(StringDecoder2.GetString(1580266388), encoding);

        // Another self-named entry, created on the spot and not shared with any accessor.
        map.Add(StringDecoder2.GetString(1580266408), CreateEncoding(StringDecoder2.GetString(1580266408)));

        // One more name added for the shared CodePage06 instance, apart from the initialiser
        // block.
        map.Add(StringDecoder2.GetString(1580266427), CodePage06Encoding());

        // Names added here resolve to the same instance that CodePage07Encoding returns.
        map.Add(StringDecoder2.GetString(1580466394), CodePage07Encoding());
        map.Add(StringDecoder2.GetString(1580266057), CodePage07Encoding());
        map.Add(StringDecoder2.GetString(1580266072), CodePage07Encoding());
        map.Add(StringDecoder2.GetString(1580266094), CodePage07Encoding());
        map.Add(StringDecoder2.GetString(1580266109), CodePage07Encoding());

        encoding = CreateEncoding(StringDecoder2.GetString(1580263652));
        map.Add(StringDecoder2.GetString(1580266098), encoding);
        map.Add(StringDecoder2.GetString(1580263652), encoding);

        encoding = CreateEncoding(StringDecoder2.GetString(1580266012));
        map.Add(StringDecoder2.GetString(1580266030), encoding);
        map.Add(StringDecoder2.GetString(1580266012), encoding);

        // Two more names point at the shared UTF-8 instance without BOM, the same object used as
        // the lookup fallback.
        encoding = Utf8NoBomEncoding();
        map.Add(StringDecoder2.GetString(1580266040), encoding);
        map.Add(StringDecoder2.GetString(1580266186), encoding);

        // The key and the CreateEncoding argument use the same id. That id is also a key in the
        // preferred-name table.
        map.Add(StringDecoder2.GetString(1580263552), CreateEncoding(StringDecoder2.GetString(1580263552)));

        encoding = CreateEncoding(StringDecoder2.GetString(1580263618));
        map.Add(StringDecoder2.GetString(1580263618), encoding);

        // Building ends here. Until GetEncodings stores the result, no other thread can see this
        // map.
        return map;
    }

    /// <summary>
    /// Percent-escapes the text and returns true if at least one character was escaped. Empty input
    /// gives only the prefix and returns false. The builder comes from a pool and must go back
    /// after its text is copied out.
    /// </summary>
    private static bool TryEncodeForUrl(string a, out string b)
    {
        bool c = false;
        System.Text.StringBuilder d = StringBuilderPool.Rent();
        // The fixed prefix is written before any character, so it starts every result regardless
        // of input.
        d.Append(StringDecoder2.GetString(1580266192));
        for (int i = 0; i < a.Length; i++)
        {
            char e = a[i];
            // Characters above 0x7F are always sent as escaped UTF-8 bytes, one %XX for each byte.
            if (e > 0x7F) // not ascii
            {
                // A valid surrogate pair is taken as one two-character string, and i++ skips the
                // low surrogate on the next pass. A lone surrogate is encoded by itself, and
                // Encoding.UTF8 then emits the replacement character's bytes EF BF BD, giving
                // "%EF%BF%BD".
                string g = (char.IsHighSurrogate(e) && i + 1 < a.Length && char.IsLowSurrogate(a[i + 1])) ? a.Substring(i++, 2) : e.ToString();
                foreach (var f in System.Text.Encoding.UTF8.GetBytes(g))
                {
                    // A byte cast to char lies between 0 and 255, so AppendEscaped's two hex
                    // digits cover it fully. For example, 'é' (U+00E9) gives UTF-8 bytes C3 A9,
                    // which become "%C3%A9".
                    AppendEscaped((char)f, d);
                    c = true;
                }
            }
            else if (TokenRules.IsTokenChar(e) && e != '*' && e != '\'' && e != '%')
            {
                // ASCII characters that TokenRules.IsTokenChar accepts are copied as they are,
                // except '*', '\'' and '%', which fall through to the escaping branch. Escaping
                // '%' keeps a literal percent sign from being read as the start of an escape.
                d.Append(e);
            }
            else
            {
                // Any other ASCII character is at most 0x7F and becomes one %XX. For example, '%'
                // (0x25) becomes "%25".
                AppendEscaped(e, d);
                c = true;
            }
        }
        // The text must be copied out before Return, because the pool may hand the same builder to
        // another caller.
        b = d.ToString();
        StringBuilderPool.Return(d);
        // Tells the caller whether the result differs from the prefix plus the input. EncodeForUrl
        // ignores this value.
        return c;
    }

    /// <summary>
    /// Writes '%' and two upper-case hex digits. Only the low eight bits of the char are used: bits
    /// 4 to 7 give the first digit and bits 0 to 3 the second. Callers pass UTF-8 bytes or ASCII,
    /// so nothing higher is lost.
    /// </summary>
    private static void AppendEscaped(char a, System.Text.StringBuilder b)
    {
        b.Append('%');
        // For 0xC3: (0xC3 & 0xF0) >> 4 = 0xC, which picks 'C', and 0xC3 & 0x0F = 3, which picks
        // '3'. The result is "%C3".
        b.Append(hexDigits[(a & 0xF0) >> 4]);
        b.Append(hexDigits[(a & 0x0F)]);
    }

    /// <summary>
    /// Indexed by a nibble from 0 to 15, so every index from AppendEscaped is in range. Upper-case
    /// letters give escapes like "%2F" rather than "%2f".
    /// </summary>
    private static readonly char[] hexDigits = new char[] { '0', '1', '2', '3',
                                                  '4', '5', '6', '7',
                                                  '8', '9', 'A', 'B',
                                                  'C', 'D', 'E', 'F'
                                                };
}
