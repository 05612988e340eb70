/*
 * Wraps a .NET string as a script value and hands out shared instances for empty text, for single
 * characters below code 127 and for integers 0 to 1023. It also adds MutableText, a nested
 * subclass that grows through a StringBuilder across repeated Append calls. The static constructor
 * fills every cache once, before any Create call can read them. Plain instances are never changed:
 * Append on one returns a new MutableText, while MutableText appends in place and returns itself.
 * MutableText keeps its builder and the inherited text field in step lazily through a dirty flag,
 * so readers should go through ToString, GetLength or the indexer rather than the field.
 */
using System;
using System.Text;

internal partial class StringValue : ScriptValue, IEquatable<StringValue>
{
    private static readonly StringValue[] charCache;
    private static readonly StringValue[] charStringCache;
    private static readonly StringValue[] intCache;
    /// <summary>
    /// Field initializers run before the static constructor body, so Empty already exists when the
    /// caches are built.
    /// </summary>
    public static readonly StringValue Empty = new StringValue(String.Empty);
    static StringValue() {
    // Each preset takes its text from StringTable2.GetString2 and is built once, then shared.
    PresetF = new StringValue(StringTable2.GetString2(2122303889));
    PresetG = new StringValue(StringTable2.GetString2(2122037967));
    PresetH = new StringValue(StringTable2.GetString2(2122045803));
    PresetI = new StringValue(StringTable2.GetString2(2121420786));
    PresetJ = new StringValue(StringTable2.GetString2(2121797332));
    PresetK = new StringValue(StringTable2.GetString2(2121806012));
    PresetL = new StringValue(StringTable2.GetString2(2121978461));
    PresetM = new StringValue(StringTable2.GetString2(2121154760));
    PresetN = new StringValue(StringTable2.GetString2(2122282905));
    PresetO = new StringValue(StringTable2.GetString2(2122305335));
    PresetP = new StringValue(StringTable2.GetString2(2122307855));
    PresetQ = new StringValue(StringTable2.GetString2(2122286359));
    PresetR = new StringValue(StringTable2.GetString2(2122277965));
    PresetS = new StringValue(StringTable2.GetString2(2122295656));
    PresetT = new StringValue(StringTable2.GetString2(2122286430));
            Placeholder = new StringValue(StringTable2.GetString2(2122303845));
            // Both character tables hold 127 entries, codes 0 through 126, so code 127 and above
            // fall through to new instances in Create.
            charCache = new StringValue[127];
        charStringCache = new StringValue[127];

    for (int i = 0; i <= 126; i++)
    {
        // charCache entries come from the char constructor and charStringCache entries from the
        // string constructor, so the two tables hold distinct objects with equal text.
        charCache[i] = new StringValue((char)i);
        charStringCache[i] = new StringValue(((char)i).ToString());
    }

        // Covers 0 through 1023, and each entry's text is ValueConverter.crgc(i).
        intCache = new StringValue[1024];
        for (int i = 0; i < intCache.Length; i++)
        {
            intCache[i] = new StringValue(ValueConverter.crgc(i));
        }
    }

    private StringValue(String text, JsTypeFlags2 flags) : base(flags)
    {
        this.text = text;
    }

    public StringValue(char value) : base(JsTypeFlags.String)
    {
        this.text = value.ToString();
    }

    public override object ToNativeValue()
    {
        return text;
    }

    /// <summary>
    /// Virtual so that MutableText can read from its builder, whose content can be ahead of text.
    /// </summary>
    public virtual char this[int index]
    {
        get
        {
            return text[index];
        }
    }

    /// <summary>
    /// Leaves this instance untouched and returns a new MutableText, so shared cached values are
    /// never altered, while later appends to the result grow in place.
    /// </summary>
    public virtual StringValue Append(ScriptValue value)
    {
        return new MutableText(text + ValueConverter.crgc(value));
    }

    internal virtual StringValue WithCapacity(int capacity)
    {
        return new MutableText(text, capacity);
    }



    internal virtual bool IsEmpty()
    {
        return String.IsNullOrEmpty(text);
    }

    public virtual int GetLength()
    {
        return text.Length;
    }

