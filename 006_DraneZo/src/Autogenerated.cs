/*
 * Holds several independent helpers that share no state: a property bag for a form XObject, a
 * handler override that answers a cmap question from an element count, a fixed-capacity buffer,
 * static path and URI string helpers, and a table of italic bindings. The buffer keeps its
 * elements packed at the front of an array and evicts the oldest one when full. The path helpers
 * build on each other: resolving calls the absolute-path tests and then joins with a separator,
 * and escaping and unescaping share one test for percent escapes. The table class returns its
 * bindings from an override of its base class.
 */
using System;

/// <summary>
/// Holds the content, subtype, bounding box, matrix and resources of a form XObject.
/// </summary>
internal sealed class FormXObject
{
    // Fields
    private byte[] data;
    /// <summary>
    /// Each field backs one property of the same name with no checks, so any value, including null,
    /// can be stored and read back.
    /// </summary>
    private string subtype;
    private string bbox;
    private double[] matrix;
    private ResourceStore resources;

    // Properties
    public byte[] Data
    {
        get
        {
            return this.data;
        }
        set
        {
            // The setter keeps the array reference it is given, so later changes the caller makes
            // to that array show up through Data.
            this.data = value;
        }
    }

    public string Subtype 
    {
        get
        {
            return this.subtype;
        }
        set
        {
            this.subtype = value;
        }
    }

    public string BBox 
    {
        get
        {
            return this.bbox;
        }
        set
        {
            this.bbox = value;
        }
    }

    public double[] Matrix 
    {
        get
        {
            return this.matrix;
        }
        set
        {
            this.matrix = value;
        }
    }

    public ResourceStore Resources 
    {
        get
        {
            return this.resources;
        }
        set
        {
            this.resources = value;
        }
    }
}

/// <summary>
/// Overrides the base handler's cmap decision so that it depends on how many elements a chained
/// call returns.
/// </summary>
internal sealed class StartupValidator : SymbolicFontCmapHandler
{
    /// <summary>
    /// Returns true only when the count is exactly one; zero and counts above one both report a
    /// formatted title and return false.
    /// </summary>
    protected override bool ShouldSkipCmap()
    {
        // The chain is run once here and only its Length is kept, so every branch below tests the
        // same count.
        int count = CmapFont.__ndb064bcc0e5abdf50b6df8d6().eddd().dryl().Length;
        if (count == 0)
        {
            // The no-element case formats its own decoded string with a value read from Context,
            // which gives the title passed on the next line.
            string lEnglishTitle = string.Format(StringDecoder2.GetString(1581145311), Context.flle.__nbb4e4400fd47125570dfa427().__n5c62e47334614764bac0b47c());
            // Passes false as the final argument, the only difference in this call from the one in
            // the count-above-one branch.
            Context.fllg.__nd6f52228beca0a50d98c7ffd(StringDecoder2.GetString(1580487510), efpe, Context.flle.__nbb4e4400fd47125570dfa427().__n36ed031f86baed71a7a0b0b7(), Context.fllf, lEnglishTitle, false);
            return false;
        }
        else if (count == 1)
        {
            // A single element is the only count that lets the base handler skip the cmap.
            return true;
        }
        else
        {
            // Several elements get a different decoded format string than the empty case, then the
            // same reporting call with true as its last argument.
            string lEnglishTitle = string.Format(StringDecoder2.GetString(1581145257), Context.flle.__nbb4e4400fd47125570dfa427().__n5c62e47334614764bac0b47c());
            Context.fllg.__nd6f52228beca0a50d98c7ffd(StringDecoder2.GetString(1580487510), efpe, Context.flle.__nbb4e4400fd47125570dfa427().__n36ed031f86baed71a7a0b0b7(), Context.fllf, lEnglishTitle, true);
            return false;
        }
    }
}

