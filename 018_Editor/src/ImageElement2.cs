/*
 * Models an image element whose picture is either a URL string or an image resource object, with
 * alt text, width and height held in fields. FromAttributes loads a data URL src into a resource
 * and parses the size attributes. WriteMarkup writes the fields back as src, alt, width and height
 * before serialization, and Clone and Equals treat those four attributes as owned by the fields.
 * IsApplicableTo uses Equals to test whether a node is an equivalent image.
 */
using System;
using GalnoRas.Editor.Formats;
using GalnoRas.Editor.HtmlCss.Resources.Images;
using Resources = GalnoRas.Editor.HtmlCss.Resources;

internal sealed class ImageElement2 : StyleBase, IApplicable {
  private string title;
  private IImageResource imageResource;
  /// <summary>
  /// Zero means the size is unset, so WriteMarkup omits the attribute; failed parses in
  /// FromAttributes also yield zero.
  /// </summary>
  private ushort height;
  private ushort width;
  private string source;

  public ImageElement2() { }

  public ImageElement2(IImageResource image) : this() {
    this.imageResource = image;
  }

  public override string TagName { get { return Resources.Strings.TagNames.Img; } }

  public override ElementCategory Category {
    get {
      // A usemap attribute makes the image interactive, so Interactive is added only when that
      // attribute is present.
      if (CollectionHelpers.IsEmpty<INamedValue>(this.Attributes) || !this.Attributes.Contains(Resources.Strings.AttributeNames.UseMap)) {
        return ElementCategory.Flow | ElementCategory.Phrasing | ElementCategory.Embedded;
      }
      return ElementCategory.Flow | ElementCategory.Phrasing | ElementCategory.Embedded | ElementCategory.Interactive;
    }
  }

  protected internal override void WriteMarkup(ISerializationOptions writer) {
    string source;

    // Source choice matches the audio element. A resource becomes a data URL built from its MIME
    // code and encoded content, or, when the writer discards image data, its file name with
    // UrlBase prefixed if set. Without a resource, the URL or an empty string is used.
    if (this.imageResource == null) {
      if (StringHelpers.IsBlank(this.source)) {
        source = string.Empty;
      } else {
        source = this.source;
      }
    } else if (!writer.DiscardImageData()) {
      source = string.Format(Consts.DataUrlString, this.imageResource.Type.MimeCode, this.imageResource.TextContent);
    } else {
      source = (writer.UrlBase == null) ? this.imageResource.FilenameWithExtension : (writer.UrlBase + this.imageResource.FilenameWithExtension);
    }

    this.Attributes.SetAttribute(Resources.Strings.AttributeNames.Src, source);

    if (this.title != null) {
      this.Attributes.SetAttribute(Resources.Strings.AttributeNames.Alt, this.title);
    }
    if (this.width != 0) {
      this.Attributes.SetAttribute(Resources.Strings.AttributeNames.Width, this.width.ToString());
    }
    if (this.height != 0) {
      this.Attributes.SetAttribute(Resources.Strings.AttributeNames.Height, this.height.ToString());
    }
  }

  public override HtmlNode Clone() {
    ImageElement2 clone = new ImageElement2();
    clone.title         = this.title;
    // The clone refers to the same image resource object as this element.
    clone.imageResource = this.imageResource;
    clone.source        = this.source;
    clone.width         = this.width;
    clone.height        = this.height;
    AttributeCollection.CopyAttributesExcept(this.GetAttributes(), clone.GetAttributes(), new string[] {
               Resources.Strings.AttributeNames.Src,
               Resources.Strings.AttributeNames.Alt,
               Resources.Strings.AttributeNames.Height,
               Resources.Strings.AttributeNames.Width });

    return clone;
  }

  internal static ImageElement2 FromAttributes(AttributeCollection value) {
    var img = new ImageElement2();

    if (CollectionHelpers.IsEmpty<INamedValue>(value)) {
      return img;
    }

    string urlValue = value.GetAttributeValue(Resources.Strings.AttributeNames.Src);
    if (!StringHelpers.IsBlank(urlValue)) {
      if (urlValue.StartsWith(Consts.DataScheme, StringComparison.OrdinalIgnoreCase)) {
        // A data URL is loaded into a resource named with a fresh GUID, and any other URL is kept
        // as text.
        img.imageResource = ImageLoader.LoadImage(urlValue, Guid.NewGuid().ToString(), false);
      } else {
        img.source = urlValue;
      }
    }

    string altValue = value.GetAttributeValue(Resources.Strings.AttributeNames.Alt);
    // The alt value is stored as is, without the trimming that SetTitle applies.
    img.title = altValue;

    // TryParse leaves zero on failure, so "abc", "-5" or "70000" all give an unset size.
    ushort.TryParse(value.GetAttributeValue(Resources.Strings.AttributeNames.Height), out ushort heightValue);
    img.height = heightValue;

    ushort.TryParse(value.GetAttributeValue(Resources.Strings.AttributeNames.Width), out ushort widthValue);
    img.width = widthValue;

    AttributeCollection.CopyAttributesExcept(value, img.GetAttributes(), new string[] {
      Resources.Strings.AttributeNames.Src,
      Resources.Strings.AttributeNames.Alt,
      Resources.Strings.AttributeNames.Height,
      Resources.Strings.AttributeNames.Width });

    return img;
  }