    /// <summary>
    /// Sizes the argument list to the text length, then stores each character, cast to ScriptValue,
    /// at its own index; for "ab" that is two calls, at indices 0 and 1.
    /// </summary>
    public ArgumentBuilder Emit(EvaluationContext2 context)
    {
        ArgumentBuilder builder = context.fvnw().ezoz().feyr().ggxz((uint)(text.Length), null);
        for (int i = 0; i < text.Length; i++)
        {
            builder.gtnl((uint)i, (ScriptValue)text[i], false);
        }
        return builder;
    }

    /// <summary>
    /// These helpers go through the virtual ToString, so a MutableText flushes pending appends
    /// before searching or slicing.
    /// </summary>
    internal int IndexOfText(String value, System.StringComparison comparison)
    {
        return this.ToString().IndexOf(value, comparison);
    }

    internal int IndexOfChar(char value)
    {
        return this.ToString().IndexOf(value);
    }

    internal String Slice(int start, int length)
    {
        return this.ToString().Substring(start, length);
    }

    internal String Slice(int start)
    {
        return this.ToString().Substring(start);
    }

    /// <summary>
    ///  A StringBuilder-based string type.
    /// </summary>
    internal sealed class MutableText : StringValue
    {
        private System.Text.StringBuilder builder;
        private bool dirty;

        /// <summary>
        /// With a positive capacity the builder is made up front; otherwise it is created by the
        /// first Append.
        /// </summary>
        internal MutableText(string value, int capacity = 0) : base(value, JsTypeFlags2.String | JsTypeFlags2.RequiresCloning)
        {
            if (capacity > 0)
            {
                builder = new System.Text.StringBuilder(value, capacity);
            }
            else
            {
                this.text = value;
            }
        }

        /// <summary>
        /// Rebuilds text from the builder only after an Append has set dirty, so repeated reads
        /// copy the builder once.
        /// </summary>
        public override string ToString()
        {
            if (dirty)
            {
                text = builder.ToString();
                dirty = false;
            }
            return text;
        }

        public override char this[int index]
        {
            get
            {
                if (builder != null)
                {
                    return builder[index];
                }
                return text[index];
            }
        }

        /// <summary>
        /// Creates the builder on first use with room for both parts, so "ab" plus "c" gives
        /// capacity 3, and sets dirty so ToString rebuilds text. Because it returns this, every
        /// holder of the reference sees the change.
        /// </summary>
        public override StringValue Append(ScriptValue value)
        {
            var s = ValueConverter.crgc(value);
            if (this.builder == null)
            {
                this.builder = new StringBuilder(text, text.Length + s.Length);
            }
            this.builder.Append(s);
            dirty = true;
            return this;
        }

        /// <summary>
        /// Only grows an existing builder; without one, nothing is reserved and Append sizes the
        /// builder later.
        /// </summary>
        internal override StringValue WithCapacity(int capacity)
        {
            if (builder != null)
            {
                builder.EnsureCapacity(capacity);
            }
            return this;
        }

        internal override bool IsEmpty()
        {
            if (builder != null)
            {
                return builder.Length == 0;
            }
            return string.IsNullOrEmpty(this.text);
        }

        /// <summary>
        /// Falls back to text, and then to 0 when neither is set.
        /// </summary>
        public override int GetLength()
        {
            if (builder != null)
            {
                return builder.Length;
            }
            if (this.text != null)
            {
                return this.text.Length;
            }
            return 0;
        }

        public override object ToNativeValue()
        {
            return this.ToString();
        }

        public override bool Equals(ScriptValue a)
        {
            if (a is MutableText other)
            {
                //  a StringBuilder can have a different Capacity and Length.
                var first = builder;
                var second = other.builder;
                // When both builders exist with equal lengths, compares them character by
                // character without building strings; every other case compares the flushed
                // strings.
                if (first != null && second != null && first.Length == second.Length)
                {
                    for (int i = 0; i < first.Length; i++)
                    {
                        if (first[i] != second[i])
                        {
                            return false;
                        }
                    }
                    return true;
                }
                return this.ToString() == other.ToString();
            }
            else if (a is StringValue plain)
            {
                // A length mismatch rejects the match before the builder is flushed.
                if (plain.text.Length != GetLength())
                {
                    return false;
                }
                return this.ToString() == plain.text;
            }
            else
            {
                return base.Equals(a);
            }
        }

