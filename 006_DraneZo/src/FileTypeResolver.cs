/*
 * Maps file names to type strings and flags temporary file names, using tables built once in the
 * static constructor. Resolve first shortens the name with TrimPrefix. It then walks a copy of the
 * Aliases table and returns the value for a key that the name starts or ends with, or Unknown if
 * no key matches. IsTemporary checks the lowercased name against a fixed suffix and against the
 * TempMarkers list. All state is static and is only read by the methods after the static
 * constructor has filled it.
 */
using System;

internal sealed class FileTypeResolver : MemberAccessor
{
    // Fields
    public static string Unknown;
    /// <summary>
    /// Substrings that mark a name as temporary in IsTemporary. The static constructor fills it
    /// with six entries.
    /// </summary>
    public static ElementList3<string> TempMarkers;
    /// <summary>
    /// Maps each key to the type string Resolve returns when that key is a prefix or suffix of the
    /// name. Several keys share one value, and some keys map to the same string as Unknown.
    /// </summary>
    public static StringKeyedTable<string> Aliases;

    // Constructors
    static FileTypeResolver()
    {
        Unknown = StringTable5.Lookup(-844735122);
        string[] markers = new[] { StringTable5.Lookup(-844715486), StringTable5.Lookup(-843742667), StringTable5.Lookup(-843742522), StringTable5.Lookup(-843742511), StringTable5.Lookup(-843742483), StringTable5.Lookup(-844295572) };
        TempMarkers = new ElementList3<string>(markers);
        StringKeyedTable<string> table = new StringKeyedTable<string>();
        table.Add(StringTable5.Lookup(-844734844), StringTable5.Lookup(-844734844));
        table.Add(StringTable5.Lookup(-844999423), StringTable5.Lookup(-844734844));
        table.Add(StringTable5.Lookup(-844126331), StringTable5.Lookup(-844735122));
        table.Add(StringTable5.Lookup(-845029078), StringTable5.Lookup(-844735122));
        table.Add(StringTable5.Lookup(-845080689), StringTable5.Lookup(-845080689));
        table.Add(StringTable5.Lookup(-844126319), StringTable5.Lookup(-844734803));
        table.Add(StringTable5.Lookup(-844769507), StringTable5.Lookup(-844769507));
        table.Add(StringTable5.Lookup(-844128161), StringTable5.Lookup(-844128161));
        table.Add(StringTable5.Lookup(-845047011), StringTable5.Lookup(-844769535));
        table.Add(StringTable5.Lookup(-844697341), StringTable5.Lookup(-844697341));
        table.Add(StringTable5.Lookup(-843742471), StringTable5.Lookup(-843742471));
        table.Add(StringTable5.Lookup(-843742582), StringTable5.Lookup(-843742554));
        table.Add(StringTable5.Lookup(-843742543), StringTable5.Lookup(-843742385));
        table.Add(StringTable5.Lookup(-843742372), StringTable5.Lookup(-843742358));
        table.Add(StringTable5.Lookup(-843742457), StringTable5.Lookup(-843742457));
        table.Add(StringTable5.Lookup(-843742455), StringTable5.Lookup(-845080852));
        table.Add(StringTable5.Lookup(-844127861), StringTable5.Lookup(-844999200));
        table.Add(StringTable5.Lookup(-843742427), StringTable5.Lookup(-843742427));
        table.Add(StringTable5.Lookup(-843742409), StringTable5.Lookup(-843742409));
        table.Add(StringTable5.Lookup(-843742407), StringTable5.Lookup(-845080918));
        table.Add(StringTable5.Lookup(-843742249), StringTable5.Lookup(-843742249));
        table.Add(StringTable5.Lookup(-843742234), StringTable5.Lookup(-843742234));
        table.Add(StringTable5.Lookup(-843742231), StringTable5.Lookup(-845080686));
        table.Add(StringTable5.Lookup(-843742334), StringTable5.Lookup(-843742297));
        table.Add(StringTable5.Lookup(-845080579), StringTable5.Lookup(-845080579));
        table.Add(StringTable5.Lookup(-843742278), StringTable5.Lookup(-843742278));
        table.Add(StringTable5.Lookup(-843740085), StringTable5.Lookup(-843740085));
        table.Add(StringTable5.Lookup(-845080599), StringTable5.Lookup(-845080599));
        table.Add(StringTable5.Lookup(-843740066), StringTable5.Lookup(-843740042));
        table.Add(StringTable5.Lookup(-843740148), StringTable5.Lookup(-843740148));
        table.Add(StringTable5.Lookup(-843740129), StringTable5.Lookup(-844769424));
        table.Add(StringTable5.Lookup(-843740127), StringTable5.Lookup(-845082559));
        table.Add(StringTable5.Lookup(-843740108), StringTable5.Lookup(-844428474));
        table.Add(StringTable5.Lookup(-844879060), StringTable5.Lookup(-844735122));
        table.Add(StringTable5.Lookup(-844735464), StringTable5.Lookup(-844735464));
        table.Add(StringTable5.Lookup(-843739955), StringTable5.Lookup(-843739940));
        table.Add(StringTable5.Lookup(-845080727), StringTable5.Lookup(-845080727));
        table.Add(StringTable5.Lookup(-843739926), StringTable5.Lookup(-843739912));
        table.Add(StringTable5.Lookup(-843740011), StringTable5.Lookup(-843740011));
        table.Add(StringTable5.Lookup(-845080636), StringTable5.Lookup(-845080636));
        table.Add(StringTable5.Lookup(-844428561), StringTable5.Lookup(-844428561));
        table.Add(StringTable5.Lookup(-844769609), StringTable5.Lookup(-844769609));
        table.Add(StringTable5.Lookup(-843739993), StringTable5.Lookup(-845082507));
        table.Add(StringTable5.Lookup(-844769608), StringTable5.Lookup(-844769608));
        table.Add(StringTable5.Lookup(-844999387), StringTable5.Lookup(-844999387));
        table.Add(StringTable5.Lookup(-844668923), StringTable5.Lookup(-844126814));
        // The finished local table is passed through StringKeyedTable<object>.CreateCopy, and the
        // returned object, not the local table, is stored in Aliases.
        object copy = StringKeyedTable<object>.CreateCopy<string>((IRegistry)(object)table);
        Aliases = (StringKeyedTable<string>)copy;
    }

