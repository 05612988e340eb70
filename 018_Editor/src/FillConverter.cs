/*
 * Turns Aspose.Slides fill settings into CSS background declarations, and also tags the target
 * HtmlNode with context units that record the fill type, gradient shape and pattern style.
 * ConvertBackground creates a fresh collection and hands it to ConvertFill, which reads either an
 * editable fill format or its effective-data form and dispatches on the fill type. Gradients
 * become linear or radial gradient images built from stops by CreateStops. Patterns are drawn as
 * tiled linear or radial gradients over the back color, and pictures are loaded through LoadImage,
 * with WMF converted to PNG. GradientSource and GradientStopSource let one code path read both the
 * editable and the effective-data interfaces.
 */
using Aspose.Slides;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using GalnoRas.Editor.HtmlCss.Css;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;
using GalnoRas.Editor.HtmlCss.Resources.Images;
using GalnoRas.Editor.HtmlCss.Resources.Images.Raster;
using GalnoRas.Editor.HtmlCss.Resources.Images.Vector;

internal static partial class FillConverter
{
    /// <summary>
    /// Builds a new declaration collection for a slide background and fills it from the
    /// background's FillFormat. The element is not checked here, but ConvertFill dereferences it,
    /// so it must be non-null.
    /// </summary>
    internal static DeclarationCollection ConvertBackground(IBackground background, Element3 element)
    {
        if (background == null) throw new ArgumentNullException(StringResolver.GetString(-1069181235), StringResolver.GetString(-1069181084));

        DeclarationCollection styles = new DeclarationCollection();
        // Passes the element as the node, so the fill-type context units are recorded on it.
        ConvertFill(background.FillFormat, styles, element);
        return styles;
    }

    /// <summary>
    /// Appends the CSS for one fill to declarations. The source may be an IFillFormat or an
    /// IFillFormatEffectiveData; when it is both, the IFillFormat view wins everywhere below. A
    /// source of neither kind is treated as NoFill. The node must be non-null because its
    /// attributes are always written.
    /// </summary>
    internal static void ConvertFill(IFillParamSource source, DeclarationCollection declarations, HtmlNode node)
    {
        if (source == null) throw new ArgumentNullException(StringResolver.GetString(-1069181222), StringResolver.GetString(-1069181084));
        if (declarations == null) throw new ArgumentNullException(StringResolver.GetString(-1069181225), StringResolver.GetString(-1069181084));

        // Both casts are kept so each branch can fall back from the editable format to the
        // effective data.
        var fillFormat = source as IFillFormat;
        var effectiveData = source as IFillFormatEffectiveData;

        var fillType = fillFormat != null ? fillFormat.FillType : effectiveData != null ? effectiveData.FillType : FillType.NoFill;

        // Only effective data carries RotateWithShape. When it is false, TransformValue.None goes
        // to Contains2 before any background declaration.
        if (effectiveData != null && effectiveData.RotateWithShape == false) declarations.Contains2(TransformValue.None);

        // Records the fill type on the node as a primary context unit, before the branch that may
        // return early, so every fill type is tagged.
        node.GetAttributes().Add(ContextUnit.CreatePrimary((int)fillType));

        BackgroundStyle background = new BackgroundStyle();
        IFillParamSource gradientSource;
        IEmbeddedImage gradient;

        switch (fillType)
        {
            // No fill still emits a background, built from BackgroundColorValue.Specified, and
            // then returns.
            case FillType.NoFill:
                background.SetSize(BackgroundColorValue.Specified);
                declarations.Contains2(background);
                return;
            // Takes the gradient format from whichever view exists. If there is none, nothing is
            // declared.
            case FillType.Gradient:
                if (fillFormat != null) gradientSource = fillFormat.GradientFormat;
                else if (effectiveData != null) gradientSource = effectiveData.GradientFormat;
                else return;

                gradient = ConvertGradient(new GradientSource(gradientSource), node);
                // ConvertGradient returns null when the gradient has no stops or an unhandled
                // shape. In that case no background is added.
                if (gradient != null)
                {
                    background.SetPosition(new BackgroundImageValue(gradient));
                    declarations.Add(background);
                }
                return;
            // Solid is the only case that leaves the switch, so it reaches the color code below.
            // Every other case returns.
            case FillType.Solid:
                break;
            // Patterns are converted only from an editable fill format. An effective-data source
            // with a pattern fill adds nothing.
            case FillType.Pattern:
                if (fillFormat != null) ConvertPattern(fillFormat.PatternFormat, declarations, node);
                return;
            // A null image, from either view, makes AddPicture return without adding anything.
            case FillType.Picture:
                AddPicture(fillFormat != null ? fillFormat.PictureFillFormat.Picture.Image :
                    effectiveData != null ? effectiveData.PictureFillFormat.Picture.Image : null, declarations);
                return;
            default:
                return;
        }

        // Falls back to Transparent only when neither view is present.
        System.Drawing.Color color = fillFormat != null ? fillFormat.SolidFillColor.Color :
            effectiveData != null ? effectiveData.SolidFillColor : System.Drawing.Color.Transparent;

        // Copies the ARGB channels one by one into a PackedColor, so alpha is kept.
        background.SetSize(BackgroundColorValue.FromColor(PackedColor.FromArgb(color.R, color.G, color.B, color.A)));
        declarations.Contains2(background);

        // AddColor builds a second background from the same color.
        AddColor(color, declarations);

    }