        /// <summary>
        /// Hashes the flushed string, so a MutableText and a plain StringValue with the same text
        /// hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            if (builder != null)
            {
                return this.ToString().GetHashCode();
            }
            return text.GetHashCode();
        }

        /// <summary>
        /// Returns a plain StringValue snapshot, so later appends to this instance do not reach the
        /// clone.
        /// </summary>
        internal override ScriptValue CloneValue()
        {
            return new StringValue(this.ToString());
        }
    }

    public bool Equals(StringValue other)
    {
        if (other is null)
        {
            return false;
        }

        // Reads other through ToString, so a MutableText argument is compared with its pending
        // appends included.
        return ReferenceEquals(this, other) || this.text == other.ToString();
    }

    public override bool Equals(ScriptValue other)
    {
        return Equals(other as StringValue);
    }

    /// <summary>
    /// Another string compares by content. When ValueChecks.edpn accepts other, the text must pass
    /// ValueConverter.crfw and its output must equal ValueChecks.edqa(other); anything else goes to
    /// the base rule.
    /// </summary>
    public override bool LooseEquals(ScriptValue other)
    {
        if (other is StringValue str)
        {
            return Equals(str);
        }

        if (ValueChecks.edpn(other))
        {
            return ValueChecks.edpn(other) && ValueConverter.crfw(ToString(), out var bi) && bi == ValueChecks.edqa(other);
        }

        return base.LooseEquals(other);
    }

    public override bool Equals(object a)
    {
        return Equals(a as StringValue);
    }

    public override int GetHashCode()
    {
        return text.GetHashCode();
    }

    public override string ToString()
    {
        return text;
    }

    /// <summary>
    /// Text longer than one character always gets a new instance, "" returns Empty, and one
    /// character below 127 returns the shared entry, so "A" (65) gives charStringCache[65]. A null
    /// value throws NullReferenceException.
    /// </summary>
    internal static StringValue Create(string value)
    {
        if (value.Length > 1)
        {
            return new StringValue(value);
        }
        if (value.Length == 0)
        {
            return Empty;
        }
        var ch = value[0];
        if (ch < charStringCache.Length)
        {
            return charStringCache[ch];
        }
        return new StringValue(value);
    }

    /// <summary>
    /// Holds the content of plain instances; MutableText rewrites it when flushing, so there it can
    /// lag behind the builder.
    /// </summary>
    internal String text;

    internal static StringValue Create(char ch)
    {
        if (ch < charCache.Length)
        {
            return charCache[ch];
        }
        return new StringValue(ch);
    }

    /// <summary>
    /// Values 0 through 1023 come from intCache, while -1 or 1024 build a new instance.
    /// </summary>
    internal static StringValue Create(int i)
    {
        if (i >= 0 && i < intCache.Length)
        {
            return intCache[i];
        }
        return new StringValue(ValueConverter.crgc(i));
    }

    /// <summary>
    /// The uint and ulong overloads share intCache with Create(int), so 5 and 5u return the same
    /// object.
    /// </summary>
    internal static ScriptValue Create(uint u)
    {
        if (u < intCache.Length)
        {
            return intCache[u];
        }
        return new StringValue(ValueConverter.crgc(u));
    }

    internal static ScriptValue Create(ulong ul)
    {
        if (ul < (ulong)intCache.Length)
        {
            return intCache[ul];
        }
        return new StringValue(ValueConverter.crgc(ul));
    }

    internal static readonly StringValue PresetF;
    internal static readonly StringValue PresetG;
    internal static readonly StringValue PresetH;
    internal static readonly StringValue PresetI;
    internal static readonly StringValue PresetJ;
    internal static readonly StringValue PresetK;
    internal static readonly StringValue PresetL;
    internal static readonly StringValue PresetM;
    internal static readonly StringValue PresetN;
    internal static readonly StringValue PresetO;
    internal static readonly StringValue PresetP;
    internal static readonly StringValue PresetQ;
    internal static readonly StringValue PresetR;
    internal static readonly StringValue PresetS;
    internal static readonly StringValue PresetT;

    internal static readonly ScriptValue Placeholder;
}
