using System;

/// <summary>
/// The top three bits of the byte select a group. Group 7 is a combined set whose low five bits are
/// flags: 16 none, 8 spaces, 4 ink, 2 edges, 1 box-decoration. For example 224 | 8 | 4 = 236 means
/// spaces and ink.
/// </summary>
internal struct TextDecorationSkip : IOptionalValue, IStringSerializable, System.IEquatable<IOptionalValue>, System.IEquatable<TextDecorationSkip>
{
    public const string Name = "text-decoration-skip";
    private readonly byte value;


    private TextDecorationSkip(byte code)
    {
        value = code;
    }


    /// <summary>
    /// Single keywords use groups 1 to 4 with no flags, for example Spaces = 64 = 2 &lt;&lt; 5.
    /// </summary>
    public static readonly TextDecorationSkip None = new TextDecorationSkip(0);
    public static readonly TextDecorationSkip Objects = new TextDecorationSkip(32);
    public static readonly TextDecorationSkip Spaces = new TextDecorationSkip(64);
    public static readonly TextDecorationSkip Ink = new TextDecorationSkip(96);
    public static readonly TextDecorationSkip Edges = new TextDecorationSkip(128);


    private byte GetGroup()
    {
        return (byte)(value >> 5);
    }


    private byte GetFlags()
    {
        return (byte)(value & 31);
    }


    private bool IsGroupOne()
    {
        return value >> 5 == 1;
    }


    private bool IsGroupTwo()
    {
        return value >> 5 == 2;
    }


    private bool IsGroupThree()
    {
        return value >> 5 == 3;
    }


    private bool IsGroupFour()
    {
        return value >> 5 == 4;
    }


    public bool IsNone()
    {
        if (value == 0)
        {
            return true;
        }

        // Outside group 7 the low bits carry no meaning, so every flag test first checks the
        // group.
        if (this.GetGroup() != 7)
        {
            return false;
        }

        return GetFlags() >> 4 == 1;
    }


    private bool IsEmptySet()
    {
        if (value == 0)
        {
            return true;
        }

        // A flags value of exactly 16, the none bit alone, counts as empty in any group. This lets
        // Equals treat it as equal to value 0.
        return GetFlags() == 16;
    }


    public bool HasSpacesFlag()
    {
        if (this.GetGroup() != 7)
        {
            return false;
        }

        return (GetFlags() >> 3 & 1) == 1;
    }


    public bool HasInkFlag()
    {
        if (this.GetGroup() != 7)
        {
            return false;
        }

        return (GetFlags() >> 2 & 1) == 1;
    }


    public bool HasEdgesFlag()
    {
        if (this.GetGroup() != 7)
        {
            return false;
        }

        return (GetFlags() >> 1 & 1) == 1;
    }


    public bool HasObjectsFlag()
    {
        if (this.GetGroup() != 7)
        {
            return false;
        }

        return (GetFlags() & 1) == 1;
    }

    public string PropertyName()
    {
        return Name;
    }


    public bool IsSerializable()
    {
        return true;
    }


    public ValueKind GetValueKind()
    {
        return ValueKind.NewValue;
    }

    /// <summary>
    /// Gets a value indicating whether the keyword is default.
    /// </summary>
    public bool IsDefault
    {
        get
        {
            return value == 0;
        }
    }