    /// <summary>
    /// Maps a gradient to a CSS gradient image and records its shape on the node as a secondary
    /// context unit.
    /// </summary>
    private static IEmbeddedImage ConvertGradient(GradientSource gradient, HtmlNode node)
    {
        node.GetAttributes().Add(ContextUnit.CreateSecondary((int)gradient.GetShape()));

        switch (gradient.GetShape())
        {
            // Shifts the source angle by 270 degrees. For example, 90 becomes -180 and 300 becomes
            // 30.
            case GradientShape.Linear:
                float angle = gradient.GetAngle() - 270;

                // An angle of exactly zero is forced to 90 degrees rather than -270, which points
                // the same way.
                if (Math.Abs(gradient.GetAngle()) <= 0) angle = 90;

                Angle cssAngle = Angle.FromFloat(angle, Angle.Unit.Degree);
                return CreateLinearGradient(gradient.GetStops(), cssAngle);
            // Rectangle, radial and path gradients are all drawn as the same circular radial
            // gradient.
            case GradientShape.Rectangle:
            case GradientShape.Radial:
            case GradientShape.Path:
                return CreateRadialGradient(gradient.GetStops(), gradient.GetDirection());
            // Unknown shapes produce no image, and ConvertFill then skips the background.
            default:
                return null;
        }
    }