/// <summary>
/// Fixed-capacity buffer that drops its oldest element when an element is added while full.
/// </summary>
/// <typeparam name="T0">
/// The type of elements contained in the buffer.
/// </typeparam>
internal sealed class BoundedBuffer<T0>
{
    // Fields
    private T0[] items;
    /// <summary>
    /// Fixed at construction and equal to the array length; the buffer never grows.
    /// </summary>
    private int capacity;
    /// <summary>
    /// Number of live elements, which sit packed in slots 0 to count - 1; Add writes at this index
    /// and Take reads just below it.
    /// </summary>
    private int count;

    // Constructors
    public BoundedBuffer(int queueLength)
    {
        // A zero or negative length is rejected, so capacity is always at least one and Add always
        // has a slot to write after a shift.
        if (queueLength <= 0)
        {
            throw new ArgumentException(StringDecoder2.GetString(1579456108), StringDecoder2.GetString(1579456000));
        }

        this.capacity = queueLength;
        this.items = new T0[queueLength];
        this.count = 0;
    }

    // Methods
    public void Add(T0 item)
    {
        // When full, the oldest element at slot 0 is dropped first. With capacity 3 holding a, b,
        // c, adding d gives b, c, d.
        if (this.count >= this.capacity)
        {
            this.ShiftLeft();
        }
        T0[] buffer = this.items;
        // The post-increment writes at the old count and then grows it, so the new element becomes
        // the last live slot.
        int index = this.count++;
        buffer[index] = item;
    }

    /// <summary>
    /// Removes and returns the most recently added element, so taking is last in, first out even
    /// though overflow drops from the front.
    /// </summary>
    public T0 Take()
    {
        if (this.count == 0)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1581220845));
        }
        T0[] buffer = this.items;
        // The pre-decrement both shrinks the count and gives the index of the newest element; the
        // slot is not cleared.
        int num = --this.count;
        return buffer[num];
    }

    public void Flush()
    {
    }

    /// <summary>
    /// The count of live elements, from zero up to capacity.
    /// </summary>
    public int GetCount()
    {
        return this.count;
    }

    private void ShiftLeft()
    {
        // Copies each element one slot toward the front, overwriting slot 0. The last slot keeps
        // its old value until Add overwrites it.
        for (int index = 1; index < this.count; ++index)
        {
            this.items[(index - 1)] = this.items[index];
        }
        // Lowering the count frees the last slot, and Add fills it right after this call.
        --this.count;
    }

    /// <summary>
    /// Drops the newest element without returning it and without a check on the count.
    /// </summary>
    public void Discard()
    {
        this.count--;
    }
}

/// <summary>
/// Helpers for combining, splitting and escaping paths and URIs.
/// </summary>
internal static class PathUtil
{
    // Fields
    private static readonly char[] SpecialChars;
    /// <summary>
    /// Characters used as path separators by GetDirectory and HasExtension through LastIndexOfAny.
    /// </summary>
    private static readonly char[] Separators;

    // Methods
    public static string ResolvePath(string basePath, string targetPath)
    {
        // A target that is already absolute ignores the base entirely; otherwise the two are
        // joined.
        if (IsAbsolute(targetPath))
        {
            return targetPath;
        }
        return CombineWithSeparator(basePath, targetPath);
    }

    public static string NormalizeAndCombine(string basePath, string targetPath)
    {
        // Unescaping first means the absolute test and the join both see decoded text, so an
        // escaped target is judged by its decoded form.
        targetPath = UnescapeUri(targetPath);
        if (IsAbsolute(targetPath))
        {
            return targetPath;
        }
        return CombineWithSeparator(basePath, targetPath);
    }

    public static string StripFragment(string path)
    {
        // Splits at the first '#', so for "a#b#c" StripFragment gives "a" and GetFragment gives
        // "b#c".
        int index = path.IndexOf('#');
        if (index < 0)
        {
            return path;
        }
        return path.Substring(0, index);
    }

    public static string GetFragment(string path)
    {
        // With no '#' the fragment is empty; a trailing '#' also yields an empty string, so the
        // two cases look the same to callers.
        int index = path.IndexOf('#');
        if (index < 0)
        {
            return string.Empty;
        }
        return path.Substring(index + 1);
    }

