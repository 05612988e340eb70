/*
 * Holds a border-radius value that is either one of three keyword forms or four per-corner
 * BorderSpacing radii, and turns it into CSS text and a serialized attribute. A nonzero keyword
 * byte marks the keyword form: the corners are then not used, the corner indexer throws, and
 * equality compares only the keyword. CssText tests its cases in a fixed order: the default text,
 * then the keyword text, then a single corner when all four match, and otherwise eight horizontal
 * and vertical parts filled into a format. Serialize and SerializeTo both write that text under
 * the same resolved property name.
 */
using System;
using System.IO;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

/// <summary>
/// Corner radii value, or one of three keywords
/// </summary>
internal sealed class ExtraStyle : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<ExtraStyle>
{
    public const string Name = "border-radius";

    /// <summary>
    /// Keyword index, 0 when the corners are used
    /// </summary>
    private readonly byte keyword;

    /// <summary>
    /// The four corner radii only mean something while keyword is 0; the keyword constructor does
    /// not assign them, and every corner access checks the keyword first.
    /// </summary>
    private BorderSpacing topLeft;
    private BorderSpacing topRight;
    private BorderSpacing bottomRight;
    private BorderSpacing bottomLeft;

    /// <summary>
    /// Sets no keyword and all four corners to BorderSpacing.Default, so IsDefault is true for this
    /// instance only if BorderSpacing.Default reports IsZero.
    /// </summary>
    public ExtraStyle()
    {
        keyword = 0;
        topLeft = topRight = bottomRight = bottomLeft = BorderSpacing.Default;
    }

    /// <summary>
    /// Private, so the only keyword instances are the three static fields below; the corners are
    /// left unassigned here.
    /// </summary>
    private ExtraStyle(byte keyword)
    {
        this.keyword = keyword;
    }

    /// <summary>
    /// Keyword 0 selects the corner form; the four radii are stored as given, with no checks.
    /// </summary>
    public ExtraStyle(BorderSpacing topLeft, BorderSpacing topRight, BorderSpacing bottomRight, BorderSpacing bottomLeft)
    {
        keyword = 0;
        this.topLeft = topLeft;
        this.topRight = topRight;
        this.bottomRight = bottomRight;
        this.bottomLeft = bottomLeft;
    }

    /// <summary>
    /// Shared instances for keywords 1 to 3; CssText resolves them through the same ids that
    /// WhiteSpaceStyle uses for modes 5 to 7 and that TransformValueParser accepts as keywords.
    /// </summary>
    public static readonly ExtraStyle KeywordOne = new ExtraStyle((byte)1);
    public static readonly ExtraStyle KeywordTwo = new ExtraStyle((byte)2);
    public static readonly ExtraStyle KeywordThree = new ExtraStyle((byte)3);

    /// <summary>
    /// Gets the property name
    /// </summary>
    public string PropertyName()
    {
        return StringResolver.Resolve(-1069120003);
    }

    /// <summary>
    /// Gets whether the value is serializable
    /// </summary>
    public bool IsSerializable()
    {
        // Reports false unconditionally, even though Serialize and SerializeTo still produce
        // output.
        return false;
    }

    /// <summary>
    /// Gets the kind of the value
    /// </summary>
    public ValueKind Category()
    {
        return ValueKind.BorderRadius;
    }

    public bool IsDefault
    {
        get
        {
            // The keyword test comes first, so a keyword value is never default, and && stops
            // before its unassigned corners are read.
            return keyword == 0 && topLeft.IsZero() && topRight.IsZero() && bottomRight.IsZero() && bottomLeft.IsZero();
        }
    }

    /// <summary>
    /// Gets whether this value is a keyword
    /// </summary>
    public bool IsValueKeyword()
    {
        return keyword > 0;
    }

    /// <summary>
    /// Gets whether all corners have the same value
    /// </summary>
    public bool IsUniform()
    {
        // A default value counts as uniform without any comparison; otherwise AllEqual gets the
        // corners in top-left, top-right, bottom-right, bottom-left order.
        if (IsDefault)
        {
            return true;
        }
        return ValueValidator2.AllEqual(new BorderSpacing[] { topLeft, topRight, bottomRight, bottomLeft });
    }

