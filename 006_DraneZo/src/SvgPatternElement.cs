using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Pattern element handler; works out the tile rectangle from the x, y, width and height attributes
/// under the pattern unit type.
/// </summary>
internal sealed class SvgPatternElement : ElementHandlerBase<SvgPatternElement2>, IRenderContext2, IRenderer3
{
    protected override DocumentNode2 CreateDocument()
    {
        return DocumentNode2.Pattern;
    }

    public override DocumentNode2 Descriptor()
    {
        return DocumentNode2.Pattern;
    }

    /// <summary>
    /// Maps each attribute name to its value on the element; the keys must match the names the
    /// getters below resolve.
    /// </summary>
    protected override Dictionary<string, Func<SvgPatternElement2, FlaggedDisposable>> CreateAttributeGetters()
    {
        var dictionary = new Dictionary<string, Func<SvgPatternElement2, FlaggedDisposable>>();
        dictionary.Add(StringDecoder2.GetString(1580719855), element => element.X);
        dictionary.Add(StringDecoder2.GetString(1580719866), element => element.Y);
        dictionary.Add(StringDecoder2.GetString(1580724628), element => element.Width);
        dictionary.Add(StringDecoder2.GetString(1580725828), element => element.Height);
        dictionary.Add(StringDecoder2.GetString(1580391376), element => element.ViewBox);
        dictionary.Add(StringDecoder2.GetString(1580391755), element => element.PreserveAspectRatio);
        dictionary.Add(StringDecoder2.GetString(1580344252), element => element.PatternTransform);
        dictionary.Add(StringDecoder2.GetString(1580344201), element => element.PatternUnits);
        dictionary.Add(StringDecoder2.GetString(1580344218), element => element.PatternContentUnits);
        return dictionary;
    }

    /// <summary>
    /// Unit type 2 scales every value by the fallback bounds; unit type 1 keeps absolute values
    /// except percentages. Any other unit type gives an empty rectangle.
    /// </summary>
    public RectangleF ResolveBounds(Canvas canvas)
    {
        var result = default(RectangleF);
        var rectangleF = canvas.GetFallbackBounds();
        if (GetUnitType() == 2)
        {
            // Percent values (unit type 2) are divided by 100 and scaled by the bounds width;
            // others are converted and then used as a fraction of the width. Example: 50 percent
            // of width 200 gives 100.
            result.X = GetXLength().UnitType == 2
                ? GetXLength().Value / 100f * rectangleF.Width
                : (float)CssValueConverter.ConvertUnit(GetXLength()).ToUnit(TagKind.Option15) * rectangleF.Width;

            // Y scales by the bounds height, not width, in both branches.
            result.Y = GetYLength().UnitType == 2
                ? GetYLength().Value / 100f * rectangleF.Height
                : (float)CssValueConverter.ConvertUnit(GetYLength()).ToUnit(TagKind.Option15) * rectangleF.Height;

            result.Width = GetWidthLength().UnitType == 2
                ? GetWidthLength().Value / 100f * rectangleF.Width
                : (float)CssValueConverter.ConvertUnit(GetWidthLength()).ToUnit(TagKind.Option15) * rectangleF.Width;

            result.Height = GetHeightLength().UnitType == 2
                ? GetHeightLength().Value / 100f * rectangleF.Height
                : (float)CssValueConverter.ConvertUnit(GetHeightLength()).ToUnit(TagKind.Option15) * rectangleF.Height;
        }
        else if (GetUnitType() == 1)
        {
            // Here only percentages depend on the fallback bounds; other units are converted to an
            // absolute value.
            result.X = GetXLength().UnitType == 2
                ? GetXLength().Value / 100f * rectangleF.Width
                : (float)CssValueConverter.ConvertUnit(GetXLength()).ToUnit(TagKind.Option15);

            result.Y = GetYLength().UnitType == 2
                ? GetYLength().Value / 100f * rectangleF.Height
                : (float)CssValueConverter.ConvertUnit(GetYLength()).ToUnit(TagKind.Option15);

            result.Width = GetWidthLength().UnitType == 2
                ? GetWidthLength().Value / 100f * rectangleF.Width
                : (float)CssValueConverter.ConvertUnit(GetWidthLength()).ToUnit(TagKind.Option15);

            result.Height = GetHeightLength().UnitType == 2
                ? GetHeightLength().Value / 100f * rectangleF.Height
                : (float)CssValueConverter.ConvertUnit(GetHeightLength()).ToUnit(TagKind.Option15);
        }

        return result;
    }

    /// <summary>
    /// Checks the declared value, while GetViewBoxValue reads the animated value of the same
    /// attribute.
    /// </summary>
    public bool HasViewBox()
    {
        return this.ResolveValue<MappingState>(StringDecoder2.GetString(1580391376)) != null;
    }

    public SvgRectangle GetViewBoxValue()
    {
        return this.ResolveHandler<MappingState>(StringDecoder2.GetString(1580391376)).AnimVal;
    }

    internal LengthValue GetXLength()
    {
        return this.ResolveHandler<LengthBinder>(StringDecoder2.GetString(1580719855)).AnimVal;
    }

    internal LengthValue GetYLength()
    {
        return this.ResolveHandler<LengthBinder>(StringDecoder2.GetString(1580719866)).AnimVal;
    }

    internal LengthValue GetWidthLength()
    {
        return this.ResolveHandler<LengthBinder>(StringDecoder2.GetString(1580724628)).AnimVal;
    }

    internal LengthValue GetHeightLength()
    {
        return this.ResolveHandler<LengthBinder>(StringDecoder2.GetString(1580725828)).AnimVal;
    }

    internal SvgRectangle GetViewBoxAnim()
    {
        return this.ResolveHandler<MappingState>(StringDecoder2.GetString(1580391376)).AnimVal;
    }

    public SvgAspectRatio GetAspectRatio()
    {
        return this.ResolveHandler<AnimatedPreserveAspectRatio>(StringDecoder2.GetString(1580391755)).AnimVal;
    }

    internal TransformList GetPatternTransform()
    {
        return this.ResolveHandler<CombinedMap>(StringDecoder2.GetString(1580344252)).AnimVal;
    }

    /// <summary>
    /// Selects the scaling branch in ResolveBounds.
    /// </summary>
    internal ushort GetUnitType()
    {
        return this.ResolveHandler<BlendMode5>(StringDecoder2.GetString(1580344201)).AnimVal;
    }

    public ushort GetContentUnitType()
    {
        return this.ResolveHandler<BlendMode5>(StringDecoder2.GetString(1580344218)).AnimVal;
    }
}
