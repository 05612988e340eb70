/*
 * Packs a text-decoration-line value into one byte whose top three bits (value >> 5) give a group:
 * 0 for none, 1 for a set of lines, and 2, 3 and 4 for the Inherit, Initial and Unset values. In
 * group 1 the low three bits are flags: 4 for underline, 2 for overline and 1 for line-through.
 * FromFlags and FromKeywords build values from keywords, the Has methods and ValueText read them
 * back, and equality and hashing compare the raw byte.
 */
using System;
using System.IO;

/// <summary>
/// Represents the <code>text-decoration-line</code> value:
/// </summary>
/// <example>
/// /* Keyword values */<br/>
/// text-decoration-line: none;<br/>
/// text-decoration-line: underline;<br/>
/// text-decoration-line: overline;<br/>
/// text-decoration-line: line-through;<br/>
/// <br/>
/// /* Use the different lines together */<br/>
/// text-decoration-line: underline overline;<br/>
/// text-decoration-line: underline line-through;
/// </example>
internal struct TextDecorationLine : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<TextDecorationLine>
{
    public const string Name = "text-decoration-line";

    /// <summary>
    /// For example, UnderlineOverline is 38 = 32 + 4 + 2, so its group is 38 &gt;&gt; 5 = 1 with
    /// flag bits 2 and 1 set; Inherit is 64, which is group 2.
    /// </summary>
    private readonly byte value;

    private TextDecorationLine(byte value)
    {
        this.value = value;
    }

    public static readonly TextDecorationLine None = new TextDecorationLine(0);

    public static readonly TextDecorationLine Underline = new TextDecorationLine(36);

    public static readonly TextDecorationLine Overline = new TextDecorationLine(34);

    public static readonly TextDecorationLine LineThrough = new TextDecorationLine(33);

    public static readonly TextDecorationLine UnderlineOverline = new TextDecorationLine(38);

    public static readonly TextDecorationLine UnderlineLineThrough = new TextDecorationLine(37);

    public static readonly TextDecorationLine OverlineLineThrough = new TextDecorationLine(35);

    public static readonly TextDecorationLine UnderlineOverlineLineThrough = new TextDecorationLine(39);

    public static readonly TextDecorationLine Inherit = new TextDecorationLine(64);

    public static readonly TextDecorationLine Initial = new TextDecorationLine(96);

    public static readonly TextDecorationLine Unset = new TextDecorationLine(128);

    private byte GetGroup()
    {
        // Shifting out the five low bits leaves the group: 128 >> 5 = 4 for Unset, and 96 >> 5 = 3
        // for Initial.
        return (byte)(value >> 5);
    }

    private bool IsInherit()
    {
        return GetGroup() == 2;
    }

    private bool IsInitial()
    {
        return GetGroup() == 3;
    }

    private bool IsUnset()
    {
        return GetGroup() == 4;
    }

    public string PropertyName
    {
        get
        {
            return StringResolver.Resolve(-1069136641);
        }
    }

    public bool IsSerializable
    {
        get
        {
            return false;
        }
    }

    public ValueKind NodeKind
    {
        get
        {
            return ValueKind.Keyword;
        }
    }

    public bool IsDefault
    {
        get
        {
            return value == 0;
        }
    }

    public bool IsValid
    {
        get
        {
            byte group = GetGroup();
            return group >= 2 && !(group > 4);
        }
    }

    public bool HasUnderline()
    {
        // Flags only count in group 1, so None and the keyword groups report no lines.
        if (GetGroup() != 1) return false;
        // Tests bit 2 (value 4): 36 has it, while 35 does not.
        return ((value >> 2) & 1) == 1;
    }

    public bool HasOverline()
    {
        if (GetGroup() != 1) return false;
        // Tests bit 1 (value 2): 34 and 38 have it.
        return ((value >> 1) & 1) == 1;
    }

