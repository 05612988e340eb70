using System;
using System.ComponentModel;
using System.IO;

/// <summary>
/// Defines `clip-path`.
/// </summary>
internal sealed class ClipPath: IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<ClipPath>
{
    /// <summary>
    /// ClipPath holds one of eight forms picked by the type tag: 0 none, 1 url(), 2 geometry box, 3
    /// shape, 4 box and shape, 5 to 7 the fill, stroke and view box keywords; each accessor checks
    /// this tag before touching a field.
    /// </summary>
    public const string Name = "clip-path";

    /// <summary>
    /// Maps a geometry box to its CSS keyword; a value outside the enum throws rather than writing
    /// an empty keyword.
    /// </summary>
    static string SerializeKeyword(GeometryBox type)
    {
        switch (type)
        {
            case GeometryBox.MarginBox:
                return "margin-box";
            case GeometryBox.BorderBox:
                return "border-box";
            case GeometryBox.PaddingBox:
                return "padding-box";
            case GeometryBox.ContentBox:
                return "content-box";
            case GeometryBox.FillBox:
                return "fill-box";
            case GeometryBox.StrokeBox:
                return "stroke-box";
            case GeometryBox.ViewBox:
                return "view-box";
            default:
                throw new InvalidEnumArgumentException(nameof(type), (int) type, typeof(GeometryBox));
        }
    }

    /// <summary>
    /// The tag is readonly, so a value never changes its form; only the payload of its current form
    /// can be set.
    /// </summary>
    private readonly byte type;
    private Uri uri;
    private GeometryBox geometryBox;
    private IOptionalSetting shape;

    /// <summary>
    /// Fields the current tag does not use keep placeholders, border box and nulls, and no code
    /// path reads them for that tag.
    /// </summary>
    private ClipPath(byte type, Uri uri, GeometryBox geometryBox, IOptionalSetting shape)
    {
        this.type        = type;
        this.uri         = uri;
        this.geometryBox = geometryBox;
        this.shape       = shape;
    }

    /// <summary>
    /// The value is <c>none</c>.
    /// </summary>
    public static readonly ClipPath Default = new ClipPath(0, null, GeometryBox.BorderBox, null);

    /// <summary>
    /// The value is <c>fill-box</c>.
    /// </summary>
    public static readonly ClipPath Fill = new ClipPath(5, null, GeometryBox.BorderBox, null);

    /// <summary>
    /// The value is <c>stroke-box</c>.
    /// </summary>
    public static readonly ClipPath Stroke = new ClipPath(6, null, GeometryBox.BorderBox, null);

    /// <summary>
    /// The value is <c>view-box</c>.
    /// </summary>
    public static readonly ClipPath View = new ClipPath(7, null, GeometryBox.BorderBox, null);

    /// <inheritdoc />
    public string Keyword()
    {
        return Name;
    }

    /// <inheritdoc />
    public bool IsSerializable()
    {
        return false;
    }

    /// <inheritdoc />
    public ValueKind Kind()
    {
        return ValueKind.List;
    }

    /// <inheritdoc />
    public bool IsDefault => type == 0;

    /// <summary>
    /// Checks if the value is one of the keywords
    /// <c>fill-box</c>, <c>stroke-box</c> or <c>view-box</c>.
    /// </summary>
    public bool IsBoxKeyword()
    {
        // Tags 5, 6 and 7 are the standalone box keywords, distinct from tag 2 even though tag 2
        // can carry FillBox, StrokeBox or ViewBox as well.
        return type >= 5 && type <= 7;
    }

    /// <summary>
    /// Gets the URI, when the value is a `url()`.
    /// Always returns the same reference to the internal object.
    /// Otherwise, throws.
    /// </summary>
    public Uri GetUri()
    {
        if (type != 1)
            throw new InvalidOperationException("Failed getting reference box because the value is not a reference box.");

        return uri;
    }

    /// <summary>
    /// Sets the URI, when the value is a `url()`.
    /// Otherwise, throws.
    /// </summary>
    public void SetUri(Uri value)
    {
        if (type != 1)
            throw new InvalidOperationException("Failed setting reference box because the value is not a reference box.");
        if (value == null)
            throw new ArgumentNullException(nameof(value));

        uri = value;
    }

    /// <summary>
    /// Gets geometry box, when the type is <see cref="GeometryBox"/>
    /// or basic shape.
    /// Otherwise, throws.
    /// </summary>
    public GeometryBox GetGeometryBox()
    {
        // Only tags 2 and 4 carry a meaningful geometry box; tag 3 stores a placeholder border box
        // that must not leak out.
        if (type != 2 && type != 4)
            throw new InvalidOperationException("Failed getting shape box because the value is not a type or a basic shape.");

        return geometryBox;
    }

