/*
 * Models the list-style shorthand as a marker type, an image and a position, and writes it back as
 * CSS text. GetCssValue and SerializeTo check the cases in the same order: the default state, then
 * a present image, then a keyword marker. Any other case is left to the marker and position
 * serializers. The setters reject null parts and any position whose IsNewValue is true. Equality
 * compares the three parts with their == operators.
 */
using System;

internal sealed class ListStyle : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<ListStyle>
{
  public const string Name = "list-style";
  private ListMarker _listStyleType;
  private ListStyleImage _listStyleImage;
  private ListStylePosition _listStylePosition;

  /// <summary>
  /// The parameterless state is a disc marker, an unset image and the inside position, and callers
  /// reach it through CreateDefault.
  /// </summary>
  private ListStyle()
  {
    this._listStyleType = ListMarker.Create(ListMarker.MarkerStyle.Disc);
    this._listStyleImage = ListStyleImage.CreateUnset();
    this._listStylePosition = ListStylePosition.Inside;
  }

  private ListStyle(ListMarker listStyleType, ListStyleImage listStyleImage, ListStylePosition listStylePosition)
  {
    this._listStyleType = listStyleType;
    this._listStyleImage = listStyleImage;
    this._listStylePosition = listStylePosition;
  }

  /// <summary>
  /// These instances are built only from keyword parts. For example, Disc holds ListMarker.Inherit,
  /// ListStyleImage.Inherit and ListStylePosition.Initial.
  /// </summary>
  public static readonly ListStyle Disc = new ListStyle(ListMarker.Inherit, ListStyleImage.Inherit, ListStylePosition.Initial);
  public static readonly ListStyle Circle = new ListStyle(ListMarker.Initial, ListStyleImage.Initial, ListStylePosition.Inherit);
  public static readonly ListStyle Square = new ListStyle(ListMarker.Unset, ListStyleImage.Unspecified, ListStylePosition.Unset);

  public string GetName()
  {
    return StringResolver.Resolve(-1069107576);
  }

  public bool IsSerializable()
  {
    return true;
  }

  public ValueKind GetValueKind()
  {
    // Returns the zero value of ValueKind.
    return default(ValueKind);
  }

  public bool IsDefault
  {
    get
    {
      // True only when both reference parts are non-null and all three parts report IsDefault.
      return this._listStyleType != null && this._listStyleType.IsDefault && (this._listStyleImage != null && this._listStyleImage.IsDefault) && this._listStylePosition.IsDefault;
    }
  }

  public bool IsNewValue()
  {
    // True only when all three parts are new values. A null marker or image yields false.
    if (this._listStyleType != null && this._listStyleType.IsNewValue() && (this._listStyleImage != null && this._listStyleImage.IsNewValue()))
      return this._listStylePosition.IsNewValue();
    return false;
  }

  public ListMarker GetMarkerType()
  {
    return this._listStyleType;
  }

  public void SetMarkerType(ListMarker value)
  {
    if (value == null)
      throw new ArgumentNullException(StringResolver.Resolve(-1069107553));
    this._listStyleType = value;
  }

  public ListStyleImage GetImage()
  {
    return this._listStyleImage;
  }

  public void SetImage(ListStyleImage value)
  {
    if (value == null)
      throw new ArgumentNullException(StringResolver.Resolve(-1069107564));
    this._listStyleImage = value;
  }

  public ListStylePosition GetPosition()
  {
    return this._listStylePosition;
  }

  public void SetPosition(ListStylePosition value)
  {
    // Rejects a position whose IsNewValue is true with an ArgumentException, and stores any other
    // position.
    if (value.IsNewValue())
      throw new ArgumentException(string.Format(StringResolver.Resolve(-1069118874), (object) StringResolver.Resolve(-1069136481)), StringResolver.Resolve(-1069107551));
    this._listStylePosition = value;
  }

  public string GetCssValue()
  {
    // In the default state only the marker's CSS value is produced, and the position is left out.
    if (this.IsDefault)
      return this._listStyleType.GetCssValue();
    string str;
    // A present image takes precedence over the marker. The position is appended after a separator
    // only when it is not default, so an image with the default position yields the image value
    // alone.
    if (this._listStyleImage.GetImage() == null)
      str = this._listStyleType.GetCssValue();
    else
      str = this._listStyleImage.GetCssValue();
    if (!this._listStylePosition.IsDefault)
      str = str + StringResolver.Resolve(-1069069169) + this._listStylePosition.GetCssValue();
    return str;
  }

