/*
 * Adds a text or image watermark to an SVG document by inserting a new group element into the
 * root. Apply passes the source through unchanged unless it is an SvgDocumentLoader and the
 * options carry a watermark. Text options are checked before image options. Both paths set up the
 * element (rotation on the inner element), insert the group first for a background or last
 * otherwise, and measure its bounding box. They then append a translate to the group to place it.
 * The SVG tree is changed in place and the same wrapper is returned.
 */
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using Aspose.Svg;
using Aspose.Svg.DataTypes;
using System;
using System.Drawing;
using System.IO;
using System.Threading;

using System.Globalization;
using Math=System.Math;
using Font = GalnoRas.Conversion.Options.Convert.Font;

/// <summary>
/// Adds watermark support for Svg document.
/// </summary>
internal sealed class WatermarkConverter : ConversionHandler, IDocumentProcessor
{
    #region --- CONSTANTS ---

    /// <summary>
    /// This constant is used to create elements and set attributes.
    /// </summary>
    private const string Namespace = "http://www.w3.org/2000/svg";

    #endregion

    #region Implementation of IDocumentProcessor

    /// <summary>
    /// Returns the very object it receives in every case; only the SVG tree inside it may change.
    /// </summary>
    public IDocument Apply(IDocument source, ConvertOptions options, CancellationToken cancellationToken = new CancellationToken())
    {
        var document = source as SvgDocumentLoader;
        var watermarkOptions = options as IWatermarkedConvertOptions;
        // Non-SVG documents, or options without watermark support, pass through untouched, so this
        // processor can sit in a chain for any format.
        if (document == null || watermarkOptions == null) return source;
        var watermarkedText = watermarkOptions.Watermark as WatermarkTextOptions;
        if (!ReferenceEquals(watermarkedText, null))
        {
            // When the watermark is text, the image options are never looked at.
            return AddWatermarkedText(document, watermarkedText);
        }
        var watermarkImageOptions = watermarkOptions.Watermark as WatermarkImageOptions;
        if (!ReferenceEquals(watermarkImageOptions, null))
        {
            return AddWatermark(document, watermarkImageOptions);
        }
        // Reached when Watermark is null or is another options type.
        return source;
    }

    #endregion

    #region Implementation


    /// <summary>
    /// Returns the font which should be used by the watermark.
    /// </summary>
    /// <param name="textOptions">The text options.</param>
    /// <returns>Not null font instance.</returns>
    private static Font GetWatermarkTextFont(WatermarkTextOptions textOptions)
    {
        // Falls back to the default font, so callers never get a null font.
        return textOptions.WatermarkFont ?? Font.CreateDefault();
    }

    /// <summary>
    /// Adds the watermark to the Svg document.
    /// </summary>
    /// <param name="document">The document.</param>
    /// <param name="watermarkOptions">The watermark options.</param>
    private static IDocument AddWatermarkedText(SvgDocumentLoader document,
                            WatermarkTextOptions watermarkOptions)
    {
        var svgText = default(SVGTextElement);
        var svgDocument = default(SVGDocument);
        var svgGroup = default(SVGGElement);

        var font = GetWatermarkTextFont(watermarkOptions);
        // Builds a CSS color such as rgb(255,0,0). R and G are formatted with the current culture,
        // while B uses the default ToString.
        var rgb = "rgb(" + watermarkOptions.Color.R.ToString(CultureInfo.CurrentCulture) + "," +
                  watermarkOptions.Color.G.ToString(CultureInfo.CurrentCulture) + "," +
                  watermarkOptions.Color.B +
                  ")";

        svgDocument = document.GetDocument();
        var root = (SVGSVGElement)svgDocument.RootElement;
        // Page size comes from the root width and height base values. It drives font fitting and
        // centering.
        var size = new SizeF(root.Width.BaseVal.Value, root.Height.BaseVal.Value);

        // With AutoAlign the size is fitted to the drawing, using the resolved font including the
        // default-font fallback.
        double fontSize = watermarkOptions.AutoAlign ? TextImageHelper.FitFontSize(size, new[] { watermarkOptions.Text }, font) : font.Size;
        // The group carries the translation and the text inside it carries the rotation. The text
        // therefore turns about its own origin before the group moves it.
        svgGroup = (SVGGElement)svgDocument.CreateElementNS(Namespace, "g");

        svgText = (SVGTextElement)svgDocument.CreateElementNS(Namespace, "text");
        svgText.TextContent = watermarkOptions.Text;

        svgText.Style.SetProperty("mix-blend-mode", "normal", string.Empty);

        // Middle anchoring centers the text horizontally on its x origin, which the centering
        // translation below depends on.
        svgText.Style.SetProperty("text-anchor", "middle", string.Empty);

        // Invariant culture keeps fractional sizes dotted. For example bold, not italic, size 24
        // and Arial give "bold  24px Arial", where the empty italic slot leaves a double space.
        var fontString = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}px {3}", font.Bold ? "bold" : string.Empty, font.Italic ? "italic" : string.Empty, fontSize, font.FamilyName);