    /// <summary>
    /// Emulates a preset hatch or dot pattern and records its style on the node as a tertiary
    /// context unit.
    /// </summary>
    private static void ConvertPattern(IPatternFormat pattern, DeclarationCollection declarations, HtmlNode node)
    {
        node.GetAttributes().Add(ContextUnit.CreateTertiary((int)pattern.PatternStyle));

        switch (pattern.PatternStyle)
        {
            // The arguments after declarations are: inverted, offset, tileSize, sized, angle in
            // degrees, line width in pixels and period in pixels. Horizontal styles use 0 degrees
            // and vertical styles use 90.
            case PatternStyle.NarrowHorizontal:
                AddLinearPattern(pattern, declarations, false, 0, 0, false, 0, 1, 1.5f);
                break;
            case PatternStyle.NarrowVertical:
                AddLinearPattern(pattern, declarations, false, 0, 0, false, 90, 1, 1.5f);
                break;
            case PatternStyle.LightHorizontal:
                AddLinearPattern(pattern, declarations, false, 0, 0, false, 0, 1, 2);
                break;
            case PatternStyle.LightVertical:
                AddLinearPattern(pattern, declarations, false, 0, 0, false, 90, 1, 2);
                break;
            case PatternStyle.DarkHorizontal:
                AddLinearPattern(pattern, declarations, true, 0, 0, false, 0, 1, 2);
                break;
            case PatternStyle.DarkVertical:
                AddLinearPattern(pattern, declarations, true, 0, 0, false, 90, 1, 2);
                break;
            // The wide diagonals use 2px lines with a 5px period, while the dark and light
            // diagonals below use a 1px line with a 2px period.
            case PatternStyle.WideDownwardDiagonal:
                AddLinearPattern(pattern, declarations, false, 0, 0, false, 45, 2, 5);
                break;
            case PatternStyle.WideUpwardDiagonal:
                AddLinearPattern(pattern, declarations, false, 0, 0, false, -45, 2, 5);
                break;
            // Diagonal dark and light styles also pass sized=true with a 4pt tile. "Dark" swaps
            // fore and back colors through inverted.
            case PatternStyle.DarkDownwardDiagonal:
                AddLinearPattern(pattern, declarations, true, 0, 4, true, 45, 1, 2);
                break;
            case PatternStyle.DarkUpwardDiagonal:
                AddLinearPattern(pattern, declarations, true, 0, 4, true, -45, 1, 2);
                break;
            case PatternStyle.LightUpwardDiagonal:
                AddLinearPattern(pattern, declarations, false, 0, 4, true, -45, 1, 2);
                break;
            case PatternStyle.LightDownwardDiagonal:
                AddLinearPattern(pattern, declarations, false, 0, 4, true, 45, 1, 2);
                break;
            // The arguments are dot size percent, spacing percent, offset in points and tile size
            // in points. Percent05, for example, paints the fore color up to 5% of the circle,
            // then blends to the default color at 20%, in an 8pt tile offset by 4pt.
            case PatternStyle.Percent05:
                AddDotPattern(pattern, 5, 20, declarations, 4, 8);
                break;
            case PatternStyle.Percent10:
                AddDotPattern(pattern, 10, 20, declarations, 4, 8);
                break;
            case PatternStyle.Percent20:
                AddDotPattern(pattern, 20, 40, declarations, 3, 6);
                break;
            case PatternStyle.Percent25:
                AddDotPattern(pattern, 25, 50, declarations, 3, 6);
                break;
            case PatternStyle.Percent30:
                AddDotPattern(pattern, 30, 60, declarations, 2, 4);
                break;
            case PatternStyle.Percent40:
                AddDotPattern(pattern, 40, 60, declarations, 3, 6);
                break;
            case PatternStyle.Percent50:
                AddDotPattern(pattern, 50, 100, declarations, 3, 6);
                break;
            // From Percent60 on, the dot size is 0 and only the spacing percent and tile change.
            case PatternStyle.Percent60:
                AddDotPattern(pattern, 0, 120, declarations, 3, 6);
                break;
            case PatternStyle.Percent70:
                AddDotPattern(pattern, 0, 140, declarations, 3, 6);
                break;
            case PatternStyle.Percent75:
                AddDotPattern(pattern, 0, 150, declarations, 4, 8);
                break;
            case PatternStyle.Percent80:
                AddDotPattern(pattern, 0, 160, declarations, 4, 8);
                break;
            case PatternStyle.Percent90:
                AddDotPattern(pattern, 0, 180, declarations, 4, 8);
                break;
            // Styles without a case are reduced to a plain back-color declaration.
            default:
                System.Drawing.Color backColor = pattern.BackColor.Color;
                declarations.Add(BackgroundColorValue.FromColor(PackedColor.FromArgb(backColor.R, backColor.G, backColor.B, backColor.A)));
                break;
        }
    }

