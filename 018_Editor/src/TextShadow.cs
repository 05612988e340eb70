/*
 * Represents the text-shadow property as an immutable object. A byte id picks none, a shadow list
 * or a CSS-wide keyword, and only the list kind carries CornerRadius items. GetKeyword turns the
 * value into text for MarkupWriter, and equality compares ids first and then the list item by
 * item.
 */
using System;
using System.Text;

internal sealed class TextShadow : IEquatable<TextShadow>, IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>
{
    public const string Name = "text-shadow";
    /// <summary>
    /// 0 none, 1 list, 2 inherit, 3 initial, 4 unset; shadows stays null for every id except 1.
    /// </summary>
    private readonly byte id;
    private readonly NonEmptyList<CornerRadius> shadows;
    private TextShadow(byte id)
    {
        this.id = id;
    }

    /// <summary>
    /// The only way to build id 1 is through Create, and the list starts with a single shadow.
    /// </summary>
    private TextShadow(CornerRadius shadow)
    {
        id = 1;
        shadows = new NonEmptyList<CornerRadius>(shadow);
    }

    public static readonly TextShadow None = new TextShadow((byte)0);
    public static readonly TextShadow Inherit = new TextShadow((byte)2);
    public static readonly TextShadow Initial = new TextShadow((byte)3);
    public static readonly TextShadow Unset = new TextShadow((byte)4);
    public string GetPropertyName()
    {
        return Name;
    }

    public bool IsSerializable()
    {
        return true;
    }

    public ValueKind GetCategory()
    {
        return ValueKind.Inherited;
    }

    public bool IsDefault
    {
        get
        {
            return id == 0;
        }
    }

    public bool IsCssWideKeyword()
    {
        return id >= 2 && id <= 4;
    }

    /// <summary>
    /// Throws for keyword values, whose shadows field is null.
    /// </summary>
    public NonEmptyList<CornerRadius> GetShadows()
    {
        if (id != 1)
        {
            throw new InvalidOperationException("Not a collection");
        }

        return shadows;
    }

    public string GetKeyword()
    {
        byte kind = id;
        switch (kind)
        {
            case 0:
                return "none";
            case 2:
                return "inherit";
            case 3:
                return "initial";
            case 4:
                return "unset";
            case 1:
            {
                // Joins each shadow's SerializeDefault with ", " in a pooled builder, and the
                // string from Release is returned.
                StringBuilder builder = StringBuilderPool.Acquire();
                builder.Append(shadows.GetFirst().SerializeDefault());
                for (int i = 1; i < shadows.GetCount(); i++)
                {
                    builder.Append(", ");
                    CornerRadius shadow = shadows[i];
                    builder.Append(shadow.SerializeDefault());
                }

                return StringBuilderPool.Release(builder);
            }
        }

        throw new InvalidOperationException(string.Format("Unknown text-shadow kind:{0}", id));
    }

    public string Serialize(ISerializationOptions options)
    {
        return MarkupWriter.SerializeAttribute(Name, GetKeyword(), options);
    }

    public void SerializeTo(ISerializationOptions options, System.IO.TextWriter writer)
    {
        MarkupWriter.WriteAttribute(Name, GetKeyword(), options, writer);
    }

    private static bool AreEqual(TextShadow first, TextShadow second)
    {
        // The same reference, including two nulls, is equal; a single null is not.
        if ((object)first == (object)second)
        {
            return true;
        }

        if ((object)second == null || (object)first == null)
        {
            return false;
        }

        if (first.id != second.id)
        {
            return false;
        }

        // Keyword kinds carry no data, so equal ids are enough.
        if (first.id == 0 || first.id == 2 || first.id == 3 || first.id == 4)
        {
            return true;
        }
        else if (first.id == 1)
        {
            // Lists must match in length and at each position, so the same shadows in a different
            // order are unequal.
            if (first.shadows.GetCount() != second.shadows.GetCount())
            {
                return false;
            }

            for (int i = 0; i < first.shadows.GetCount(); i++)
            {
                CornerRadius firstShadow = first.shadows[i];
                CornerRadius secondShadow = second.shadows[i];
                if (firstShadow != secondShadow)
                {
                    return false;
                }
            }

            return true;
        }

        throw new InvalidOperationException(string.Format("Unknown text-shadow kind:{0}", first.id));
    }

    public bool Equals(TextShadow other)
    {
        return AreEqual(this, other);
    }

    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        // Routes through Equals(object), where obj as TextShadow turns any other IOptionalValue
        // into null, so it compares unequal.
        return this.Equals((object)other);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        return AreEqual(this, obj as TextShadow);
    }

    public override int GetHashCode()
    {
        // Keyword kinds hash to their id, while lists hash on id and item count only, so equal
        // lists get equal hashes. Example: three shadows give (1 * 397) ^ 3 = 398.
        if (id != 1)
        {
            return id;
        }

        return (id * 397) ^ shadows.GetCount();
    }

    public static bool operator ==(TextShadow left, TextShadow right)
    {
        return AreEqual(left, right);
    }

    public static bool operator !=(TextShadow left, TextShadow right)
    {
        return !AreEqual(left, right);
    }

    public static TextShadow Create(CornerRadius shadow)
    {
        return new TextShadow(shadow);
    }
}