        svgText.Style.SetProperty("font", fontString);

        svgText.Style.SetProperty("stroke", rgb, string.Empty);
        // Opacity is 1 minus Transparency, rounded to two places; for example, 0.3 gives 0.7. A
        // culture that prints a comma has it replaced by a dot.
        svgText.Style.SetProperty("stroke-opacity", Math.Round(1d - watermarkOptions.Transparency,2).ToString(CultureInfo.CurrentCulture).Replace(',', '.'));

        if (font.Underline)
            svgText.Style.SetProperty("text-decoration", "underline", string.Empty);
        var svgTransform = root.CreateSVGTransform();
        // Rotates about (0,0) of the text's own coordinates; the group translation is applied on
        // top of this.
        svgTransform.SetRotate(watermarkOptions.RotationAngle, 0, 0);
        svgText.Transform.BaseVal.AppendItem(svgTransform);

        svgGroup.AppendChild(svgText);

        // Background inserts the group as the root's first child, so later content paints over it.
        // Otherwise it is appended last and paints on top.
        if (watermarkOptions.Background)
            svgDocument.RootElement.InsertBefore(svgGroup, svgDocument.RootElement.FirstChild);
        else
            svgDocument.RootElement.AppendChild(svgGroup);

        // The bounding box is read only after the group is in the document tree.
        var svgRect = svgGroup.GetBBox();

        var svgTranslateTransform = root.CreateSVGTransform();
        if (watermarkOptions.AutoAlign)
        {
            // Moves the middle-anchored text to the page center; an 800x600 page gives a
            // translation of (400, 300).
            svgTranslateTransform.SetTranslate(size.Width / 2, size.Height / 2); // align the center
        }
        else
        {
            // Manual placement adds half the measured box to Left and Top; for example, Left 10
            // with a 200-wide box gives x = 110.
            svgTranslateTransform.SetTranslate(watermarkOptions.Left + svgRect.Width / 2, watermarkOptions.Top + svgRect.Height / 2);
        }

        svgGroup.Transform.BaseVal.AppendItem(svgTranslateTransform);