  public string Serialize(ISerializationOptions options)
  {
    // The writer is disposed in finally before the builder is read, so the text is returned even
    // though the writer is closed.
    System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
    System.IO.StringWriter writer = new System.IO.StringWriter(stringBuilder);
    try
    {
      this.SerializeTo(options, (System.IO.TextWriter) writer);
    }
    finally
    {
      ((System.IDisposable) writer).Dispose();
    }
    return stringBuilder.ToString();
  }

  public void SerializeTo(ISerializationOptions options, System.IO.TextWriter writer)
  {
    // The name, separator, value and terminator are written in that order. Pretty printing adds a
    // leading tab and a trailing newline.
    if (this.IsDefault)
    {
      if (options.IsPrettyPrint())
        writer.Write('\t');
      writer.Write(StringResolver.Resolve(-1069107576));
      writer.Write(StringResolver.Resolve(-1069069650));
      writer.Write(this.GetCssValue());
      writer.Write(StringResolver.Resolve(-1069069644));
      if (!options.IsPrettyPrint())
        return;
      writer.WriteLine();
    }
    else if (this._listStyleImage.GetImage() != null)
    {
      if (options.IsPrettyPrint())
        writer.Write('\t');
      writer.Write(StringResolver.Resolve(-1069107576));
      writer.Write(StringResolver.Resolve(-1069069650));
      writer.Write(StringResolver.Resolve(-1069069099));
      writer.Write((char) options.GetQuoteChar());
      // With data URLs enabled the image's MIME code and text content are written inline.
      // Otherwise the resource scheme, or nothing when it is blank, is written before the file
      // name with its extension.
      if (options.PrintDataUrlScheme())
      {
        writer.Write(StringResolver.Resolve(-1069069086));
        writer.Write(this._listStyleImage.GetImage().Type.MimeCode);
        writer.Write(StringResolver.Resolve(-1069069058));
        writer.Write(this._listStyleImage.GetImage().TextContent);
      }
      else
      {
        string str;
        if (StringHelpers.IsBlank(options.GetResourceScheme()))
          str = string.Empty;
        else
          str = options.GetResourceScheme();
        writer.Write(str);
        writer.Write(this._listStyleImage.GetImage().FilenameWithExtension);
      }
      writer.Write((char) options.GetQuoteChar());
      writer.Write(StringResolver.Resolve(-1069084235));
      if (!this._listStylePosition.IsDefault)
        writer.Write(StringResolver.Resolve(-1069069169) + this._listStylePosition.GetCssValue());
      writer.Write(StringResolver.Resolve(-1069069644));
      if (!options.IsPrettyPrint())
        return;
      writer.WriteLine();
    }
    else if (this._listStyleType.IsKeyword())
    {
      // A keyword marker is written inline after the name, followed by the position when it is not
      // default.
      if (options.IsPrettyPrint())
        writer.Write('\t');
      writer.Write(StringResolver.Resolve(-1069107576));
      writer.Write(StringResolver.Resolve(-1069069650));
      writer.Write(this._listStyleType.GetCssValue());
      if (!this._listStylePosition.IsDefault)
        writer.Write(StringResolver.Resolve(-1069069169) + this._listStylePosition.GetCssValue());
      writer.Write(StringResolver.Resolve(-1069069644));
      if (!options.IsPrettyPrint())
        return;
      writer.WriteLine();
    }
    else
    {
      // Here the marker writes itself and the position is added only when not default. This branch
      // adds no name prefix, tab or newline of its own.
      this._listStyleType.SerializeTo(options, writer);
      if (this._listStylePosition.IsDefault)
        return;
      this._listStylePosition.SerializeTo(options, writer);
    }
  }

  private static bool AreEqual(ListStyle thiss, ListStyle that)
  {
    if ((object) thiss == (object) that)
      return true;
    if ((object) that == null)
      return false;
    if ((object) thiss == null)
      return false;
    // References are compared first, so a null on either side returns before any field is read.
    if (thiss._listStyleType == that._listStyleType && thiss._listStyleImage == that._listStyleImage)
      return thiss._listStylePosition == that._listStylePosition;
    return false;
  }

  public bool Equals(ListStyle other)
  {
    return ListStyle.AreEqual(this, other);
  }

  bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
  {
    // Routes through Equals(object), so any IOptionalValue that is not a ListStyle compares
    // unequal.
    return this.Equals((object) other);
  }

  public override bool Equals(object obj)
  {
    if (obj == null)
      return false;
    ListStyle that = obj as ListStyle;
    return ListStyle.AreEqual(this, that);
  }

  public static bool operator ==(ListStyle left, ListStyle right)
  {
    return ListStyle.AreEqual(left, right);
  }

  public static bool operator !=(ListStyle left, ListStyle right)
  {
    return !ListStyle.AreEqual(left, right);
  }

  public static ListStyle CreateDefault()
  {
    return new ListStyle();
  }
}
