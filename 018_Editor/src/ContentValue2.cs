/*
 * Models one value of an optional attribute as a small tagged union: a byte kind selects one of
 * five shared instances or a custom string. Parse compares its input, ignoring case, against the
 * same resolved strings that GetValueText returns for each kind. A matching keyword therefore
 * round-trips to its shared instance, and any other non-blank text becomes a new custom value of
 * kind 2. Serialize and SerializeTo write GetValueText's result through MarkupWriter, under the
 * same resolved attribute name that GetName returns.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

internal sealed class ContentValue2 : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<ContentValue2>
{
    public const string Name = "content";
    /// <summary>
    /// Kind codes are 0 for Normal, 1 for None, 2 for a custom value, and 3 to 5 for OpenQuote,
    /// CloseQuote and NoOpenQuote. Every switch and range test in this class depends on this
    /// numbering.
    /// </summary>
    private readonly byte kind;
    /// <summary>
    /// Holds text only for kind 2; every shared instance passes null here.
    /// </summary>
    private readonly string customValue;
    /// <summary>
    /// Private, so kinds other than 2 come only from the static instances and custom values come
    /// only from Parse.
    /// </summary>
    private ContentValue2(byte kind, string customValue)
    {
        this.kind = kind;
        this.customValue = customValue;
    }

    public static readonly ContentValue2 Normal = new ContentValue2(0, null);
    public static readonly ContentValue2 None = new ContentValue2(1, null);
    public static readonly ContentValue2 OpenQuote = new ContentValue2(3, null);
    public static readonly ContentValue2 CloseQuote = new ContentValue2(4, null);
    public static readonly ContentValue2 NoOpenQuote = new ContentValue2(5, null);
    [SpecialName]
    public string GetName()
    {
        return StringResolver.Resolve(-1069074400);
    }

    [SpecialName]
    public bool IsSerializable()
    {
        return false;
    }

    [SpecialName]
    public ValueKind GetValueKind()
    {
        return default(ValueKind);
    }

    public bool IsDefault
    {
        get
        {
            return kind == 0;
        }
    }

    [SpecialName]
    public bool IsQuote()
    {
        // Kind 2, the custom value, sits between None and the quote kinds, so only 3, 4 and 5 fall
        // inside this range.
        return kind >= 3 && kind <= 5;
    }

    [SpecialName]
    public string GetValueText()
    {
        // Each keyword kind returns the same resolved string that Parse matches against. Keep the
        // two lists in step, or parsing and writing stop round-tripping.
        switch (kind)
        {
            case 0:
                return StringResolver.Resolve(-1069146214);
            case 1:
                return StringResolver.Resolve(-1069024623);
            case 2:
                return customValue;
            case 3:
                return StringResolver.Resolve(-1069031508);
            case 4:
                return StringResolver.Resolve(-1069031580);
            case 5:
                return StringResolver.Resolve(-1069031620);
        }

        // Reached only for a kind outside 0 to 5, which neither the private constructor calls nor
        // Parse in this class produce.
        throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069114007), kind));
    }

    public string Serialize(ISerializationOptions options)
    {
        return MarkupWriter.SerializeAttribute(StringResolver.Resolve(-1069074400), GetValueText(), options);
    }

    public void SerializeTo(ISerializationOptions options, TextWriter writer)
    {
        MarkupWriter.WriteAttribute(StringResolver.Resolve(-1069074400), GetValueText(), options, writer);
    }

    public string GetCustomValue()
    {
        // Only parsed custom values carry text; calling this on a keyword instance throws.
        if(kind == 2)
        {
            return customValue;
        }

        throw new InvalidOperationException(StringResolver.Resolve(-1069106293));
    }

    /// <summary>
    /// Shared by both Equals overloads and both operators. It checks reference identity first, then
    /// null on either side, then compares kind and the custom text with an ordinal, case-sensitive
    /// comparison.
    /// </summary>
    private static bool AreEqual(ContentValue2 left, ContentValue2 right)
    {
        if(ReferenceEquals(left, right))
        {
            return true;
        }

        if(ReferenceEquals(right, null))
        {
            return false;
        }

        if(ReferenceEquals(left, null))
        {
            return false;
        }

        return left.kind == right.kind && left.customValue.Equals(right.customValue, StringComparison.Ordinal);
    }

    public bool Equals(ContentValue2 other)
    {
        return AreEqual(this, other);
    }

    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        return Equals(other);
    }

    public override bool Equals(object obj)
    {
        if(obj == null)
        {
            return false;
        }

        ContentValue2 other = obj as ContentValue2;
        return AreEqual(this, other);
    }

    public override int GetHashCode()
    {
        // Combines the kind with the custom text's hash. For example, kind 3 with no text gives 3
        // * 397 = 1191, XOR 0, which stays 1191.
        return kind.GetHashCode() * 397 ^ (customValue != null? customValue.GetHashCode(): 0);
    }

    public static bool operator ==(ContentValue2 left, ContentValue2 right)
    {
        return AreEqual(left, right);
    }

    public static bool operator !=(ContentValue2 left, ContentValue2 right)
    {
        return !AreEqual(left, right);
    }

    public static ContentValue2 Parse(string value)
    {
        // Blank input is rejected before any keyword comparison is made.
        if(StringHelpers.IsBlank(value))
        {
            throw new ArgumentException(string.Format(StringResolver.Resolve(-1069073051), StringResolver.Resolve(-1069106335)), StringResolver.Resolve(-1069106315));
        }
        else if(value.Equals(StringResolver.Resolve(-1069146214), StringComparison.OrdinalIgnoreCase))
        {
            return Normal;
        }
        else if(value.Equals(StringResolver.Resolve(-1069024623), StringComparison.OrdinalIgnoreCase))
        {
            return None;
        }
        else if(value.Equals(StringResolver.Resolve(-1069031508), StringComparison.OrdinalIgnoreCase))
        {
            return OpenQuote;
        }
        else if(value.Equals(StringResolver.Resolve(-1069031580), StringComparison.OrdinalIgnoreCase))
        {
            return CloseQuote;
        }
        else if(value.Equals(StringResolver.Resolve(-1069031620), StringComparison.OrdinalIgnoreCase))
        {
            return NoOpenQuote;
        }

        // Text that matches no keyword exactly, apart from case, is kept verbatim as a new custom
        // instance on every call. Text with extra spaces around a keyword also lands here.
        return new ContentValue2(2, value);
    }
}