    /// <summary>
    /// Draws line hatching as a gradient over the back color. When inverted is true, the line color
    /// and the back color swap. Every caller passes offset 0.
    /// </summary>
    private static void AddLinearPattern(IPatternFormat pattern, DeclarationCollection declarations, bool inverted, float offset, float tileSize, bool sized,
        int angle, int lineWidth, double period)
    {
        System.Drawing.Color lineColor = inverted ? pattern.BackColor.Color : pattern.ForeColor.Color;
        System.Drawing.Color backColor = inverted ? pattern.ForeColor.Color : pattern.BackColor.Color;

        PackedColor foreground = PackedColor.FromArgb(lineColor.R, lineColor.G, lineColor.B, lineColor.A);
        PackedColor defaultColor = PackedColor.NamedColors.Default;

        // Keys 1 to 4 only fix the order of the stops. With lineWidth 1 and period 2, the default
        // color runs to 1px and the line color runs from 1px to 2px.
        SortedList<float, OptionalLength> stops = new SortedList<float, OptionalLength>()
        {
            {1, OptionalLength.FromKeyword(defaultColor ) },
            {2, OptionalLength.FromKeywordAndLength( defaultColor, Length.FromValueWithUnit( lineWidth, Length.Unit.Pixel))},
            {3, OptionalLength.FromKeywordAndLength(foreground, Length.FromValueWithUnit( lineWidth, Length.Unit.Pixel))},
            {4, OptionalLength.FromKeywordAndLength(foreground, Length.FromValueWithUnit( period, Length.Unit.Pixel)) }
        };

        // This is the only gradient here built with a first argument of true; CreateLinearGradient
        // passes false.
        Angle cssAngle = Angle.FromInt(angle, Angle.Unit.Degree);
        BorderRadius gradient = BorderRadius.CreateFromList(true, cssAngle, stops);

        BackgroundStyle background = new BackgroundStyle();
        background.SetPosition(new BackgroundImageValue(gradient));
        background.GetPosition().GetImages().Add(gradient);
        background.SetSize(BackgroundColorValue.FromColor(PackedColor.FromArgb(backColor.R, backColor.G, backColor.B, backColor.A)));

        // The attachment is parsed from two resolved strings and then gets one extra layer,
        // holding the offset in points on both axes.
        background.SetAttachment(BackgroundPosition.ParsePair(StringResolver.GetString(-1069068612), StringResolver.GetString(-1069049735)));

        BackgroundPosition2 position = BackgroundPosition2.Create(BackgroundPosition2.HorizontalDirection.FromLeftToRight, Length.FromValueWithUnit(offset, Length.Unit.Point), BackgroundPosition2.VerticalDirection.FromTopToBottom, Length.FromValueWithUnit(offset, Length.Unit.Point));
        background.GetAttachment().GetLayers().Add(position);

        declarations.Add(background);

        // Only when sized is true does the background get a square tileSize-by-tileSize point
        // size, set after it was added to declarations.
        if (!sized) return;

        background.SetRepeat(BackgroundSize.Create(Length.FromValueWithUnit(tileSize, Length.Unit.Point), Length.FromValueWithUnit(tileSize, Length.Unit.Point)));
    }

    /// <summary>
    /// Draws a dot grid as a circular radial gradient, with the fore color up to dotSize percent
    /// and the default color at spacing percent. It is repeated in square tileSize-point tiles over
    /// the back color and shifted by offset points on both axes.
    /// </summary>
    private static void AddDotPattern(IPatternFormat pattern, float dotSize, float spacing, DeclarationCollection declarations, float offset, float tileSize)
    {
        System.Drawing.Color foreColor = pattern.ForeColor.Color;
        System.Drawing.Color backColor = pattern.BackColor.Color;

        OptionalLength dot = OptionalLength.FromKeywordAndLength(PackedColor.FromArgb(foreColor.R, foreColor.G, foreColor.B, foreColor.A), Length.FromValueWithUnit(dotSize, Length.Unit.Percent));
        OptionalLength gap = OptionalLength.FromKeywordAndLength(PackedColor.NamedColors.Default, Length.FromValueWithUnit(spacing, Length.Unit.Percent));

        RadialGradientShape gradient = RadialGradientShape.Create(false, RadialGradientShape.EndingShapeType.Circle, dot, gap);

        BackgroundStyle background = new BackgroundStyle();
        background.SetPosition(new BackgroundImageValue(gradient));
        background.GetPosition().GetImages().Add(gradient);
        background.SetRepeat(BackgroundSize.Create(Length.FromValueWithUnit(tileSize, Length.Unit.Point), Length.FromValueWithUnit(tileSize, Length.Unit.Point)));
        background.SetSize(BackgroundColorValue.FromColor(PackedColor.FromArgb(backColor.R, backColor.G, backColor.B, backColor.A)));

        background.SetAttachment(BackgroundPosition.ParsePair(StringResolver.GetString(-1069068612), StringResolver.GetString(-1069049735)));

        BackgroundPosition2 position = BackgroundPosition2.Create(BackgroundPosition2.HorizontalDirection.FromLeftToRight, Length.FromValueWithUnit(offset, Length.Unit.Point), BackgroundPosition2.VerticalDirection.FromTopToBottom, Length.FromValueWithUnit(offset, Length.Unit.Point));
        background.GetAttachment().GetLayers().Add(position);
        declarations.Add(background);
    }

