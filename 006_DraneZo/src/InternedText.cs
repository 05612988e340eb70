/*
 * Wraps a .NET string as a script value and hands out shared instances where it can. The static
 * constructor prebuilds instances for character codes 0–126 and for the numbers 0–1023, and Intern
 * pools strings of 2 to 10 characters in an ordinal concurrent dictionary. The factory methods
 * check these caches before allocating. Equality and hashing are ordinal on the text, so cached
 * and fresh instances with the same characters compare equal. The nested AppendableText is a
 * mutable, StringBuilder-backed form that Append and EnsureCapacity switch to.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Numerics;
using System.Text;

internal partial class InternedText : ScriptValue2, IEquatable<InternedText>, IEquatable<string>
{
    /// <summary>
    /// Indexed by character code 0–126 and filled through the char constructor, while
    /// singleCharTexts holds the same codes built from one-character strings, so FromChar and
    /// FromString each return their own cached instance.
    /// </summary>
    private static readonly InternedText[] charTexts;
    private static readonly InternedText[] singleCharTexts;
    /// <summary>
    /// Texts for 0 through 1023, each built from Checks.gapq(i), shared by FromInt, FromUInt and
    /// FromULong.
    /// </summary>
    private static readonly InternedText[] numberTexts;
    public static readonly InternedText Empty;
    internal static readonly InternedText WellKnownText01;
    internal static readonly InternedText WellKnownText02;
    internal static readonly InternedText WellKnownText03;
    internal static readonly InternedText WellKnownText04;
    internal static readonly InternedText WellKnownText05;
    internal static readonly InternedText WellKnownText06;
    internal static readonly InternedText WellKnownText07;
    internal static readonly InternedText WellKnownText08;
    internal static readonly InternedText WellKnownText09;
    internal static readonly InternedText WellKnownText10;
    internal static readonly InternedText WellKnownText11;
    internal static readonly InternedText WellKnownText12;
    internal static readonly InternedText WellKnownText13;
    internal static readonly InternedText WellKnownText14;
    internal static readonly InternedText WellKnownText15;
    internal static readonly ScriptValue2 WellKnownTextLast;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string text;

    /// <summary>
    /// Pool used by Intern, keyed ordinally, so strings that differ only in case get separate
    /// entries.
    /// </summary>
    private static ConcurrentDictionary<string, InternedText> internCache;

    /// <summary>
    /// Order matters: the arrays, internCache and Empty are all set before the first Intern call,
    /// because Intern reaches internCache for 2–10 character strings and FromString's arrays or
    /// Empty for shorter ones.
    /// </summary>
    static InternedText()
    {
        charTexts = new InternedText[127];
        singleCharTexts = new InternedText[127];
        for (int i = 0; i <= 126; i++)
        {
            charTexts[i] = new InternedText((char)i);
            singleCharTexts[i] = new InternedText(((char)i).ToString());
        }

        numberTexts = new InternedText[1024];
        for (int i = 0; i < numberTexts.Length; i++)
        {
            numberTexts[i] = new InternedText(Checks.gapq(i));
        }

        internCache = new ConcurrentDictionary<string, InternedText>(StringComparer.Ordinal);
        // Built directly with the private constructor rather than through FromString, which
        // returns Empty for an empty string and would read this field before it is assigned.
        Empty = new InternedText(string.Empty, ValueKind4.String);
        // Each well-known text goes through Intern, so one of 2–10 characters becomes the pooled
        // instance that later Intern calls with equal text return.
        WellKnownText01 = Intern(StringDecoder2.GetString(1580709356));
        WellKnownText02 = Intern(StringDecoder2.GetString(1580452586));
        WellKnownText03 = Intern(StringDecoder2.GetString(1580443982));
        WellKnownText04 = Intern(StringDecoder2.GetString(1581215873));
        WellKnownText05 = Intern(StringDecoder2.GetString(1580226420));
        WellKnownText06 = Intern(StringDecoder2.GetString(1581229740));
        WellKnownText07 = Intern(StringDecoder2.GetString(1580383480));
        WellKnownText08 = Intern(StringDecoder2.GetString(1579566377));
        WellKnownText09 = Intern(StringDecoder2.GetString(1580665779));
        WellKnownText10 = Intern(StringDecoder2.GetString(1580708682));
        WellKnownText11 = Intern(StringDecoder2.GetString(1580706923));
        WellKnownText12 = Intern(StringDecoder2.GetString(1580726572));
        WellKnownText13 = Intern(StringDecoder2.GetString(1580669102));
        WellKnownText14 = Intern(StringDecoder2.GetString(1580717535));
        WellKnownText15 = Intern(StringDecoder2.GetString(1580726757));
        WellKnownTextLast = Intern(StringDecoder2.GetString(1580709144));
    }

    /// <summary>
    /// Lets the caller choose the value kind; AppendableText passes extra flags through it.
    /// </summary>
    private InternedText(string value, ValueKind4 kind) : base(kind)
    {
        text = value;
    }

    public InternedText(char value) : base(JsValueType.String)
    {
        text = value.ToString();
    }

    /// <summary>
    /// Picks an instance by length: more than one character always allocates, empty returns Empty,
    /// and one character below code 127 returns the cached entry; e.g. "A" (code 65) yields
    /// singleCharTexts[65], while a character with code 233 gets a new instance.
    /// </summary>
    internal static InternedText FromString(string value)
    {
        if (value.Length > 1)
        {
            return new InternedText(value);
        }
        if (value.Length == 0)
        {
            return Empty;
        }
        uint code = value[0];
        if (code < (uint)singleCharTexts.Length)
        {
            return singleCharTexts[(int)code];
        }
        return new InternedText(value);
    }

    /// <summary>
    /// Only strings of 2 to 10 characters are pooled; e.g. "ab" is looked up or added, while a 0 or
    /// 1 character string goes through FromString and an 11-character one is allocated anew on
    /// every call. Under contention GetOrAdd may call Create more than once, but only one instance
    /// is stored and returned for a given text.
    /// </summary>
    internal static InternedText Intern(string value)
    {
        if (value.Length < 2 || value.Length > 10)
        {
            return FromString(value);
        }
        return internCache.GetOrAdd(value, Create);
    }

    private static InternedText Create(string value)
    {
        return new InternedText(value);
    }

    /// <summary>
    /// Codes 0–126 return the shared charTexts entry; any higher code allocates.
    /// </summary>
    internal static InternedText FromChar(char value)
    {
        if (value < (uint)charTexts.Length)
        {
            return charTexts[value];
        }
        return new InternedText(value);
    }

    /// <summary>
    /// Negative values and values of 1024 or more miss the cache; e.g. FromInt(7) returns
    /// numberTexts[7], while FromInt(-7) allocates.
    /// </summary>
    internal static InternedText FromInt(int value)
    {
        if (value >= 0 && value < numberTexts.Length)
        {
            return numberTexts[value];
        }
        return new InternedText(Checks.gapq(value));
    }

    /// <summary>
    /// The unsigned comparison covers every uint, since none can be negative.
    /// </summary>
    internal static ScriptValue2 FromUInt(uint value)
    {
        if (value < (uint)numberTexts.Length)
        {
            return numberTexts[(int)value];
        }
        return new InternedText(Checks.gapq(value));
    }

    /// <summary>
    /// The bound is widened to ulong for the comparison, so values above uint.MaxValue take the
    /// allocating branch instead of being truncated by the cast.
    /// </summary>
    internal static ScriptValue2 FromULong(ulong value)
    {
        if (value < (uint)numberTexts.Length)
        {
            return numberTexts[(int)value];
        }
        return new InternedText(Checks.gapq(value));
    }

    internal virtual char this[int index]
    {
        get { return text[index]; }
    }

    internal virtual int GetLength()
    {
        return text.Length;
    }

    /// <summary>
    /// The base type never changes itself: it concatenates into a new AppendableText and leaves
    /// this instance as it was, whereas AppendableText overrides this to append in place.
    /// </summary>
    internal virtual InternedText Append(ScriptValue2 value)
    {
        return new AppendableText(ToString() + Checks.gapq(value), 0);
    }

    /// <summary>
    /// Copies the text into a new AppendableText whose builder is created with the requested
    /// capacity.
    /// </summary>
    internal virtual InternedText EnsureCapacity(int capacity)
    {
        return new AppendableText(text, capacity);
    }

    public sealed override object ToStringObject()
    {
        return ToString();
    }

    internal sealed override bool IsNotEmpty()
    {
        return GetLength() > 0;
    }

    public override string ToString()
    {
        return text;
    }

    internal bool ContainsChar(char value)
    {
        // The null character is answered false before any search.
        if (value == 0)
        {
            return false;
        }
        return StringExtensions.ContainsChar(ToString(), value);
    }

    internal int IndexOfFrom(string value, int start)
    {
        // Returns -1 up front when fewer than value.Length characters remain after start; e.g.
        // length 5, start 3 and a 3-character value give 2 < 3.
        if (GetLength() - start < value.Length)
        {
            return -1;
        }
        return ToString().IndexOf(value, start, StringComparison.Ordinal);
    }

    internal bool StartsWithAt(string value, int start)
    {
        // Requires value to fit between start and the end of the text; e.g. a 5-character text,
        // start 3 and a 2-character value pass because 2 + 3 <= 5.
        if (value.Length + start <= GetLength())
        {
            return StringSlices.djvl(ToString(), start).ToString().StartsWith(value, StringComparison.Ordinal);
        }
        return false;
    }

    internal bool EndsWithAt(string value, int end)
    {
        // end is the exclusive position where value should finish, so the slice of value.Length
        // characters from end - value.Length is compared; e.g. end 5 with "lo" checks characters 3
        // and 4. A value longer than end gives false.
        int start = end - value.Length;
        if (start >= 0)
        {
            return StringSlices.djvl(ToString(), start, value.Length).ToString().EndsWith(value, StringComparison.Ordinal);
        }
        return false;
    }

    internal string Substring(int start, int length)
    {
        return ToString().Substring(start, length);
    }

    internal string Substring(int start)
    {
        return ToString().Substring(start);
    }

    internal override bool TryResolve(ContextState context, out ResolvedSymbol symbol, EvalFlags flags = EvalFlags.Default, IColorMixer mixer = null)
    {
        // When the configuration check chained from context.GetConfig() holds, the text resolves
        // directly to a TextSegmentValue built from the session's crmf and the text; otherwise
        // resolution falls to the base type.
        if (context.GetConfig().glzz().cpth().__n31000fb5ad1d51fec10f6652())
        {
            symbol = new ResolvedSymbol.TextSegmentValue(context.GetSession().crmf, ToString());
            return true;
        }
        return base.TryResolve(context, out symbol, flags, mixer);
    }

    public sealed override bool Equals(object obj)
    {
        // Anything that is not an InternedText becomes null here and so compares unequal.
        return Equals(obj as InternedText);
    }

    public sealed override bool Equals(ScriptValue2 value)
    {
        return Equals(value as InternedText);
    }

    public virtual bool Equals(string other)
    {
        if (other == null)
        {
            return false;
        }
        return string.Equals(ToString(), other, StringComparison.Ordinal);
    }

    public virtual bool Equals(InternedText other)
    {
        if (other == null)
        {
            return false;
        }
        // Reference equality answers at once, as for two results taken from the same cache entry.
        if ((object)this == other)
        {
            return true;
        }
        return string.Equals(text, other.ToString(), StringComparison.Ordinal);
    }

    /// <summary>
    /// Two texts compare by characters; against a value that BigNumberHelper.exaj accepts, the text
    /// is parsed by Checks.gapk into a BigInteger and compared with BigNumberHelper.exax(value), a
    /// failed parse giving false. Other values go to the base type.
    /// </summary>
    protected internal override bool EqualsNumeric(ScriptValue2 value)
    {
        var other = value as InternedText;
        if (other != null)
        {
            return Equals(other);
        }
        if (BigNumberHelper.exaj(value))
        {
            BigInteger number;
            return Checks.gapk(ToString(), out number) && number == BigNumberHelper.exax(value);
        }
        return base.EqualsNumeric(value);
    }

    public override int GetHashCode()
    {
        // Ordinal hash to match the ordinal Equals, so equal texts hash alike.
        return StringComparer.Ordinal.GetHashCode(text);
    }

    /// <summary>
    /// Mutable text: appends go into a StringBuilder, and the text field is refreshed from it only
    /// when ToString is called after a change.
    /// </summary>
    internal sealed class AppendableText : InternedText
    {
        private StringBuilder builder;
        /// <summary>
        /// Set by Append; tells ToString that text lags behind builder.
        /// </summary>
        private bool dirty;

        /// <summary>
        /// The flags add RequiresCloning to String. The base constructor has already stored value
        /// in text; with a positive capacity the builder also starts with value, otherwise the
        /// builder is created on the first Append or EnsureCapacity.
        /// </summary>
        internal AppendableText(string value, int capacity = 0) : base(value, ValueKind4.String | ValueKind4.RequiresCloning)
        {
            if (capacity > 0)
            {
                builder = new StringBuilder(value, capacity);
                return;
            }
            text = value;
        }

        public override string ToString()
        {
            // Builds the string once per batch of appends; e.g. three appends followed by two
            // ToString calls build one string.
            if (dirty)
            {
                text = builder.ToString();
                dirty = false;
            }
            return text;
        }

        internal override char this[int index]
        {
            get
            {
                // Reads the builder directly when it exists, so indexing never forces ToString.
                if (builder == null)
                {
                    return text[index];
                }
                return builder[index];
            }
        }

        /// <summary>
        /// Returns this after changing it, so every holder of this instance sees the appended text;
        /// ToImmutable gives a snapshot. The first append sizes the builder to fit exactly the
        /// current text plus the appended part.
        /// </summary>
        internal override InternedText Append(ScriptValue2 value)
        {
            string appended = Checks.gapq(value);
            if (builder == null)
            {
                builder = new StringBuilder(text, text.Length + appended.Length);
            }
            builder.Append(appended);
            dirty = true;
            return this;
        }

        internal override InternedText EnsureCapacity(int capacity)
        {
            // An instance built with capacity 0 and never appended to gets its builder here.
            if (builder == null)
            {
                builder = new StringBuilder(text, capacity);
            }
            builder.EnsureCapacity(capacity);
            return this;
        }

        internal override int GetLength()
        {
            // The builder length is current even while text is stale.
            if (builder != null)
            {
                return builder.Length;
            }
            if (text == null)
            {
                return 0;
            }
            return text.Length;
        }

        public override bool Equals(string other)
        {
            // Length is compared first; with a builder the characters are then compared one by
            // one, so no string is built.
            if (other == null || GetLength() != other.Length)
            {
                return false;
            }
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
            return string.Equals(text, other, StringComparison.Ordinal);
        }

        /// <summary>
        /// When both sides have builders of equal length the characters are compared in place; in
        /// every other case with an AppendableText the built strings are compared. A plain
        /// InternedText is checked by length and then ordinally.
        /// </summary>
        public override bool Equals(InternedText other)
        {
            var appendable = other as AppendableText;
            if (appendable != null)
            {
                StringBuilder mine = builder;
                StringBuilder theirs = appendable.builder;
                if (mine != null && theirs != null && mine.Length == theirs.Length)
                {
                    for (int i = 0; i < mine.Length; i++)
                    {
                        if (mine[i] != theirs[i])
                        {
                            return false;
                        }
                    }
                    return true;
                }
                return string.Equals(ToString(), appendable.ToString(), StringComparison.Ordinal);
            }
            if (other == null || other.GetLength() != GetLength())
            {
                return false;
            }
            return string.Equals(ToString(), other.ToString(), StringComparison.Ordinal);
        }

        public override int GetHashCode()
        {
            // With a builder, ToString brings text up to date before hashing, which keeps the hash
            // consistent with Equals after appends.
            if (builder != null)
            {
                return StringComparer.Ordinal.GetHashCode(ToString());
            }
            return StringComparer.Ordinal.GetHashCode(text);
        }

        /// <summary>
        /// Copies the current content into a plain InternedText that later appends to this instance
        /// do not affect.
        /// </summary>
        internal override ScriptValue2 ToImmutable()
        {
            return new InternedText(ToString());
        }
    }
}
