/*
 * Represents an image configuration element that keeps its source text and the image bytes loaded
 * from it. Load takes the bytes either by Base64-decoding the element text or by fetching a URI
 * through the context's resolver, and it records whether any bytes were obtained. Draw then sizes
 * the image by the element's scaling setting and adds it to the content writer as an
 * EditableImage.
 */
using System;
using System.Drawing;
using System.IO;
using Aspose.Foundation.UriResolver;
using Aspose.Foundation.UriResolver.RequestResponses;

internal sealed class ImageElement6 : ConfigNode
{
  private string source;
  private bool dataMissing;
  private byte[] data;

  public string GetSource() => this.source;

  public void SetSource(string value) => this.source = value;

  internal bool IsDataMissing() => this.dataMissing;

  internal void SetDataMissing(bool value) => this.dataMissing = value;

  public override object Clone()
  {
    // The copy shares the same byte array with the original, because arrays are assigned by
    // reference.
    ImageElement6 copy = (ImageElement6) base.Clone();
    copy.source = this.source;
    copy.data = this.data;
    return copy;
  }

  internal override void Load(XmlContext context, System.Xml.XmlNode node)
  {
    this.source = node.InnerText;
    // base.Load runs before FindItem so that the attribute items the branches read are already
    // filled in.
    base.Load(context, node);
    // Base64 decoding happens only when the encoding item says Base64 and the text is non-empty. A
    // malformed string makes FromBase64String throw a FormatException.
    if (
      (EnumNameParser.EncodingKind) this.FindItem(StringDecoder2.GetString(1580919075)).GetValue() == EnumNameParser.EncodingKind.Base64
      && 
      !string.IsNullOrEmpty(this.source)
      )
    {
      this.data = System.Convert.FromBase64String(this.source);
    }
    else
    {
      string uri = this.FindItem(StringDecoder2.GetString(1580670134)).GetValue() as string;
      if (!string.IsNullOrEmpty(uri) && context.GetResolver() != null)
      {
        // The URI is resolved against the context's base URI. A failed response, or one without
        // data, leaves data as it was, so DataMissing is then set from that earlier value.
        Response resource = context.GetResolver().GetResource(context.GetBaseUri(), uri, new RequestHeaderCollection());
        if (resource.Exception == null && resource.Data != null)
          this.data = resource.Data;
      }
    }
    this.SetDataMissing(this.data == null);
  }

  internal override ConfigNode ParentNode() => new ImageElement6();

  internal static string GetElementName() => StringDecoder2.GetString(1580688911);

  internal override string GetNodeName() => ImageElement6.GetElementName();

  /// <summary>
  /// Converts the pixel size to points at 72 per inch using the bitmap's DPI. For example, 300
  /// pixels at 150 DPI gives 144. An empty array leaves both outputs unchanged.
  /// </summary>
  private static void GetImageSize(byte[] imageData, ref float width, ref float height)
  {
    if (imageData.Length == 0)
      return;
    using (System.Drawing.Bitmap bitmap = ImageEncoder.LoadBitmapFromStream(new MemoryStream(imageData)))
    {
      width = (float) bitmap.Width * 72f / bitmap.HorizontalResolution;
      height = (float) bitmap.Height * 72f / bitmap.VerticalResolution;
    }
  }

  public void Draw(ContentWriter7 writer, PointF position, SizeF size)
  {
    if (this.data == null || this.data.Length == 0)
      return;
    EnumNameParser.ImageScaling scaling = (EnumNameParser.ImageScaling) this.FindItem(StringDecoder2.GetString(1580919573)).GetValue();
    // With None, the box size passed in is used as is, and the image is never decoded to measure
    // it.
    if (scaling != EnumNameParser.ImageScaling.None)
    {
      float width = 0.0f;
      float height = 0.0f;
      ImageElement6.GetImageSize(this.data, ref width, ref height);
      // Take an image of 100 by 50 points. Width with a box width of 200 gives a scale of 2, so
      // the height becomes 100. A zero natural dimension gives a scale of 0, which collapses the
      // other side to 0.
      switch (scaling)
      {
        case EnumNameParser.ImageScaling.Width:
          float widthScale = 0.0f;
          if ((double) width != 0.0)
            widthScale = size.Width / width;
          size.Height = height * widthScale;
          break;
        case EnumNameParser.ImageScaling.Height:
          float heightScale = 0.0f;
          if ((double) height != 0.0)
            heightScale = size.Height / height;
          size.Width = width * heightScale;
          break;
        case EnumNameParser.ImageScaling.Actual:
          size.Height = height;
          size.Width = width;
          break;
        case EnumNameParser.ImageScaling.Fit:
          // Fit applies the smaller of the two scales, so the image fits inside the box. For a 100
          // by 50 image in a 200 by 200 box, the scales are 4 for height and 2 for width, so the
          // width stays 200 and the height becomes 100.
          float fitHeightScale = (double) height != 0.0 ? size.Height / height : 0.0f;
          float fitWidthScale = 0.0f;
          if ((double) width != 0.0)
            fitWidthScale = size.Width / width;
          if ((double) fitWidthScale < (double) fitHeightScale)
          {
            size.Height = height * fitWidthScale;
            break;
          }
          size.Width = width * fitHeightScale;
          break;
      }
    }
    EditableImage image = new EditableImage(position, size, this.data);
    writer.AddTextElement(image);
  }

  internal void SetDataFromBase64(string value)
  {
    // This replaces only the bytes; the DataMissing flag keeps the value set by the last Load.
    this.data = System.Convert.FromBase64String(value);
  }
}