    /// <summary>
    /// Sets geometry box, when the type is <see cref="GeometryBox"/>
    /// or basic shape.
    /// Otherwise, throws.
    /// </summary>
    public void SetGeometryBox(GeometryBox value)
    {
        if (type != 2 && type != 4)
            throw new InvalidOperationException("Failed setting shape box because the value is not a type or a basic shape.");

        // A cast byte such as 9 would pass the type system, so undefined values are refused here,
        // which keeps SerializeKeyword from throwing later.
        if (!Enum.IsDefined(value.GetType(), value))
            throw new InvalidEnumArgumentException(nameof(value), (int) value, value.GetType());

        geometryBox = value;
    }

    /// <summary>
    /// Gets shape, when the type is <see cref="IOptionalSetting"/>
    /// or basic shape.
    /// Always returns the same reference to the internal object.
    /// Otherwise, throws.
    /// </summary>
    public IOptionalSetting GetShape()
    {
        // Only tags 3 and 4 carry a shape; for other tags the field is null, and serializing or
        // comparing would fail on it.
        if (type != 3 && type != 4)
            throw new InvalidOperationException("Failed getting basic shape because the value is not a shape or a basic shape.");

        return shape;
    }
    /// <summary>
    /// Sets shape, when the type is <see cref="IOptionalSetting"/>
    /// or basic shape.
    /// Otherwise, throws.
    /// </summary>
    public void SetShape(IOptionalSetting value)
    {
        if (type != 3 && type != 4)
            throw new InvalidOperationException("Failed setting basic shape because the value is not a shape or a basic shape.");
        if (value == null)
            throw new ArgumentNullException(nameof(value));

        shape = value;
    }

    /// <inheritdoc />
    public string SerializeDefault()
    {
        switch (type)
        {
            case 0:
                return "none";
            case 1:
                // Tag 1 always has a non-null uri, because FromUri and SetUri both refuse null.
                return $"url({uri.ToString()})";
            case 2:
                return SerializeKeyword(geometryBox);
            case 3:
                return shape.SerializeDefault();
            case 4:
                // Box keyword first, then the shape, separated by one space, for example
                // "padding-box " followed by the shape's own text.
                return $"{SerializeKeyword(geometryBox)} {shape.SerializeDefault()}";
            case 5:
                return "fill-box";
            case 6:
                return "stroke-box";
            case 7:
                return "view-box";
            default:
                throw new InvalidOperationException($"Unexpected type {type}.");
        }
    }

    /// <inheritdoc />
    public string Serialize(ISerializationOptions options)
    {
        return MarkupWriter.SerializeAttribute(Name, SerializeDefault(), options);
    }

    /// <inheritdoc />
    public void SerializeTo(ISerializationOptions options, TextWriter writer)
    {
        MarkupWriter.WriteAttribute(Name, SerializeDefault(), options, writer);
    }

    /// <summary>
    /// Indicates whether the values of two specified
    /// <see cref="ClipPath"/> object are equal.
    /// </summary>
    /// <param name="lhs">
    /// Value on the left hand side of the comparison.
    /// </param>
    /// <param name="rhs">
    /// Value on the right hand side of the comparison.
    /// </param>
    private static bool Equals(ClipPath lhs, ClipPath rhs)
    {
        // Same reference or both nulls.
        if (ReferenceEquals(lhs, rhs))
            return true;

        // Only one null.
        if (rhs is null || lhs is null)
            return false;

        if (lhs.type != rhs.type)
            return false;

        // Keyword-only forms carry no payload, so an equal tag is enough.
        if (lhs.type == 0 || lhs.type == 5 || lhs.type == 6 || lhs.type == 7)
            return true;

        // Uri's == operator compares by value, not by reference.
        if (lhs.type == 1)
            return lhs.uri == rhs.uri;

        if (lhs.type == 2)
            return lhs.geometryBox == rhs.geometryBox;

        // Shapes compare through MatchesDefault, not by reference.
        if (lhs.type == 3)
            return Equals(lhs.shape, rhs.shape);

        if (lhs.type == 4)
        {
            // The box is compared first and cheaply, so the shape comparison runs only when the
            // boxes match.
            if (lhs.geometryBox != rhs.geometryBox)
                return false;

            return Equals(lhs.shape, rhs.shape);
        }

        // Reached only if a tag outside 0 to 7 ever exists; the private constructor and factories
        // never create one.
        throw new InvalidOperationException($"Unexpected type {lhs.type}.");
    }