        return document;
    }

    /// <summary>
    /// Adds the watermark to the Svg document.
    /// </summary>
    /// <param name="document">The document.</param>
    /// <param name="imageOptions">The watermark options.</param>
    private static IDocument AddWatermark(SvgDocumentLoader document,
                            WatermarkImageOptions imageOptions)
    {
        var svgDocument = document.GetDocument();
        var root = svgDocument.RootElement;
        var size = new SizeF(root.Width.BaseVal.Value, root.Height.BaseVal.Value);

        var svgGroup = (SVGGElement)svgDocument.CreateElementNS(Namespace, "g");
        var svgImage = (SVGImageElement)svgDocument.CreateElementNS(Namespace, "image");

        // Embeds the raw image bytes as a base64 data URI labelled as PNG.
        svgImage.Href.BaseVal = "data:image/png;base64," + Convert.ToBase64String(imageOptions.Image);

        // Bounds are set before insertion, so the bounding box measured later reflects them.
        SetImageBound(svgImage, size, imageOptions);

        // Following DOM rules, the later AppendChild to the group moves the image out of the root
        // rather than copying it.
        root.AppendChild(svgImage);

        var svgTransform = root.CreateSVGTransform();
        svgTransform.SetRotate(imageOptions.RotationAngle, 0, 0);
        svgImage.Transform.BaseVal.AppendItem(svgTransform);

        svgGroup.AppendChild(svgImage);

        if (imageOptions.Background)
            svgDocument.RootElement.InsertBefore(svgGroup, svgDocument.RootElement.FirstChild);
        else
            svgDocument.RootElement.AppendChild(svgGroup);

        var svgRect = svgGroup.GetBBox();

        var svgTranslateTransform = root.CreateSVGTransform();
        // The offset depends on the measured box, so it must be computed after the group is in the
        // tree.
        var positionResult = GetImagePosition(svgRect, size, imageOptions);

        svgTranslateTransform.SetTranslate(positionResult.GetX(),positionResult.GetY() );

        svgGroup.Transform.BaseVal.AppendItem(svgTranslateTransform);

        return document;
    }


    private static WatermarkOffset GetImagePosition(SVGRect imageRect, SizeF documentSize,
                                 WatermarkImageOptions imageOptions)
    {
        float top, left;

            if (imageOptions.AutoAlign)
            {
                if (imageOptions.RotationAngle == 0)
                {
                    // An unrotated image is centered; a page of 800x600 and a box of 200x100 give
                    // left 300 and top 250.
                    top = (documentSize.Height / 2) - (imageRect.Height / 2);
                    left = (documentSize.Width / 2) - (imageRect.Width / 2);
                }
                else if (imageOptions.RotationAngle > 0)
                {
                    // A positive angle keeps vertical centering but pushes the image to the right
                    // edge.
                    top = (documentSize.Height - imageRect.Height) / 2;
                    left = documentSize.Width - imageRect.Width;
                }
                else
                {
                    left = (documentSize.Width - imageRect.Width) / 2;;
                    // A negative angle centers horizontally; the top expression reduces to the box
                    // height, for example 600 - (600 - 100) = 100.
                    top = documentSize.Height - (documentSize.Height - imageRect.Height);
                }

                return new WatermarkOffset(left, top);

            }

        // Without AutoAlign, a box larger than the requested size in either dimension shifts both
        // coordinates by half the difference. For example, Left 10, box width 300 and Width 200
        // give left 60.
        if ((imageRect.Width > imageOptions.Width) || (imageRect.Height > imageOptions.Height))
        {
            left = (imageOptions.Left + (imageRect.Width / 2)) - (imageOptions.Width / 2);
            // Left subtracts half of the width, and top subtracts half of the height.
            top = (imageOptions.Top + (imageRect.Height / 2)) - (imageOptions.Height / 2);

        }
        else
        {
            // Otherwise Left and Top are used exactly as given.
            left = imageOptions.Left;
            top = imageOptions.Top;
        }

        return new WatermarkOffset(left, top);
    }

    private static void SetImageBound(SVGImageElement svgImage, SizeF documentSize, WatermarkImageOptions imageOptions)
    {
        if (imageOptions.AutoAlign)
        {
            // Only AutoAlign decodes the image, and it does so to read its pixel size.
            using (var memStream = new MemoryStream(imageOptions.Image))
            {
                var image = DocumentLoader2.LoadImage(memStream);
                float imageWidth = image.Width;
                float imageHeight = image.Height;

                // An image wider than the page is scaled to the page width with its aspect ratio
                // kept; for example, 1600x800 on an 800-wide page becomes 800x400.
                if (image.Width > documentSize.Width)
                {
                    imageWidth = documentSize.Width;
                    imageHeight = (image.Height / (float)image.Width) * imageWidth;
                }

                svgImage.Width.BaseVal.Value = imageWidth;
                svgImage.Height.BaseVal.Value = imageHeight;
            }
        }
        else
        {
            // Without AutoAlign the explicit bounds are used as given; the position is applied
            // by the group translation, as for text.
            svgImage.Height.BaseVal.Value = imageOptions.Height;
            svgImage.Width.BaseVal.Value = imageOptions.Width;
        }
    }

    #endregion

    /// <summary>
    /// Immutable pair holding the translation that GetImagePosition computes.
    /// </summary>
    private sealed class WatermarkOffset
    {
        private readonly float y;
        private readonly float x;

        /// <summary>
        /// Takes x first, then y, matching the (left, top) order its callers pass.
        /// </summary>
        public WatermarkOffset(float x,float y)
        {
            this.y = y;
            this.x = x;
        }

        public float GetX()
        {
            return x;
        }

        public float GetY()
        {
            return y;
        }
    }
}