    /// <summary>
    /// Instances hold no state of their own. Initialize is empty, so constructing one changes
    /// nothing the static methods use.
    /// </summary>
    public FileTypeResolver()
    {
        Initialize(this);
    }

    // Static methods
    protected static void Initialize(FileTypeResolver resolver)
    {
    }

    /// <summary>
    /// Gets a type string for a file name.
    /// </summary>
    /// <param name="fileName">The file name.</param>
    /// <returns>The type string if a known name part matches; otherwise the unknown type.</returns>
    public static string Resolve(string fileName)
    {
        fileName = TrimPrefix(fileName);
        // Resolve enumerates a fresh copy of Aliases rather than the field itself. Which key
        // matches first depends on the order in which that enumeration yields keys.
        object enumerator = new ScopeWrapper<string>((StringKeyedTable<string>)StringKeyedTable<object>.CreateCopy<string>((IRegistry)(object)Aliases));

        while (ValueConverter2.cqac(ValueConverter2.cpzg(enumerator, StringTable5.Lookup(-843739819), 407283053, (object[])null)))
        {
            string key = ValueConverter2.cpzx(ValueConverter2.cpzg(enumerator, StringTable5.Lookup(-844716092), 1224901875, (object[])null));
            // This test does not use key, so it is decided on the first pass of the loop. A name
            // containing that substring returns the fixed string before any key is compared,
            // provided the table has at least one entry.
            if (TextHelper.IndexOf(fileName, StringTable5.Lookup(-843739979), default(Tolerance<int>)) != -1)
            {
                return StringTable5.Lookup(-843739976);
            }

            // A key counts when it is a prefix or a suffix of the trimmed name. The value is then
            // fetched through another copy of Aliases, looked up by that key.
            if (fileName.StartsWith(key) || fileName.EndsWith(key))
            {
                return ValueConverter2.cpzx(((StringKeyedTable<string>)StringKeyedTable<object>.CreateCopy<string>((IRegistry)(object)Aliases)).__n16e33fe4304808d5555e967d(key).ctdt());
            }
        }

        // Reached when no key is a prefix or suffix of the trimmed name.
        return Unknown;
    }

    /// <summary>
    /// Gets the part of a file name after the separator.
    /// </summary>
    /// <param name="fileName">The file name.</param>
    /// <returns>The file name without its leading part.</returns>
    public static string TrimPrefix(string fileName)
    {
        // If the separator is not found, the name is returned unchanged. Otherwise only the part
        // after the separator's reported index is kept.
        if (TextHelper.IndexOf(fileName, StringTable5.Lookup(-844715376), default(Tolerance<int>)) > -1)
        {
            fileName = TextHelper.Substring(fileName, TextHelper.IndexOf(fileName, StringTable5.Lookup(-844715376), default(Tolerance<int>)) +
                                                          1, new Tolerance<int>(fileName.Length - 1, true));
        }

        return fileName;
    }

    /// <summary>
    /// Checks if file name is a temporary file name.
    /// </summary>
    /// <param name="fileName">The file name.</param>
    /// <returns>Returns <c>true</c> if given file name is a temporary file name; otherwise <c>false</c>.</returns>
    public static bool IsTemporary(string fileName)
    {
        // The name is lowercased before both the suffix test and the marker search. A null name
        // throws NullReferenceException at this call.
        if ((fileName.ToLowerInvariant()).EndsWith(StringTable5.Lookup(-843739801)))
        {
            return true;
        }

        // One marker found anywhere in the lowercased name is enough. The loop returns true at the
        // first hit and otherwise falls through to false.
        for (int index = 0; index < TempMarkers.eviz; ++index)
        {
            var systemFileName = TempMarkers[index];
            if (TextHelper.IndexOf((fileName.ToLowerInvariant()), systemFileName, default(Tolerance<int>)) != -1)
            {
                return true;
            }
        }

        return false;
    }
}