    public static string JoinFragment(string basePath, string fragment)
    {
        // A null base becomes empty, so the result is never null.
        if (basePath == null)
        {
            basePath = string.Empty;
        }
        // An empty or missing fragment returns the base alone, with no separator added;
        // HasFragmentPrefix tests for the same decoded string.
        if (UtilityHelpers.HasLength(fragment))
        {
            return basePath + StringDecoder2.GetString(1580711850) + fragment;
        }
        return basePath;
    }

    public static bool IsAbsolute(string path)
    {
        // A path counts as absolute if any of the three tests passes, checked in this order.
        if (HasScheme(path))
        {
            return true;
        }
        if (HasDriveRoot(path))
        {
            return true;
        }
        return IsUncPath(path);
    }

    public static bool HasScheme(string value)
    {
        // The colon must be past index 1, so a drive form such as "C:\dir", colon at index 1, is
        // not a scheme, while "http:" with its colon at index 4 is.
        return value.IndexOf(':') > 1;
    }

    public static bool IsFullyQualified(string value)
    {
        // Same as IsAbsolute but without the scheme test, so a path with a scheme alone does not
        // qualify.
        if (HasDriveRoot(value))
            return true;
        return IsUncPath(value);
    }

    public static bool HasDriveRoot(string path)
    {
        // A null or empty path returns true here, so IsAbsolute and IsFullyQualified also return
        // true for it.
        if (string.IsNullOrEmpty(path))
            return true;

        // At least three characters are needed, so "C:" alone is false while "C:\" is true.
        if (path.Length <= 2)
            return false;

        if (!IsAsciiLetter(path[0]))
            return false;

        // Only a letter, a colon and then a slash or backslash count: "C:/x" is true, "C:x" is
        // false.
        if (path[1] == ':')
            return path[2] == '\\' || path[2] == '/';

        return false;
    }

    public static bool IsUncPath(string path)
    {
        return path.StartsWith(StringDecoder2.GetString(1580669046));
    }

    public static bool HasFileScheme(string path)
    {
        return path.StartsWith(StringDecoder2.GetString(1580482931));
    }

    private static bool IsAsciiLetter(char ch)
    {
        if ((ch >= 'a') && (ch <= 'z'))
            return true;

        return ((ch >= 'A') && (ch <= 'Z'));
    }

    public static string CombineWithSeparator(string basePath, string targetPath)
    {
        // An empty or null base returns the target unchanged, and no separator is added.
        if (!UtilityHelpers.HasLength(basePath))
        {
            return targetPath;
        }
        string str;
        // The separator is chosen from what the base already contains: the first decoded string if
        // it occurs anywhere in the base, otherwise the second.
        if (basePath.IndexOf(StringDecoder2.GetString(1580711810)) != -1)
        {
            str = StringDecoder2.GetString(1580711810);
        }
        else
        {
            str = StringDecoder2.GetString(1580711127);
        }
        // Avoids doubling the separator when the base already ends with it.
        if (basePath.EndsWith(str))
        {
            return basePath + targetPath;
        }
        return basePath + str + targetPath;
    }

    public static string JoinSegments(string[] pathComponents)
    {
        // Uses the running platform's directory separator, so the same segments join differently
        // on different systems.
        string fileSeparator = new string(System.IO.Path.DirectorySeparatorChar, 1);
        return string.Join(fileSeparator, pathComponents);
    }

    public static string GetDirectory(string uri)
    {
        // Searches for the last separator of any kind in Separators.
        int length = uri.LastIndexOfAny(Separators);
        if (length >= 0)
        {
            // Math.Max keeps at least one character, so a path whose only separator is its first
            // character returns that character instead of an empty string.
            return uri.Substring(0, Math.Max(length, 1));
        }
        // Without any separator a fixed decoded string is returned instead of part of the input.
        return StringDecoder2.GetString(1580704052);
    }