    public bool HasLineThrough()
    {
        if (GetGroup() != 1) return false;
        // Tests bit 0 (value 1), which only the odd values 33, 35, 37 and 39 have.
        return (value & 1) == 1;
    }

    public string ValueText
    {
        get
        {
            // The checks run from the special cases down to the flag sets; 0 must come first,
            // because group 0 has no flags and would otherwise fall through to the throw.
            if (IsDefault)
                return StringResolver.Resolve(-1069024623);

            if (IsInherit())
                return StringResolver.Resolve(-1069031508);

            if (IsInitial())
                return StringResolver.Resolve(-1069031580);

            if (IsUnset())
                return StringResolver.Resolve(-1069031620);

            bool
                underline = HasUnderline(),
                overline = HasOverline(),
                lineThrough = HasLineThrough();

            if (underline && !overline && !lineThrough)
                return StringResolver.Resolve(-1069109856);
            if (!underline && overline && !lineThrough)
                return StringResolver.Resolve(-1069109840);
            if (!underline && !overline && lineThrough)
                return StringResolver.Resolve(-1069109951);
            if (underline && overline && !lineThrough)
                return StringResolver.Resolve(-1069109930);
            if (underline && !overline && lineThrough)
                return StringResolver.Resolve(-1069109891);
            if (!underline && overline && lineThrough)
                return StringResolver.Resolve(-1069109992);
            if (underline && overline && lineThrough)
                return StringResolver.Resolve(-1069109980);

            // Reached only when no case matches, for example a group-1 byte with no flag bit set,
            // such as 32.
            throw new InvalidOperationException(StringResolver.Resolve(-1069110050));
        }
    }

    public string Serialize(ISerializationOptions options)
    {
        return MarkupWriter.SerializeAttribute(StringResolver.Resolve(-1069136641), ValueText, options);
    }

    public void SerializeTo(ISerializationOptions options, TextWriter writer)
    {
        MarkupWriter.WriteAttribute(StringResolver.Resolve(-1069136641), ValueText, options, writer);
    }

