/*
 * Represents a background-position value in one of two forms: one of three keyword singletons, or
 * a non-empty list of BackgroundPosition2 layers. Kind 0 marks the list form and kinds 1 to 3 mark
 * the keywords. Parse and the From factories build instances. GetValueText turns either form back
 * into text, and Serialize and SerializeTo wrap that text as a named attribute through
 * MarkupWriter. Equality, hashing and both operators go through one AreEqual, so they always
 * agree. Keyword instances carry no layers, so any access to the layers is guarded by the kind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class BackgroundPosition : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<BackgroundPosition>
{
    public const string Name = "background-position";

    public static readonly BackgroundPosition Zero = new BackgroundPosition(BackgroundPosition2.Zero);

    public static readonly BackgroundPosition Keyword1 = new BackgroundPosition((byte)1);

    public static readonly BackgroundPosition Keyword2 = new BackgroundPosition((byte)2);

    public static readonly BackgroundPosition Keyword3 = new BackgroundPosition((byte)3);

    /// <summary>
    /// Zero for the layer list; 1, 2 or 3 for a keyword, in which case layers stays null.
    /// </summary>
    private readonly byte kind;

    private readonly NonEmptyList<BackgroundPosition2> layers;

    /// <summary>
    /// Used only by the keyword singletons, so layers is left null here.
    /// </summary>
    private BackgroundPosition(byte kind)
    {
        this.kind = kind;
    }

    private BackgroundPosition(BackgroundPosition2 position)
    {
        kind = 0;
        layers = new NonEmptyList<BackgroundPosition2>(position);
    }

    private BackgroundPosition(NonEmptyList<BackgroundPosition2> positions)
    {
        kind = 0;
        layers = positions;
    }

    public string GetCssName()
    {
        return StringResolver.Get(-1069137783);
    }

    public bool IsSerializable()
    {
        return false;
    }

    public ValueKind Category()
    {
        return ValueKind.BackgroundPosition;
    }

    public bool IsDefault
    {
        get
        {
            // The kind check comes first so that keyword instances, whose layers are null, never
            // reach GetCount. A list counts as default only when it holds exactly one layer and
            // that layer reports itself as default.
            if (kind == 0 && layers.GetCount() == 1)
            {
                return layers.GetFirst().IsDefault;
            }
            return false;
        }
    }

    public bool IsGlobalKeyword()
    {
        // True for kinds 1 through 3 and for no other kind.
        if (kind >= 1)
        {
            return kind <= 3;
        }
        return false;
    }

    public NonEmptyList<BackgroundPosition2> GetLayers()
    {
        // Keywords have no layers, so asking for them throws instead of handing back null.
        if (IsGlobalKeyword())
        {
            throw new InvalidOperationException(StringResolver.Get(-1069118311));
        }
        return layers;
    }

    public string GetValueText()
    {
        switch (kind)
        {
            case 0:
                {
                    // A single default layer is written straight out, without taking a builder
                    // from the pool.
                    if (IsDefault)
                    {
                        return layers.GetFirst().SerializeDefault();
                    }
                    // Layers are joined in order with the resolved separator between them. For
                    // layers A, B and C the text is A, separator, B, separator, C, because the
                    // first layer is appended before the loop and the loop starts at 1.
                    StringBuilder stringBuilder = StringBuilderPool.Acquire();
                    stringBuilder.Append(layers.GetFirst().SerializeDefault());
                    for (int i = 1; i < layers.GetCount(); i++)
                    {
                        _ = stringBuilder.Append(StringResolver.Get(-1069084250));
                        BackgroundPosition2 position = layers[i];
                        _ = stringBuilder.Append(position.SerializeDefault());
                    }
                    return StringBuilderPool.Release(stringBuilder);
                }
            // These three strings are the same ones Parse matches, so keyword values round-trip
            // through text.
            case 1:
                return StringResolver.Get(-1069031508);
            case 2:
                return StringResolver.Get(-1069031580);
            case 3:
                return StringResolver.Get(-1069031620);
            // Any kind outside 0 to 3 is rejected, and the kind appears in the message.
            default:
                throw new InvalidOperationException(string.Format(StringResolver.Get(-1069114007), kind));
        }
    }

    /// <summary>
    /// Returns the attribute text; SerializeTo writes the same name and value to the given writer
    /// instead.
    /// </summary>
    public string Serialize(ISerializationOptions options)
    {
        return MarkupWriter.SerializeAttribute(StringResolver.Get(-1069137783), GetValueText(), options);
    }

    public void SerializeTo(ISerializationOptions options, TextWriter writer)
    {
        MarkupWriter.WriteAttribute(StringResolver.Get(-1069137783), GetValueText(), options, writer);
    }

    private static bool AreEqual(BackgroundPosition left, BackgroundPosition right)
    {
        // Reference equality is checked first, which also makes two nulls equal.
        if ((object)left == right)
        {
            return true;
        }
        if ((object)right == null || (object)left == null)
        {
            return false;
        }
        // Different kinds never match, so a keyword never equals a layer list.
        if (left.kind != right.kind)
        {
            return false;
        }
        // Keywords hold nothing beyond their kind, so equal kinds are enough.
        if (left.kind > 0)
        {
            return true;
        }
        if (left.layers.GetCount() != right.layers.GetCount())
        {
            return false;
        }
        // Lists must match layer by layer in the same order, using BackgroundPosition2's
        // inequality operator.
        for (int i = 0; i < left.layers.GetCount(); i++)
        {
            BackgroundPosition2 leftPosition = left.layers[i];
            BackgroundPosition2 rightPosition = right.layers[i];
            if (leftPosition != rightPosition)
            {
                return false;
            }
        }
        return true;
    }

    private static bool AreEqual(BackgroundPosition left, object right)
    {
        // Any object that is not a BackgroundPosition becomes null here, so it compares unequal to
        // a non-null left side.
        BackgroundPosition other = right as BackgroundPosition;
        return AreEqual(left, other);
    }

    public bool Equals(BackgroundPosition other)
    {
        return AreEqual(this, other);
    }

    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        return AreEqual(this, (object)other);
    }

    public override bool Equals(object obj)
    {
        return AreEqual(this, obj);
    }

    /// <summary>
    /// Keywords hash by kind alone and lists by their layer count, as AreEqual compares them.
    /// </summary>
    public override int GetHashCode()
    {
        return kind > 0 ? kind : layers.GetCount();
    }

    /// <summary>
    /// Both operators accept nulls: two nulls are equal, and one null against a value is not.
    /// </summary>
    public static bool operator ==(BackgroundPosition left, BackgroundPosition right)
    {
        return AreEqual(left, right);
    }

    public static bool operator !=(BackgroundPosition left, BackgroundPosition right)
    {
        return !AreEqual(left, right);
    }

    /// <summary>
    /// Builds a single-layer value from two parts. No keyword check is made on this path.
    /// </summary>
    public static BackgroundPosition ParsePair(string first, string second)
    {
        return FromItem(BackgroundPosition2.FromKeywords(first, second));
    }

    public static BackgroundPosition Parse(string value)
    {
        // Input rejected by StringHelpers.IsBlank throws ArgumentException before any trimming.
        if (StringHelpers.IsBlank(value))
        {
            throw new ArgumentException(StringResolver.Get(-1069118396), StringResolver.Get(-1069118454));
        }
        value = value.Trim();
        // After trimming, the three keywords are matched ignoring case and return the shared
        // singletons. Any other text becomes a single layer through
        // BackgroundPosition2.FromKeyword.
        if (value.Equals(StringResolver.Get(-1069031508), StringComparison.OrdinalIgnoreCase))
        {
            return Keyword1;
        }
        if (value.Equals(StringResolver.Get(-1069031580), StringComparison.OrdinalIgnoreCase))
        {
            return Keyword2;
        }
        if (value.Equals(StringResolver.Get(-1069031620), StringComparison.OrdinalIgnoreCase))
        {
            return Keyword3;
        }
        return FromItem(BackgroundPosition2.FromKeyword(value));
    }

    public static BackgroundPosition FromItem(BackgroundPosition2 position)
    {
        return new BackgroundPosition(position);
    }

    public static BackgroundPosition FromList(IEnumerable<BackgroundPosition2> positions)
    {
        // A null sequence throws ArgumentNullException before any list is built.
        if (positions == null)
        {
            throw new ArgumentNullException(StringResolver.Get(-1069118457));
        }
        return new BackgroundPosition(new NonEmptyList<BackgroundPosition2>(positions));
    }
}