    /// <summary>
    /// Indicates whether the values of two specified
    /// <see cref="IOptionalSetting"/> object are equal.
    /// </summary>
    /// <param name="lhs">
    /// Value on the left hand side of the comparison.
    /// </param>
    /// <param name="rhs">
    /// Value on the right hand side of the comparison.
    /// </param>
    private static bool Equals(IOptionalSetting lhs, IOptionalSetting rhs)
    {
        // Same references or both nulls.
        if (ReferenceEquals(lhs, rhs))
            return true;

        // Only one null.
        if (rhs is null || lhs is null)
            return false;

        return lhs.MatchesDefault(rhs);
    }

    #region Equality members

    /// <summary>
    /// Indicates whether the values of two specified
    /// <see cref="ClipPath"/> object are equal.
    /// </summary>
    /// <param name="other">
    /// Value on the right hand side of the comparison.
    /// </param>
    public bool Equals(ClipPath other)
    {
        return Equals(this, other);
    }

    /// <inheritdoc />
    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        // Routes through Equals(object), so a non-ClipPath value compares unequal instead of
        // throwing.
        return Equals((object) other);
    }

    /// <inheritdoc />
    public override bool Equals(object obj)
    {
        if (obj is null)
            return false;

        // A non-ClipPath object becomes null here, and the static Equals then returns false for
        // it.
        var property = obj as ClipPath;

        return Equals(this, property);
    }

    /// <summary>
    /// Indicates whether the values of two specified
    /// <see cref="ClipPath" /> object are equal.
    /// </summary>
    /// <param name="lhs">
    /// Value on the left hand side of the comparison.
    /// </param>
    /// <param name="rhs">
    /// Value on the right hand side of the comparison.
    /// </param>
    public static bool operator ==(ClipPath lhs, ClipPath rhs)
    {
        return Equals(lhs, rhs);
    }

    /// <summary>
    /// Indicates whether the values of two specified
    /// <see cref="ClipPath" /> object are not equal.
    /// </summary>
    /// <param name="lhs">
    /// Value on the left hand side of the comparison.
    /// </param>
    /// <param name="rhs">
    /// Value on the right hand side of the comparison.
    /// </param>
    public static bool operator !=(ClipPath lhs, ClipPath rhs)
    {
        return !Equals(lhs, rhs);
    }

 #endregion

    /// <summary>
    /// Creates value for `url()`.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// When <paramref name="value"/> is null.
    /// </exception>
    public static ClipPath FromUri(Uri value)
    {
        if (ValueValidator2.IsNull(value))
            throw new ArgumentNullException(nameof(value));

        // The border box and null shape are placeholders that tag 1 never reads.
        return new ClipPath(1, value, GeometryBox.BorderBox, null);
    }

    /// <summary>
    /// Creates value for a <see cref="GeometryBox"/>.
    /// </summary>
    /// <exception cref="InvalidEnumArgumentException">
    /// When <paramref name="value"/> is not within one of the defined values.
    /// </exception>
    public static ClipPath FromGeometryBox(GeometryBox value)
    {
        if (!Enum.IsDefined(value.GetType(), value))
            throw new InvalidEnumArgumentException(nameof(value), (int) value, value.GetType());

        return new ClipPath(2, null, value, null);
    }

    /// <summary>
    /// Creates value for a basic shape.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// When <paramref name="value"/> is null.
    /// </exception>
    public static ClipPath FromShape(IOptionalSetting value)
    {
        if (ValueValidator2.IsNull(value))
            throw new ArgumentNullException(nameof(value));

        return new ClipPath(3, null, GeometryBox.BorderBox, value);
    }

    /// <summary>
    /// Creates value for a basic shape with a geometry box.
    /// </summary>
    /// <exception cref="InvalidEnumArgumentException">
    /// When <paramref name="sourceGeometryBox"/> is not within one of the defined values.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// When <paramref name="value"/> is null.
    /// </exception>
    public static ClipPath FromGeometryBoxAndShape(GeometryBox sourceGeometryBox, IOptionalSetting value)
    {
        // The box is validated before the shape, so when both are bad an enum exception wins over
        // a null exception.
        if (!Enum.IsDefined(sourceGeometryBox.GetType(), sourceGeometryBox))
            throw new InvalidEnumArgumentException(nameof(sourceGeometryBox), (int) sourceGeometryBox, sourceGeometryBox.GetType());
        if (ValueValidator2.IsNull(value))
            throw new ArgumentNullException(nameof(value));

        return new ClipPath(4, null, sourceGeometryBox, value);
    }

    /// <summary>
    /// Contains enum values of `geometry-box`.
    /// </summary>
    internal enum GeometryBox: byte
    {
        /// <summary>
        /// The order of these members sets their byte values, and the enum exceptions report those
        /// values; reordering changes what callers see in them.
        /// </summary>
        MarginBox,
        BorderBox,
        PaddingBox,
        ContentBox,
        FillBox,
        StrokeBox,
        ViewBox
    }
}