    /// <summary>
    /// Returns null when the source yields no stops, so callers can skip empty gradients.
    /// </summary>
    private static BorderRadius CreateLinearGradient(IEnumerable source, Angle angle)
    {
        SortedList<float, OptionalLength> stops = CreateStops(source);

        return stops.Count > 0 ? BorderRadius.CreateFromList(false, angle, stops) : null;
    }

    /// <summary>
    /// Builds a circle sized to the farthest corner, centred according to the gradient direction.
    /// It returns null when there are no stops.
    /// </summary>
    private static RadialGradientShape CreateRadialGradient(IEnumerable source, GradientDirection direction)
    {
        SortedList<float, OptionalLength> stops = CreateStops(source);

        if (stops.Count < 1) return null;

        RadialGradientShape gradient = RadialGradientShape.Create(false, RadialGradientShape.EndingShapeType.Circle, stops);
        gradient.SetSizing(RadialGradientShape.Extent.FarthestCorner);

        // FromCenter centres at 50% 50%. The corner directions put the centre at (0%,100%),
        // (100%,0%) or (100%,100%). Any other direction uses BackgroundPosition2.Zero.
        switch (direction)
        {
            case GradientDirection.FromCenter:
                gradient.SetPosition(BackgroundPosition2.Create(BackgroundPosition2.HorizontalDirection.FromLeftToRight, Length.FromValueWithUnit(50, Length.Unit.Percent), BackgroundPosition2.VerticalDirection.FromTopToBottom, Length.FromValueWithUnit(50, Length.Unit.Percent)));
                break;
            case GradientDirection.FromCorner2:
                gradient.SetPosition(BackgroundPosition2.Create(BackgroundPosition2.HorizontalDirection.FromLeftToRight, Length.FromValueWithUnit(0, Length.Unit.Percent), BackgroundPosition2.VerticalDirection.FromTopToBottom, Length.FromValueWithUnit(100, Length.Unit.Percent)));
                break;
            case GradientDirection.FromCorner3:
                gradient.SetPosition(BackgroundPosition2.Create(BackgroundPosition2.HorizontalDirection.FromLeftToRight, Length.FromValueWithUnit(100, Length.Unit.Percent), BackgroundPosition2.VerticalDirection.FromTopToBottom, Length.FromValueWithUnit(0, Length.Unit.Percent)));
                break;
            case GradientDirection.FromCorner4:
                gradient.SetPosition(BackgroundPosition2.Create(BackgroundPosition2.HorizontalDirection.FromLeftToRight, Length.FromValueWithUnit(100, Length.Unit.Percent), BackgroundPosition2.VerticalDirection.FromTopToBottom, Length.FromValueWithUnit(100, Length.Unit.Percent)));
                break;
            default:
                gradient.SetPosition(BackgroundPosition2.Zero);
                break;
        }

        return gradient;
    }

    /// <summary>
    /// Turns each source stop into a color plus a percentage length keyed by its position, so the
    /// list comes back sorted by position. Positions are scaled by 100, so 0.25 becomes 25%.
    /// </summary>
    private static SortedList<float, OptionalLength> CreateStops(IEnumerable source)
    {
        SortedList<float, OptionalLength> stops = new SortedList<float, OptionalLength>();
        GradientStopSource stop;
        foreach (var item in source)
        {
            stop = new GradientStopSource(item);
            OptionalLength value;
            System.Drawing.Color color = stop.GetColor();
            value = OptionalLength.FromKeywordAndLength(PackedColor.FromArgb(color.R, color.G, color.B, color.A),
                Length.FromValueWithUnit(stop.GetPosition() * 100, Length.Unit.Percent));

            // SortedList rejects duplicate keys, so a stop whose position is already present gets
            // the next larger free float key. This keeps it just after the stops at that position,
            // and its CSS percentage still comes from its own position. For example, stops at 0,
            // 0.5 and 0.5 get keys 0, 0.5 and just above 0.5, and both 0.5 stops render at 50%.
            float key = stop.GetPosition();
            while (stops.ContainsKey(key)) key = BitConverter.ToSingle(BitConverter.GetBytes(BitConverter.ToInt32(BitConverter.GetBytes(key), 0) + 1), 0);
            stops.Add(key, value);
        }

        return stops;
    }