    public static bool HasExtension(string uri)
    {
        // An extension means a '.' after the last separator. For "file.txt" with no separator the
        // dot is at 4 and the separator at -1, so it is true; "name" has both at -1 and is false.
        int idx = uri.LastIndexOf('.');
        int idx2 = uri.LastIndexOfAny(Separators);
        int schemeIndex = uri.IndexOf(StringDecoder2.GetString(1580482820));

        if (idx > idx2)
        {
            // When the decoded marker occurs, the result is false if the last separator sits
            // exactly two characters after the marker begins.
            if (schemeIndex >= 0)
            {
                return (schemeIndex + 2) != idx2;
            }
            return true;
        }
        return false;
    }

    public static bool HasFragmentPrefix(string uri)
    {
        return uri.StartsWith(StringDecoder2.GetString(1580711850));
    }

    public static string EscapeIfNeeded(string value)
    {
        // Returns the input as is when no escaping is needed, which skips building a new string.
        if (!NeedsEscaping(value))
            return value;

        return EscapeUri(value);
    }

    public static string EscapeUri(string value)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        for (int i = 0; i < value.Length; i++)
        {
            char ch = value[i];
            // Only characters in the decoded set are replaced with '%' and two hex characters; all
            // others are copied unchanged.
            if (IsEscapedChar(ch))
            {
                AppendEscaped(builder, ch);
            }
            else
            {
                builder.Append(ch);
            }
        }
        return builder.ToString();
    }

    public static string UnescapeUri(string value)
    {
        // Null or empty input is returned as it is.
        if (!UtilityHelpers.HasLength(value))
        {
            return value;
        }
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        int i = 0;
        while (i < value.Length)
        {
            char ch = value[i];
            if (ch == '%')
            {
                // At least two characters must follow the '%'; a '%' near the end, as in "50%", is
                // copied as a literal.
                if ((i + 2) < value.Length)
                {
                    string str = value.Substring(i, 3);
                    // A valid escape such as "%41" becomes one character and the index moves past
                    // all three; an invalid one such as "%zz" falls through and keeps its '%'.
                    if (IsEscapeSequence(str))
                    {
                        builder.Append(DecodeEscape(str));
                        i += 3;
                        continue;
                    }
                }
            }
            builder.Append(ch);
            i++;
        }
        return builder.ToString();
    }

    private static bool IsEscapedChar(char ch)
    {
        return StringDecoder2.GetString(1580482846).IndexOf(ch) >= 0;
    }

    private static bool NeedsEscaping(string value)
    {
        if (!UtilityHelpers.HasLength(value))
            return false;

        // Drive-rooted and UNC-style paths are never reported as needing escapes.
        if (HasDriveRoot(value) || IsUncPath(value))
            return false;

        // Any character from SpecialChars is enough to require escaping.
        if (value.IndexOfAny(SpecialChars) >= 0)
            return true;

        for (int i = 0; i < value.Length; i++)
        {
            if (value[i] == '%')
            {
                // A '%' followed by two characters that are not hex digits, as in "%2G", needs
                // escaping; a valid "%20" does not, and a '%' in the last two positions is not
                // checked.
                if ((i + 2) < value.Length)
                {
                    string sub = value.Substring(i, 3);
                    if (!IsEscapeSequence(sub))
                        return true;
                }
            }
        }
        return false;
    }

    private static bool IsEscapeSequence(string value)
    {
        // Requires exactly three characters: '%' then two hex digits.
        return (((value.Length == 3) && (value[0] == '%')) && UtilityHelpers.IsHexDigit(value[1])) && UtilityHelpers.IsHexDigit(value[2]);
    }

    private static char DecodeEscape(string value)
    {
        // The first digit is the high nibble: "%4A" gives 4 * 16 + 10 = 74.
        int num = UtilityHelpers.HexDigitValue(value[1]) * 0x10;
        return (char)(num + UtilityHelpers.HexDigitValue(value[2]));
    }

    private static void AppendEscaped(System.Text.StringBuilder builder, char ch)
    {
        builder.Append('%');
        // The char is cast to byte before conversion to hex, so only its low eight bits are
        // written.
        builder.Append(UtilityHelpers.ByteToHexChars((byte)ch));
    }
}