    public BorderSpacing this[Corner corner]
    {
        get
        {
            // Keyword values hold no corners, so the getter and the setter both throw before the
            // switch.
            if (IsValueKeyword())
            {
                throw new InvalidOperationException(StringResolver.Resolve(-1069120127));
            }
            switch (corner)
            {
                case Corner.TopLeft:
                    return topLeft;
                case Corner.TopRight:
                    return topRight;
                case Corner.BottomRight:
                    return bottomRight;
                case Corner.BottomLeft:
                    return bottomLeft;
                default:
                    throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069120074), corner, (int)(byte)corner));
            }
        }
        set
        {
            if (IsValueKeyword())
            {
                throw new InvalidOperationException(StringResolver.Resolve(-1069120127));
            }
            switch (corner)
            {
                case Corner.TopLeft:
                    topLeft = value;
                    return;
                case Corner.TopRight:
                    topRight = value;
                    return;
                case Corner.BottomRight:
                    bottomRight = value;
                    return;
                case Corner.BottomLeft:
                    bottomLeft = value;
                    return;
                default:
                    throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069120074), corner, (int)(byte)corner));
            }
        }
    }

    /// <summary>
    /// Gets the CSS text of the value
    /// </summary>
    public string CssText()
    {
        // Because IsDefault requires keyword 0, a keyword value always skips this branch and
        // reaches the keyword switch below.
        if (IsDefault)
        {
            return StringResolver.Resolve(-1069058991);
        }

        if (IsValueKeyword())
        {
            switch (keyword)
            {
                case 1:
                    return StringResolver.Resolve(-1069031508);
                case 2:
                    return StringResolver.Resolve(-1069031580);
                case 3:
                    return StringResolver.Resolve(-1069031620);
            }
        }

        // When all four corners are equal, topLeft.Serialize() alone stands for the whole value.
        if (this.IsUniform())
        {
            return topLeft.Serialize();
        }

        // The eight arguments list the horizontal radii of the four corners first, then the
        // vertical radii in the same corner order.
        return string.Format(StringResolver.Resolve(-1069120139), new object[]
        {
            topLeft.GetHorizontal().SerializeDefault(),
            topRight.GetHorizontal().SerializeDefault(),
            bottomRight.GetHorizontal().SerializeDefault(),
            bottomLeft.GetHorizontal().SerializeDefault(),
            topLeft.GetVertical().SerializeDefault(),
            topRight.GetVertical().SerializeDefault(),
            bottomRight.GetVertical().SerializeDefault(),
            bottomLeft.GetVertical().SerializeDefault()
        });
    }

    public string Serialize(ISerializationOptions options)
    {
        return MarkupWriter.SerializeAttribute(StringResolver.Resolve(-1069120003), CssText(), options);
    }

    public void SerializeTo(ISerializationOptions options, TextWriter writer)
    {
        MarkupWriter.WriteAttribute(StringResolver.Resolve(-1069120003), CssText(), options, writer);
    }

    /// <summary>
    /// Same reference, including two nulls, gives true; a single null gives false; different
    /// keywords give false; equal nonzero keywords give true without reading corners; otherwise all
    /// four corners must match. For example, KeywordTwo against new ExtraStyle() fails at the
    /// keyword test, because 2 differs from 0.
    /// </summary>
    private static bool AreEqual(ExtraStyle first, ExtraStyle second)
    {
        if ((object)first == (object)second)
        {
            return true;
        }
        if ((object)second == null)
        {
            return false;
        }
        if ((object)first == null)
        {
            return false;
        }
        if (first.keyword != second.keyword)
        {
            return false;
        }
        // The keywords are already known to be equal at this point, so only keyword > 0 decides
        // this branch.
        if (first.keyword == second.keyword && first.keyword > 0)
        {
            return true;
        }
        return first.topLeft.Equals(second.topLeft)
            && first.topRight.Equals(second.topRight)
            && first.bottomRight.Equals(second.bottomRight)
            && first.bottomLeft.Equals(second.bottomLeft);
    }

    public bool Equals(ExtraStyle other)
    {
        return AreEqual(this, other);
    }

    /// <summary>
    /// Goes through Equals(object), so any IOptionalValue that is not an ExtraStyle compares false.
    /// </summary>
    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        return Equals((object)other);
    }

    public override bool Equals(object other)
    {
        if (other == null)
        {
            return false;
        }
        return other is ExtraStyle && AreEqual(this, (ExtraStyle)other);
    }

    public static bool operator ==(ExtraStyle left, ExtraStyle right)
    {
        return AreEqual(left, right);
    }

    public static bool operator !=(ExtraStyle left, ExtraStyle right)
    {
        return !AreEqual(left, right);
    }
}