    /// <summary>
    /// Adds a cover-sized, non-repeating picture background. It does nothing when the image is null
    /// or its type cannot be loaded.
    /// </summary>
    private static void AddPicture(IPPImage image, IOptionList declarations)
    {
        if (image == null) return;
        RasterImageResourceBase resource = LoadImage(image, StringResolver.GetString(-1069181204));

        if (resource == null) return;

        // The same resolved string is used for both halves of the position pair.
        BackgroundStyle background = new BackgroundStyle(new BackgroundImageValue(resource),
            BackgroundPosition.ParsePair(StringResolver.GetString(-1069048349), StringResolver.GetString(-1069048349)),
            BackgroundSize.Cover,
            BackgroundRepeat.NoRepeatBoth, BackgroundColorValue.Specified);

        declarations.Contains2(background);
    }

    /// <summary>
    /// Sends a background that has only a color to Contains2.
    /// </summary>
    private static void AddColor(System.Drawing.Color color, IOptionList declarations)
    {
        BackgroundStyle background = new BackgroundStyle();
        background.SetSize(BackgroundColorValue.FromColor(PackedColor.FromArgb(color.R, color.G, color.B, color.A)));
        declarations.Contains2(background);
    }

    /// <summary>
    /// Wraps a slide image as a raster image resource holding its bytes as Base64. It returns null
    /// for a null image or for any MIME type other than the six handled.
    /// </summary>
    internal static RasterImageResourceBase LoadImage(IPPImage image, string name)
    {
        // An empty or null name is replaced with a new GUID string.
        if (string.IsNullOrEmpty(name)) name = Guid.NewGuid().ToString();

        if (image == null) return null;

        // The type is chosen from the image's MIME content type, not from its bytes.
        ImageType imageType = ImageType.ParseFromMime(image.ContentType);
        string data = Convert.ToBase64String(image.BinaryData);

        if (imageType == ImageType.Jpeg) return new JpegImage(name, data);
        if (imageType == ImageType.Png) return new PngImage(name, data);
        if (imageType == ImageType.Bmp) return new BmpImage(name, data);
        if (imageType == ImageType.Gif) return new GifImage(name, data);
        if (imageType == ImageType.Icon) return new IconImage(name, data);
        // A WMF is rendered to PNG in memory, and the result is returned as a PngImage under the
        // same name.
        if (imageType == ImageType.Wmf)
        {
            WmfImage metafile = new WmfImage(name, data);
            Stream stream = new MemoryStream();
            metafile.SaveToPng(stream);

            return new PngImage(name, stream);
        }

        return null;
    }

    private sealed partial class GradientSource
    {
        /// <summary>
        /// These hold the shape, angle, stops and direction that Load copies from whichever
        /// gradient interface the source implements.
        /// </summary>
        private GradientShape shape;
        private float angle;
        private ICollection stops;
        private GradientDirection direction;

        /// <summary>
        /// Tries the editable IGradientFormat first and falls back to IGradientFormatEffectiveData.
        /// If the source is neither, the fields keep their default values.
        /// </summary>
        public GradientSource(IFillParamSource source)
        {
            IGradientFormat format = source as IGradientFormat;
            if (format != null) { Load(format); return; }

            IGradientFormatEffectiveData effectiveData = source as IGradientFormatEffectiveData;

            if (effectiveData != null) Load(effectiveData);
        }

    }

    private sealed partial class GradientStopSource
    {
        private float position;
        private System.Drawing.Color color;

        /// <summary>
        /// Reads position and color from either stop interface, preferring IGradientStop. If the
        /// source is neither, the position stays 0 and the color stays default.
        /// </summary>
        public GradientStopSource(object source)
        {
            IGradientStop stop = source as IGradientStop;
            if (stop != null) { Load(stop); return; }

            IGradientStopEffectiveData effectiveData = source as IGradientStopEffectiveData;
            if (effectiveData != null) Load(effectiveData);
        }
    }

}
