/*
 * Holds image bytes from an XML node, either decoded from the node's base64 text or fetched by a
 * source string through the load context's resolver, and draws them onto a canvas. LoadXml fills
 * the bytes and the empty flag. DrawImage reads the scaling mode, measures the image in points and
 * resizes the target box before emitting an image element.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml;

internal sealed class EmbeddedImage : ConfigNode2
{
    private string contentText;

    private bool isEmpty;

    private byte[] imageData;

    public string GetContentText()
    {
        return contentText;
    }

    public void SetContentText(string value)
    {
        contentText = value;
    }

    internal bool IsEmpty()
    {
        return isEmpty;
    }

    internal void SetEmpty(bool value)
    {
        isEmpty = value;
    }

    public override object Unwrap()
    {
        // The byte array is shared by reference, not copied.
        EmbeddedImage obj = (EmbeddedImage)base.Unwrap();
        obj.contentText = contentText;
        obj.imageData = imageData;
        return obj;
    }

    internal override void LoadXml(LoadContext context, XmlNode node)
    {
        contentText = node.InnerText;
        base.LoadXml(context, node);
        // Base64 text takes priority, and Convert.FromBase64String throws FormatException on
        // malformed text. The resource path is tried only when the encoding is not base64 or the
        // text is empty, and it needs a non-empty source and a resolver.
        if ((ValueParser.EncodingType)FindItem(StringTable5.Lookup(-844423168)).fpeg() == ValueParser.EncodingType.Base64 && !string.IsNullOrEmpty(contentText))
        {
            imageData = Convert.FromBase64String(contentText);
        }
        else if (FindItem(StringTable5.Lookup(-844710528)).fpeg() is string source && !string.IsNullOrEmpty(source) && context.gfyo() != null)
        {
            Aspose.Foundation.UriResolver.RequestResponses.Response response = context.gfyo().GetResource(context.gfze(), source, new Aspose.Foundation.UriResolver.RequestHeaderCollection());
            // A failed or data-less response leaves any existing bytes untouched, so the image may
            // stay empty.
            if (response.Exception == null && response.Data != null)
            {
                imageData = response.Data;
            }
        }

        // Empty means no bytes were obtained by either path.
        SetEmpty(imageData == null);
    }

    internal override ConfigNode2 CloneTyped()
    {
        return new EmbeddedImage();
    }

    internal static string GetTypeName()
    {
        return StringTable5.Lookup(-844764385);
    }

    internal override string __n16eab3381e3b27ffdec9deab()
    {
        return GetTypeName();
    }

    private static void ReadImageSize(byte[] data, ref float width, ref float height)
    {
        // Empty data leaves both sizes at the caller's values, which DrawImage sets to zero.
        if (data.Length == 0)
        {
            return;
        }

        using Bitmap bitmap = ImageConverter2.LoadBitmapFromStream(new MemoryStream(data));
        // Pixels become points at 72 per inch: 300 px at 150 dpi gives 144.
        width = (float)bitmap.Width * 72f / bitmap.HorizontalResolution;
        height = (float)bitmap.Height * 72f / bitmap.VerticalResolution;
    }

    public void DrawImage(Canvas2 canvas, PointF location, SizeF size)
    {
        if (imageData == null || imageData.Length == 0)
        {
            return;
        }

        // Mode None draws into the box as given; the other modes rewrite one or both box
        // dimensions from the measured image size.
        ValueParser.ScalingMode scaling = (ValueParser.ScalingMode)FindItem(StringTable5.Lookup(-844422538)).fpeg();
        if (scaling != ValueParser.ScalingMode.None)
        {
            float imageWidth = 0f;
            float imageHeight = 0f;
            ReadImageSize(imageData, ref imageWidth, ref imageHeight);
            switch (scaling)
            {
                case ValueParser.ScalingMode.Width:
                    {
                        // Width keeps the box width and derives the height. A 200x100 image in a
                        // 50x80 box gives ratio 0.25 and height 25, and a zero image width yields
                        // height 0.
                        float widthRatio = ((!(imageWidth != 0f)) ? 0f : (size.Width / imageWidth));
                        size.Height = imageHeight * widthRatio;
                        break;
                    }
                case ValueParser.ScalingMode.Height:
                    {
                        float heightRatio = ((!(imageHeight != 0f)) ? 0f : (size.Height / imageHeight));
                        size.Width = imageWidth * heightRatio;
                        break;
                    }
                case ValueParser.ScalingMode.Actual:
                    size.Height = imageHeight;
                    size.Width = imageWidth;
                    break;
                case ValueParser.ScalingMode.Fit:
                    {
                        float heightRatio = ((!(imageHeight != 0f)) ? 0f : (size.Height / imageHeight));
                        float widthRatio = ((!(imageWidth != 0f)) ? 0f : (size.Width / imageWidth));
                        // Fit applies the smaller ratio to the other side. For the same 200x100
                        // image in 50x80, width ratio 0.25 is below height ratio 0.8, so height
                        // becomes 25 and width stays 50.
                        if (widthRatio < heightRatio)
                        {
                            size.Height = imageHeight * widthRatio;
                        }
                        else
                        {
                            size.Width = imageWidth * heightRatio;
                        }

                        break;
                    }
            }
        }

        ImageElement5 value = new ImageElement5(location, size, imageData);
        canvas.fliw(value);
    }

    internal void SetImageFromBase64(string value)
    {
        // Malformed text throws FormatException and leaves the previous bytes in place.
        imageData = Convert.FromBase64String(value);
    }
}
