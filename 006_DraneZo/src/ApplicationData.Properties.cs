/*
 * Represents string values and reuses shared instances where it can. Cached instances cover
 * characters and one-character strings with codes 0 to 126, and the NameFormatter2 texts of the
 * integers 0 to 1023. Strings of length 2 to 10 passed to Intern go into a concurrent dictionary
 * keyed ordinally, so equal texts share one instance. The static constructor fills the caches and
 * creates the dictionary before the presets, because every preset goes through Intern. The nested
 * MutableString serves repeated appends: it creates a StringBuilder only when needed and rebuilds
 * the text only when ToString runs after a change, and Freeze turns it back into a plain instance.
 */
using System;
using System.Linq;
using System.Text;

internal partial class PooledString : Value2, System.IEquatable<PooledString>, System.IEquatable<string>
{
    /// <summary>
    /// Indexed by character code, 0 to 126; an array length of 127 excludes code 127 and above.
    /// </summary>
    private static readonly PooledString[] charCache;
    private static readonly PooledString[] stringCache;
    /// <summary>
    /// Entry n holds NameFormatter2.Format(n) for n from 0 to 1023.
    /// </summary>
    private static readonly PooledString[] numberCache;
    public static readonly PooledString Empty;
    internal static readonly PooledString Preset01;
    internal static readonly PooledString Preset02;
    internal static readonly PooledString Preset03;
    internal static readonly PooledString Preset04;
    internal static readonly PooledString Preset05;
    internal static readonly PooledString Preset06;
    internal static readonly PooledString Preset07;
    internal static readonly PooledString Preset08;
    internal static readonly PooledString Preset09;
    internal static readonly PooledString Preset10;
    internal static readonly PooledString Preset11;
    internal static readonly PooledString Preset12;
    internal static readonly PooledString Preset13;
    internal static readonly PooledString Preset14;
    internal static readonly PooledString Preset15;
    internal static readonly Value2 Preset16;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string text;
    /// <summary>
    /// Uses an ordinal comparer, so strings differing only in case or culture rules stay separate
    /// entries.
    /// </summary>
    private static System.Collections.Concurrent.ConcurrentDictionary<string, PooledString> internTable;
    static PooledString()
    {
        charCache = new PooledString[127];
        stringCache = new PooledString[127];
        for (int code = 0; code <= 126; code++)
        {
            charCache[code] = new PooledString((char)code);
            stringCache[code] = new PooledString(((char)code).ToString());
        }

        numberCache = new PooledString[1024];
        for (int number = 0; number < numberCache.Length; number++)
        {
            numberCache[number] = new PooledString(NameFormatter2.Format(number));
        }

        // Must exist before the Preset assignments below, since Intern reads it for strings of 2
        // to 10 characters.
        internTable = new System.Collections.Concurrent.ConcurrentDictionary<string, PooledString>(System.StringComparer.Ordinal);
        // Empty is built with explicit String flags and is the instance that Of returns for every
        // zero-length input.
        Empty = new PooledString(string.Empty, JsValueFlags.String);
        Preset01 = Intern(StringTable5.Lookup(-844753787));
        Preset02 = Intern(StringTable5.Lookup(-844992969));
        Preset03 = Intern(StringTable5.Lookup(-845020615));
        Preset04 = Intern(StringTable5.Lookup(-844386033));
        Preset05 = Intern(StringTable5.Lookup(-845027075));
        Preset06 = Intern(StringTable5.Lookup(-845022683));
        Preset07 = Intern(StringTable5.Lookup(-844951495));
        Preset08 = Intern(StringTable5.Lookup(-843599576));
        Preset09 = Intern(StringTable5.Lookup(-844715379));
        Preset10 = Intern(StringTable5.Lookup(-844754321));
        Preset11 = Intern(StringTable5.Lookup(-844755877));
        Preset12 = Intern(StringTable5.Lookup(-844736497));
        Preset13 = Intern(StringTable5.Lookup(-844711448));
        Preset14 = Intern(StringTable5.Lookup(-844729282));
        Preset15 = Intern(StringTable5.Lookup(-844736312));
        Preset16 = Intern(StringTable5.Lookup(-844753871));
    }
    private PooledString(string value, JsValueFlags flags) : base(flags)
    {
        text = value;
    }
    public PooledString(char value) : base(JsValueKind.String)
    {
        text = value.ToString();
    }
    internal static PooledString Of(string value)
    {
        // Strings longer than one character are never cached here; each call makes a new instance.
        // Intern is the shared path for lengths 2 to 10.
        if (value.Length > 1)
        {
            return new PooledString(value);
        }

        if (value.Length == 0)
        {
            return Empty;
        }

        // Converting to uint makes the bounds check a single comparison. For example, "A" (code
        // 65) returns stringCache[65], while a character at code 200 gets a new instance.
        uint code = value[0];
        PooledString[] cache = stringCache;
        if (code < (uint)cache.Length)
        {
            return cache[(int)code];
        }

        return new PooledString(value);
    }
    internal static PooledString Intern(string value)
    {
        // Lengths 0, 1, and anything over 10 skip the dictionary. A length of 11 or more therefore
        // yields a new instance on each call.
        if (value.Length < 2 || value.Length > 10)
        {
            return Of(value);
        }

        // GetOrAdd returns the existing instance when the text is already present; otherwise it
        // stores the one built by Create.
        return internTable.GetOrAdd(value, new System.Func<string, PooledString>(Create));
    }
    private static PooledString Create(string value)
    {
        return new PooledString(value);
    }
    internal static PooledString Of(char value)
    {
        PooledString[] cache = charCache;
        if (value < (uint)cache.Length)
        {
            return cache[(int)value];
        }

        return new PooledString(value);
    }
    internal static PooledString Of(int value)
    {
        PooledString[] cache = numberCache;
        // Negative values and values of 1024 or more are formatted on each call. For example, 5
        // returns the cached entry and 2000 builds a new one.
        if (value >= 0 && value < cache.Length)
        {
            return cache[value];
        }

        return new PooledString(NameFormatter2.Format(value));
    }
    internal static Value2 Of(uint value)
    {
        PooledString[] cache = numberCache;
        if (value < (uint)cache.Length)
        {
            return cache[(int)value];
        }

        return new PooledString(NameFormatter2.Format(value));
    }
    internal static Value2 Of(ulong value)
    {
        PooledString[] cache = numberCache;
        // Values below 1024 fit the int range, so indexing the cache by the ulong is within
        // bounds.
        if (value < (uint)cache.Length)
        {
            return cache[value];
        }

        return new PooledString(NameFormatter2.Format(value));
    }
    [System.Runtime.CompilerServices.IndexerName("CharAt")]
    internal virtual char this[int index]
    {
        get
        {
            return ToString()[index];
        }
    }
    internal virtual int GetLength()
    {
        return text.Length;
    }
    /// <summary>
    /// Returns a new MutableString holding both texts and leaves this instance unchanged;
    /// MutableString overrides this to append in place.
    /// </summary>
    internal virtual PooledString Append(Value2 value)
    {
        return new MutableString(ToString() + NameFormatter2.Format(value), 0);
    }
    /// <summary>
    /// Keeps the same text and returns a new MutableString whose builder reserves at least the
    /// given capacity.
    /// </summary>
    internal virtual PooledString Truncate(int capacity)
    {
        return new MutableString(text, capacity);
    }
    public sealed override object ToObject()
    {
        return ToString();
    }
    internal sealed override bool HasContent()
    {
        return GetLength() > 0;
    }
    public override string ToString()
    {
        return text;
    }
    internal bool Contains(char value)
    {
        // The null character is always reported as absent.
        if (value == '\0')
        {
            return false;
        }

        return TextSearch.ContainsChar(ToString(), value);
    }
    internal int IndexOf2(string value, int start)
    {
        // Early exit when the remaining text is too short. For length 5, start 3 and a 3-character
        // value, 5 - 3 = 2 < 3 gives -1 without searching.
        if (GetLength() - start < value.Length)
        {
            return -1;
        }

        return ToString().IndexOf(value, start, System.StringComparison.Ordinal);
    }
    internal bool StartsWithAt(string value, int start)
    {
        // The value must fit between start and the end of the text; the comparison is ordinal on
        // the span from start onward.
        if (value.Length + start <= GetLength())
        {
            return StringSpans.Create(ToString(), start).ToString().StartsWith(value, System.StringComparison.Ordinal);
        }

        return false;
    }
    internal bool EndsWithAt(string value, int end)
    {
        // The match must end exactly at end. For end 5 and "lo", start is 3, and the span from 3
        // of length 2 is compared.
        int start = end - value.Length;
        if (start >= 0)
        {
            return StringSpans.Create(ToString(), start, value.Length).ToString().EndsWith(value, System.StringComparison.Ordinal);
        }

        return false;
    }
    internal string Slice(int start, int length)
    {
        return ToString().Substring(start, length);
    }
    internal string Slice(int start)
    {
        return ToString().Substring(start);
    }
    internal override bool TryResolve(ConverterContext context, out Cursor cursor, LookupMode mode = LookupMode.Default, IPathMerger merger = null)
    {
        // When the engine's native string feature is on, resolution yields a string cursor over
        // the text; otherwise the base lookup runs.
        if (context.GetDocumentBuilder().GetEngine().GetFeatures().IsNativeStringEnabled())
        {
            cursor = new Cursor.StringCursor(context.GetObjectFactory().StringType, ToString());
            return true;
        }

        return base.TryResolve(context, out cursor, mode, merger);
    }
    public sealed override bool Equals(object other)
    {
        return Equals(other as PooledString);
    }
    public sealed override bool Equals(Value2 other)
    {
        return Equals(other as PooledString);
    }
    public virtual bool Equals(string other)
    {
        if (other is null)
        {
            return false;
        }

        return string.Equals(ToString(), other, System.StringComparison.Ordinal);
    }
    public virtual bool Equals(PooledString other)
    {
        if (other == null)
        {
            return false;
        }

        // A reference match returns early. Otherwise equality is an ordinal comparison of the
        // texts, so interned and uncached instances with the same characters compare equal.
        if ((object)this == other)
        {
            return true;
        }

        bool _ = string.Equals(text, other.ToString(), System.StringComparison.Ordinal);
        return _;
    }
    protected internal override bool LooseEquals(Value2 other)
    {
        PooledString pooled = other as PooledString;
        if (pooled != null)
        {
            return Equals(pooled);
        }

        // A string compared with a big integer is parsed as a big integer and compared
        // numerically, so "10" loosely equals the big integer 10. Text that fails to parse is
        // unequal.
        if (BigIntegerHelper.IsBigInteger(other))
        {
            System.Numerics.BigInteger number;
            return BigIntegerHelper.IsBigInteger(other) && NameFormatter2.TryParseBigInteger(ToString(), out number) && number.Equals(BigIntegerHelper.ToBigInteger(other));
        }

        return base.LooseEquals(other);
    }
    public override int GetHashCode()
    {
        // The hash is the ordinal hash of the text, which matches the ordinal Equals.
        System.StringComparer comparer = System.StringComparer.Ordinal;
        return comparer.GetHashCode(text);
    }
    internal sealed class MutableString : PooledString
    {
        /// <summary>
        /// Created lazily by Append or Truncate, or up front when a positive capacity is given;
        /// once it exists it holds the current content.
        /// </summary>
        private System.Text.StringBuilder builder;
        /// <summary>
        /// Set by Append to show that text is stale until ToString copies the builder back into it.
        /// </summary>
        private bool dirty;
        internal MutableString(string value, int capacity = 0) : base(value, JsValueFlags.String | JsValueFlags.RequiresCloning)
        {
            // With a positive capacity the base has already stored value in text, so ToString
            // returns it correctly before any change.
            if (capacity > 0)
            {
                builder = new System.Text.StringBuilder(value, capacity);
                return;
            }

            text = value;
        }
        public override string ToString()
        {
            if (dirty)
            {
                text = builder.ToString();
                dirty = false;
            }

            return text;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override char GetCharAt(int index)
        {
            // Reading from the builder when present avoids rebuilding text for each
            // single-character access.
            if (builder != null)
            {
                return builder[index];
            }

            return text[index];
        }
        internal override PooledString Append(Value2 value)
        {
            string suffix = NameFormatter2.Format(value);
            if (builder == null)
            {
                // The first append copies text into a builder sized for both parts; later appends
                // reuse it and return this same instance.
                builder = new System.Text.StringBuilder(text, text.Length + suffix.Length);
            }

            builder.Append(suffix);
            dirty = true;
            return this;
        }
        internal override PooledString Truncate(int capacity)
        {
            if (builder == null)
            {
                builder = new System.Text.StringBuilder(text, capacity);
            }

            // Only the capacity changes; the content and length stay as they are.
            builder.EnsureCapacity(capacity);
            return this;
        }
        [System.Runtime.CompilerServices.SpecialName]
        internal override int GetLength()
        {
            if (builder == null)
            {
                if (text == null)
                {
                    return 0;
                }

                return text.Length;
            }

            return builder.Length;
        }
        public override bool Equals(string other)
        {
            if (other is null || GetLength() != other.Length)
            {
                return false;
            }

            // Compares the builder character by character, which avoids creating a string. The
            // length check above guarantees both sides have the same count.
            if (builder != null)
            {
                for (int i = 0; i < builder.Length; i++)
                {
                    if (builder[i] != other[i])
                    {
                        return false;
                    }
                }

                return true;
            }

            return string.Equals(text, other, System.StringComparison.Ordinal);
        }
        public override bool Equals(PooledString other)
        {
            MutableString mutable = other as MutableString;
            if (mutable != null)
            {
                System.Text.StringBuilder own = builder;
                System.Text.StringBuilder theirs = mutable.builder;
                // When both sides have builders of equal length, they are compared character by
                // character. Any other mix falls back to comparing the built strings.
                if (own != null && theirs != null && own.Length == theirs.Length)
                {
                    for (int i = 0; i < own.Length; i++)
                    {
                        if (own[i] != theirs[i])
                        {
                            return false;
                        }
                    }

                    return true;
                }

                return string.Equals(ToString(), mutable.ToString(), System.StringComparison.Ordinal);
            }

            if (other == null || other.GetLength() != GetLength())
            {
                return false;
            }

            return string.Equals(ToString(), other.ToString(), System.StringComparison.Ordinal);
        }
        public override int GetHashCode()
        {
            if (builder != null)
            {
                // Builds the current text so the hash agrees with Equals and with the hash of a
                // plain instance holding the same characters.
                return System.StringComparer.Ordinal.GetHashCode(ToString());
            }

            System.StringComparer comparer = System.StringComparer.Ordinal;
            return comparer.GetHashCode(text);
        }
        internal override Value2 Freeze()
        {
            // Returns a plain instance holding a copy of the current text; later appends to this
            // object do not change it.
            return new PooledString(ToString());
        }
    }
}