    public bool Equals(TextDecorationLine other)
    {
        return value == other.value;
    }

    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        // Boxes the argument and goes through Equals(object), so any IOptionalValue that is not a
        // TextDecorationLine compares unequal.
        return Equals((object)other);
    }

    public override bool Equals(object obj)
    {
        if (ValueValidator2.IsNull(obj))
        {
            return false;
        }

        return obj is TextDecorationLine && Equals((TextDecorationLine)obj);
    }

    public override int GetHashCode()
    {
        return value.GetHashCode();
    }

    public static bool operator ==(TextDecorationLine left, TextDecorationLine right)
    {
        // Both operators go through Equals, so they compare only the stored byte.
        return left.Equals(right);
    }

    public static bool operator !=(TextDecorationLine left, TextDecorationLine right)
    {
        return !left.Equals(right);
    }

    /// <summary>
    /// Checks the eight single and combined keyword strings without regard to case, and returns
    /// null for anything else, so callers must treat other keywords separately.
    /// </summary>
    public static TextDecorationLine? TryFromKeyword(string keyword)
    {
        if (StringResolver.Resolve(-1069024623).Equals(keyword, StringComparison.OrdinalIgnoreCase)) return None;
        if (StringResolver.Resolve(-1069109856).Equals(keyword, StringComparison.OrdinalIgnoreCase)) return Underline;
        if (StringResolver.Resolve(-1069109840).Equals(keyword, StringComparison.OrdinalIgnoreCase)) return Overline;
        if (StringResolver.Resolve(-1069109951).Equals(keyword, StringComparison.OrdinalIgnoreCase)) return LineThrough;
        if (StringResolver.Resolve(-1069109930).Equals(keyword, StringComparison.OrdinalIgnoreCase)) return UnderlineOverline;
        if (StringResolver.Resolve(-1069109891).Equals(keyword, StringComparison.OrdinalIgnoreCase)) return UnderlineLineThrough;
        if (StringResolver.Resolve(-1069109992).Equals(keyword, StringComparison.OrdinalIgnoreCase)) return OverlineLineThrough;
        if (StringResolver.Resolve(-1069109980).Equals(keyword, StringComparison.OrdinalIgnoreCase)) return UnderlineOverlineLineThrough;

        return null;
    }

    public static bool IsLineKeyword(string keyword)
    {
        // Only the four single keywords count here; blank or null input gives false before any
        // comparison is made.
        if (StringHelpers.IsBlank(keyword))
            return false;

        return StringResolver.Resolve(-1069024623).Equals(keyword, StringComparison.OrdinalIgnoreCase)
            || StringResolver.Resolve(-1069109856).Equals(keyword, StringComparison.OrdinalIgnoreCase)
            || StringResolver.Resolve(-1069109840).Equals(keyword, StringComparison.OrdinalIgnoreCase)
            || StringResolver.Resolve(-1069109951).Equals(keyword, StringComparison.OrdinalIgnoreCase);
    }

    /// <param name="first">Single value (<code>none</code>, <code>underline</code>, <code>overline</code>, or <code>line-through</code>).</param>
    /// <param name="second">Single value (<code>none</code>, <code>underline</code>, <code>overline</code>, or <code>line-through</code>).</param>
    /// <param name="third">Single value (<code>none</code>, <code>underline</code>, <code>overline</code>, or <code>line-through</code>).</param>
    public static TextDecorationLine FromKeywords(string first, string second, string third)
    {
        // Each flag is set if any of the three arguments matches it, ignoring case; a null
        // argument simply fails to match, and repeats or none add nothing. For example, underline,
        // null and UNDERLINE together set only the underline flag and so give Underline (36).
        bool underline = StringResolver.Resolve(-1069109856).Equals(first, StringComparison.OrdinalIgnoreCase)
            || StringResolver.Resolve(-1069109856).Equals(second, StringComparison.OrdinalIgnoreCase)
            || StringResolver.Resolve(-1069109856).Equals(third, StringComparison.OrdinalIgnoreCase);
        bool overline = StringResolver.Resolve(-1069109840).Equals(first, StringComparison.OrdinalIgnoreCase)
            || StringResolver.Resolve(-1069109840).Equals(second, StringComparison.OrdinalIgnoreCase)
            || StringResolver.Resolve(-1069109840).Equals(third, StringComparison.OrdinalIgnoreCase);
        bool lineThrough = StringResolver.Resolve(-1069109951).Equals(first, StringComparison.OrdinalIgnoreCase)
            || StringResolver.Resolve(-1069109951).Equals(second, StringComparison.OrdinalIgnoreCase)
            || StringResolver.Resolve(-1069109951).Equals(third, StringComparison.OrdinalIgnoreCase);

        return FromFlags(underline, overline, lineThrough);
    }

    /// <summary>
    /// Maps each of the eight flag combinations to its shared instance, whose byte is 32 plus 4, 2
    /// and 1 for the flags that are set; overline with line-through, for example, gives 32 + 2 + 1
    /// = 35.
    /// </summary>
    public static TextDecorationLine FromFlags(bool underline, bool overline, bool lineThrough)
    {
        if (!underline && !overline && !lineThrough) // "none"
            return None;

        if (underline && !overline && !lineThrough) // "underline"
            return Underline;
        if (!underline && overline && !lineThrough) // "overline"
            return Overline;
        if (!underline && !overline && lineThrough) // "line-through"
            return LineThrough;

        if (underline && overline && !lineThrough) // "underline overline"
            return UnderlineOverline;
        if (underline && !overline && lineThrough) // "underline line-through"
            return UnderlineLineThrough;
        if (!underline && overline && lineThrough) // "overline line-through"
            return OverlineLineThrough;
        if (underline && overline && lineThrough) // "underline overline line-through"
            return UnderlineOverlineLineThrough;

        throw new InvalidOperationException(StringResolver.Resolve(-1069110102));
    }
}