internal sealed class MathAlphanumericMap : RangeTableBase<MathAlphanumericMap>
{
    // Methods
    /// <summary>
    /// Gets corresponding char pair collection
    /// </summary>
    ///<returns>mathematical italic collection</returns>
    protected override ResolvedBinding[] __n82bae9c6fbde1dd25cf41f2f()
    {
        // Returns 100 bindings, all flagged Italic, each with a one-element target array. All but
        // one match a single index; one RangeValidator covers the two indices 120647 and 120648
        // with the same target. Several targets repeat, such as 949 and 952, so the mapping is
        // many-to-one.
        return new ResolvedBinding[100] {
        new ResolvedBinding(new IndexComparer(120594), EntryFlags.Italic, new int[] { 967 }),
        new ResolvedBinding(new IndexComparer(120595), EntryFlags.Italic, new int[] { 968 }),
        new ResolvedBinding(new IndexComparer(120596), EntryFlags.Italic, new int[] { 969 }),
        new ResolvedBinding(new IndexComparer(120597), EntryFlags.Italic, new int[] { 8706 }),
        new ResolvedBinding(new IndexComparer(120598), EntryFlags.Italic, new int[] { 949 }),
        new ResolvedBinding(new IndexComparer(120599), EntryFlags.Italic, new int[] { 952 }),
        new ResolvedBinding(new IndexComparer(120600), EntryFlags.Italic, new int[] { 954 }),
        new ResolvedBinding(new IndexComparer(120601), EntryFlags.Italic, new int[] { 966 }),
        new ResolvedBinding(new IndexComparer(120602), EntryFlags.Italic, new int[] { 961 }),
        new ResolvedBinding(new IndexComparer(120603), EntryFlags.Italic, new int[] { 960 }),
        new ResolvedBinding(new IndexComparer(120604), EntryFlags.Italic, new int[] { 945 }),
        new ResolvedBinding(new IndexComparer(120605), EntryFlags.Italic, new int[] { 946 }),
        new ResolvedBinding(new IndexComparer(120606), EntryFlags.Italic, new int[] { 947 }),
        new ResolvedBinding(new IndexComparer(120607), EntryFlags.Italic, new int[] { 948 }),
        new ResolvedBinding(new IndexComparer(120608), EntryFlags.Italic, new int[] { 949 }),
        new ResolvedBinding(new IndexComparer(120609), EntryFlags.Italic, new int[] { 950 }),
        new ResolvedBinding(new IndexComparer(120610), EntryFlags.Italic, new int[] { 951 }),
        new ResolvedBinding(new IndexComparer(120611), EntryFlags.Italic, new int[] { 952 }),
        new ResolvedBinding(new IndexComparer(120612), EntryFlags.Italic, new int[] { 953 }),
        new ResolvedBinding(new IndexComparer(120613), EntryFlags.Italic, new int[] { 954 }),
        new ResolvedBinding(new IndexComparer(120614), EntryFlags.Italic, new int[] { 955 }),
        new ResolvedBinding(new IndexComparer(120615), EntryFlags.Italic, new int[] { 956 }),
        new ResolvedBinding(new IndexComparer(120616), EntryFlags.Italic, new int[] { 957 }),
        new ResolvedBinding(new IndexComparer(120617), EntryFlags.Italic, new int[] { 958 }),
        new ResolvedBinding(new IndexComparer(120618), EntryFlags.Italic, new int[] { 959 }),
        new ResolvedBinding(new IndexComparer(120619), EntryFlags.Italic, new int[] { 960 }),
        new ResolvedBinding(new IndexComparer(120620), EntryFlags.Italic, new int[] { 961 }),
        new ResolvedBinding(new IndexComparer(120621), EntryFlags.Italic, new int[] { 952 }),
        new ResolvedBinding(new IndexComparer(120622), EntryFlags.Italic, new int[] { 963 }),
        new ResolvedBinding(new IndexComparer(120623), EntryFlags.Italic, new int[] { 964 }),
        new ResolvedBinding(new IndexComparer(120624), EntryFlags.Italic, new int[] { 965 }),
        new ResolvedBinding(new IndexComparer(120625), EntryFlags.Italic, new int[] { 966 }),
        new ResolvedBinding(new IndexComparer(120626), EntryFlags.Italic, new int[] { 967 }),
        new ResolvedBinding(new IndexComparer(120627), EntryFlags.Italic, new int[] { 968 }),
        new ResolvedBinding(new IndexComparer(120628), EntryFlags.Italic, new int[] { 969 }),
        new ResolvedBinding(new IndexComparer(120629), EntryFlags.Italic, new int[] { 8711 }),
        new ResolvedBinding(new IndexComparer(120630), EntryFlags.Italic, new int[] { 945 }),
        new ResolvedBinding(new IndexComparer(120631), EntryFlags.Italic, new int[] { 946 }),
        new ResolvedBinding(new IndexComparer(120632), EntryFlags.Italic, new int[] { 947 }),
        new ResolvedBinding(new IndexComparer(120633), EntryFlags.Italic, new int[] { 948 }),
        new ResolvedBinding(new IndexComparer(120634), EntryFlags.Italic, new int[] { 949 }),
        new ResolvedBinding(new IndexComparer(120635), EntryFlags.Italic, new int[] { 950 }),
        new ResolvedBinding(new IndexComparer(120636), EntryFlags.Italic, new int[] { 951 }),
        new ResolvedBinding(new IndexComparer(120637), EntryFlags.Italic, new int[] { 952 }),
        new ResolvedBinding(new IndexComparer(120638), EntryFlags.Italic, new int[] { 953 }),
        new ResolvedBinding(new IndexComparer(120639), EntryFlags.Italic, new int[] { 954 }),
        new ResolvedBinding(new IndexComparer(120640), EntryFlags.Italic, new int[] { 955 }),
        new ResolvedBinding(new IndexComparer(120641), EntryFlags.Italic, new int[] { 956 }),
        new ResolvedBinding(new IndexComparer(120642), EntryFlags.Italic, new int[] { 957 }),
        new ResolvedBinding(new IndexComparer(120643), EntryFlags.Italic, new int[] { 958 }),
        new ResolvedBinding(new IndexComparer(120644), EntryFlags.Italic, new int[] { 959 }),
        new ResolvedBinding(new IndexComparer(120645), EntryFlags.Italic, new int[] { 960 }),
        new ResolvedBinding(new IndexComparer(120646), EntryFlags.Italic, new int[] { 961 }),
        new ResolvedBinding(new RangeValidator(120647, 120648), EntryFlags.Italic, new int[] { 963 }),
        new ResolvedBinding(new IndexComparer(120649), EntryFlags.Italic, new int[] { 964 }),
        new ResolvedBinding(new IndexComparer(120650), EntryFlags.Italic, new int[] { 965 }),
        new ResolvedBinding(new IndexComparer(120651), EntryFlags.Italic, new int[] { 966 }),
        new ResolvedBinding(new IndexComparer(120652), EntryFlags.Italic, new int[] { 967 }),
        new ResolvedBinding(new IndexComparer(120653), EntryFlags.Italic, new int[] { 968 }),
        new ResolvedBinding(new IndexComparer(120654), EntryFlags.Italic, new int[] { 969 }),
        new ResolvedBinding(new IndexComparer(120655), EntryFlags.Italic, new int[] { 8706 }),
        new ResolvedBinding(new IndexComparer(120656), EntryFlags.Italic, new int[] { 949 }),
        new ResolvedBinding(new IndexComparer(120657), EntryFlags.Italic, new int[] { 952 }),
        new ResolvedBinding(new IndexComparer(120658), EntryFlags.Italic, new int[] { 954 }),
        new ResolvedBinding(new IndexComparer(120659), EntryFlags.Italic, new int[] { 966 }),
        new ResolvedBinding(new IndexComparer(120660), EntryFlags.Italic, new int[] { 961 }),
        new ResolvedBinding(new IndexComparer(120661), EntryFlags.Italic, new int[] { 960 }),
        new ResolvedBinding(new IndexComparer(120662), EntryFlags.Italic, new int[] { 945 }),
        new ResolvedBinding(new IndexComparer(120663), EntryFlags.Italic, new int[] { 946 }),
        new ResolvedBinding(new IndexComparer(120664), EntryFlags.Italic, new int[] { 947 }),
        new ResolvedBinding(new IndexComparer(120665), EntryFlags.Italic, new int[] { 948 }),
        new ResolvedBinding(new IndexComparer(120666), EntryFlags.Italic, new int[] { 949 }),
        new ResolvedBinding(new IndexComparer(120667), EntryFlags.Italic, new int[] { 950 }),
        new ResolvedBinding(new IndexComparer(120668), EntryFlags.Italic, new int[] { 951 }),
        new ResolvedBinding(new IndexComparer(120669), EntryFlags.Italic, new int[] { 952 }),
        new ResolvedBinding(new IndexComparer(120670), EntryFlags.Italic, new int[] { 953 }),
        new ResolvedBinding(new IndexComparer(120671), EntryFlags.Italic, new int[] { 954 }),
        new ResolvedBinding(new IndexComparer(120672), EntryFlags.Italic, new int[] { 955 }),
        new ResolvedBinding(new IndexComparer(120673), EntryFlags.Italic, new int[] { 956 }),
        new ResolvedBinding(new IndexComparer(120674), EntryFlags.Italic, new int[] { 957 }),
        new ResolvedBinding(new IndexComparer(120675), EntryFlags.Italic, new int[] { 958 }),
        new ResolvedBinding(new IndexComparer(120676), EntryFlags.Italic, new int[] { 959 }),
        new ResolvedBinding(new IndexComparer(120677), EntryFlags.Italic, new int[] { 960 }),
        new ResolvedBinding(new IndexComparer(120678), EntryFlags.Italic, new int[] { 961 }),
        new ResolvedBinding(new IndexComparer(120679), EntryFlags.Italic, new int[] { 952 }),
        new ResolvedBinding(new IndexComparer(120680), EntryFlags.Italic, new int[] { 963 }),
        new ResolvedBinding(new IndexComparer(120681), EntryFlags.Italic, new int[] { 964 }),
        new ResolvedBinding(new IndexComparer(120682), EntryFlags.Italic, new int[] { 965 }),
        new ResolvedBinding(new IndexComparer(120683), EntryFlags.Italic, new int[] { 966 }),
        new ResolvedBinding(new IndexComparer(120684), EntryFlags.Italic, new int[] { 967 }),
        new ResolvedBinding(new IndexComparer(120685), EntryFlags.Italic, new int[] { 968 }),
        new ResolvedBinding(new IndexComparer(120686), EntryFlags.Italic, new int[] { 969 }),
        new ResolvedBinding(new IndexComparer(120687), EntryFlags.Italic, new int[] { 8711 }),
        new ResolvedBinding(new IndexComparer(120688), EntryFlags.Italic, new int[] { 945 }),
        new ResolvedBinding(new IndexComparer(120689), EntryFlags.Italic, new int[] { 946 }),
        new ResolvedBinding(new IndexComparer(120690), EntryFlags.Italic, new int[] { 947 }),
        new ResolvedBinding(new IndexComparer(120691), EntryFlags.Italic, new int[] { 948 }),
        new ResolvedBinding(new IndexComparer(120692), EntryFlags.Italic, new int[] { 949 }),
        new ResolvedBinding(new IndexComparer(120693), EntryFlags.Italic, new int[] { 950 }),
        new ResolvedBinding(new IndexComparer(120694), EntryFlags.Italic, new int[] { 951 })
        };
    }
}