  public bool Equals(ImageElement2 img) {
    if (img == null) {
      return false;
    }

    if (ReferenceEquals(img, this)) {
      return true;
    }

    if (!string.Equals(this.title, img.title) || this.width != img.width || this.height != img.height) {
      return false;
    }

    // With no resource on either side, the source URLs are compared. With resources on both sides,
    // only the image type and linear dimensions are compared, not the encoded data. A resource on
    // one side only means not equal.
    bool sameResource;
    if (this.GetResource() == null && img.GetResource() == null) {
      sameResource = string.Equals(this.source, img.source);
    } else if (this.GetResource() != null && img.GetResource() != null) {
      sameResource = this.imageResource.Type.Equals(img.imageResource.Type) && this.imageResource.LinearDimensions.Equals(img.imageResource.LinearDimensions);
    } else {
      sameResource = false;
    }

    if (!sameResource) {
      return false;
    }

    // Attributes other than the four held in fields must match too.
    return AttributeCollection.AreEqualExcept(this.Attributes, img.Attributes, new string[] {
      Resources.Strings.AttributeNames.Src,
      Resources.Strings.AttributeNames.Alt,
      Resources.Strings.AttributeNames.Height,
      Resources.Strings.AttributeNames.Width });
  }

  public bool IsApplicableTo(NodeWrapper node) {
    // A node that is not an ImageElement2 becomes null here, which Equals turns into false.
    object candidate = node;
    return this.Equals(candidate as ImageElement2);
  }

  public string GetTitle() {
    return this.title;
  }

  public void SetTitle(string value) {
    this.title = value == null ? null : value.Trim();
  }

  public int GetWidth() {
    return this.width;
  }

  /// <summary>
  /// Accepts 0 through 65535, the ushort range, where 0 clears the width. A value such as 70000 or
  /// -1 throws ArgumentOutOfRangeException.
  /// </summary>
  public void SetWidth(int value) {
    if (value < 0) {
      throw new ArgumentOutOfRangeException(Resources.Strings.Exceptions.WidthParam, value, Resources.Strings.Exceptions.WidthNegative);
    }
    if (value > ushort.MaxValue) {
      throw new ArgumentOutOfRangeException(Resources.Strings.Exceptions.WidthParamMax, value, Resources.Strings.Exceptions.WidthTooLarge + ushort.MaxValue + Resources.Strings.Exceptions.RangeEnd);
    }
    if (value == 0) {
      this.width = 0;
      return;
    }
    this.width = (ushort)value;
  }

  public int GetHeight() {
    return this.height;
  }

  /// <summary>
  /// Uses the same 0 through 65535 range and zero-means-unset rule as SetWidth.
  /// </summary>
  public void SetHeight(int value) {
    if (value < 0) {
      throw new ArgumentOutOfRangeException(Resources.Strings.Exceptions.HeightParam, value, Resources.Strings.Exceptions.HeightNegative);
    }
    if (value > ushort.MaxValue) {
      throw new ArgumentOutOfRangeException(Resources.Strings.Exceptions.HeightParamMax, value, Resources.Strings.Exceptions.HeightTooLarge + ushort.MaxValue + Resources.Strings.Exceptions.RangeEnd);
    }
    if (value == 0) {
      this.height = 0;
      return;
    }
    this.height = (ushort)value;
  }

  public IImageResource GetResource() {
    return this.imageResource;
  }

  /// <summary>
  /// Null is refused here. ClearResource is the way to drop a resource and fall back to the URL
  /// source.
  /// </summary>
  public void SetResource(IImageResource value) {
    if (value == null) {
      throw new ArgumentNullException(Resources.Strings.Exceptions.ImageResource);
    }
    this.imageResource = value;
  }

  public void ClearResource() {
    this.imageResource = null;
  }

  public string GetSource() {
    return this.source;
  }

  public void SetSource(string value) {
    this.source = value;
  }
}