    /// <summary>
    /// True for groups 2 to 4, which are Spaces, Ink and Edges; Objects in group 1 is excluded.
    /// </summary>
    public bool IsSkipRange()
    {
        byte first = this.GetGroup();
        return first == 2 || first == 3 || first == 4;
    }
    /// <summary>
    /// Converts this instance to its canonical representation.
    /// </summary>
    /// <returns>
    /// The canonical representation of this keyword.
    /// </returns>
    public string ToCssValue()
    {
        if (IsDefault)
        {
            return StringResolver.Resolve(-1069110152);
        }
        else if (this.IsGroupOne())
        {
            return StringResolver.Resolve(-1069024623);
        }
        else if (this.IsGroupTwo())
        {
            return StringResolver.Resolve(-1069031508);
        }
        else if (this.IsGroupThree())
        {
            return StringResolver.Resolve(-1069031580);
        }
        else if (this.IsGroupFour())
        {
            return StringResolver.Resolve(-1069031620);
        }
        else
        {
            // Flags are written in a fixed order, each followed by a space. The trailing space is
            // removed before the pooled builder is released.
            var buffer = StringBuilderPool.Acquire();

            if (this.IsNone())
            {
                buffer.Append(StringResolver.Resolve(-1069110152));
                buffer.Append(' ');
            }

            if (this.HasSpacesFlag())
            {
                buffer.Append("leading-spaces");
                buffer.Append(' ');
            }

            if (this.HasInkFlag())
            {
                buffer.Append("ink");
                buffer.Append(' ');
            }

            if (this.HasEdgesFlag())
            {
                buffer.Append("edges");
                buffer.Append(' ');
            }

            if (this.HasObjectsFlag())
            {
                buffer.Append("box-decoration");
                buffer.Append(' ');
            }

            // An empty buffer means a group with no recognised bits, for example 160, or 224 with
            // no flags, so this throws and shows the value in binary.
            if (buffer.Length == 0)
            {
                throw new System.InvalidOperationException(string.Format(StringResolver.Resolve(-1069110222), System.Convert.ToString(value, 2)));
            }
            else
            {
                StringBuilderHelper.RemoveLast(buffer, 1);

                return StringBuilderPool.Release(buffer);
            }
        }
    }
    /// <summary>
    /// Converts this instance to its canonical representation.
    /// </summary>
    /// <returns>The canonical representation of this value as string.</returns>
    public string Serialize(ISerializationOptions formatting)
    {
        return MarkupWriter.SerializeAttribute(Name, ToCssValue(), formatting);
    }


    /// <summary>
    /// Converts this instance to its canonical representation.
    /// </summary>
    /// <param name="formatting">The formatting to use.</param>
    /// <param name="output">The output to write the result to.</param>
    public void SerializeTo(
        ISerializationOptions formatting
        , System.IO.TextWriter output)
    {
        MarkupWriter.WriteAttribute(Name, ToCssValue(), formatting, output);
    }
    /// <summary>
    /// Indicates whether the current keyword is equal to another keyword.
    /// </summary>
    /// <param name="other">A keyword to compare with this keyword.</param>
    /// <returns>true if the current keyword is equal to the other parameter; otherwise, false.</returns>
    public bool Equals(TextDecorationSkip other)
    {
        // Value 0 and a lone none flag compare equal, but GetHashCode hashes the raw byte. Equal
        // values can therefore hash differently, which matters in hashed collections.
        if (this.value == other.value)
        {
            return true;
        }
        else
        {
            return this.IsEmptySet() && other.IsEmptySet();
        }
    }
    /// <summary>
    /// Indicates whether the current keyword is equal to another keyword.
    /// </summary>
    /// <param name="other">A keyword to compare with this keyword.</param>
    /// <returns>true if the current keyword is equal to the other parameter; otherwise, false.</returns>
    bool System.IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        return Equals((object)other);
    }

    /// <summary>
    /// Determines whether the specified Object is equal to the current Object.
    /// </summary>
    /// <param name="obj">The Object to compare with the current Object.</param>
    /// <returns>true if the specified Object is equal to the current Object; otherwise, false.</returns>
    public override bool Equals(object obj)
    {
        if (ValueValidator2.IsNull(obj))
        {
            return false;
        }

        return obj is TextDecorationSkip
            && Equals((TextDecorationSkip)obj);
    }
    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
    public override int GetHashCode()
    {
        return this.value.GetHashCode();
    }
    /// <summary>
    /// Compares to keyword for equality.
    /// </summary>
    public static bool operator == (
        TextDecorationSkip first
        , TextDecorationSkip other)
    {
        return first.Equals(other);
    }
    /// <summary>
    /// Compares to keyword for inequality.
    /// </summary>
    public static bool operator != (
        TextDecorationSkip first
        , TextDecorationSkip other)
    {
        return !first.Equals(other);
    }
    /// <summary>
    /// Constructs an instance of keyword by list of values.
    /// </summary>
    public static TextDecorationSkip FromFlags(
        bool spaces
        , bool ink
        , bool edges
        , bool box
        , bool decoration)
    {
        // Spaces alone returns the plain None value (0) rather than a group-7 value, so that form
        // has only one representation.
        if (spaces && !ink && !edges && !box && !decoration)
        {
            return None;
        }

        byte max = 0;

        if (spaces)
        {
            max |= 16;
        }

        if (ink)
        {
            max |= 8;
        }

        if (edges)
        {
            max |= 4;
        }

        if (box)
        {
            max |= 2;
        }

        if (decoration)
        {
            max |= 1;
        }

        if (max == 0)
        {
            return None;
        }

        // 224 sets group 7, the high three bits. The flags occupy the low five, for example ink
        // and box give 224 | 8 | 2 = 234.
        return new TextDecorationSkip((byte)(224 | max));
    }
}
