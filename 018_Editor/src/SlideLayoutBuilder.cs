/*
 * Turns a presentation slide into a markup fragment plus style blocks. BuildSlide checks its
 * arguments and creates the slide's container fragment with class, orientation and layout-type
 * attributes. It also adds a style block that sizes the container to the slide in points, with
 * margins, a border and a shadow. Layers are then built in order: the master only when the layout
 * shows master shapes, then the layout, then the slide itself, with formatting portions joined
 * just before the slide layer. Each layer gets its own fragment, a background style, absolute
 * positioning with a z-index taken from its context, and its shapes.
 */
using System;
using Aspose.Slides;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal static class SlideLayoutBuilder
{
    /// <summary>
    /// Builds the markup and the styles of a slide.
    /// </summary>
    /// <param name="psComponent">Slide of a presentation.</param>
    /// <returns>The fragment that holds the slide.</returns>
    internal static FragmentElement BuildSlide(
        ISlide psComponent,
        CssStylesheet outputSlideLayer,
        HtmlCssDocument context)
    {
        // The null checks run in the order slide, context, style sheet, so the first missing
        // argument decides which exception is thrown.
        if (psComponent == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069184403), StringResolver.bsm(-1069181084));
        }

        if (context == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069184390), StringResolver.bsm(-1069181779));
        }

        if (outputSlideLayer == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069184393), StringResolver.bsm(-1069181854));
        }

        // The slide size read from this presentation sizes both the container here and every layer
        // in BuildLayer.
        IPresentation p = psComponent.Presentation;

        FragmentElement fragment = context.GetStyleFactory().PrependElement(new FragmentElement());

        // The same resolved text names the class here and the id selector of the container's style
        // block below.
        fragment.GetAttributes().Add(new CssClassList(StringResolver.bsm(-1069182765), false));
        fragment.GetAttributes().epy(TextValue.FromPlaceholder(SlideOrientationConverter.ToText(p.SlideSize.Orientation)));
        fragment.GetAttributes().epy(TextValue.FromEmpty((int)psComponent.LayoutSlide.LayoutType));

        DeclarationCollection workingElement = new DeclarationCollection(PositionKeyword.Relative);
        // Width and height are taken as point values; for example, a 720 by 540 slide yields 720pt
        // by 540pt.
        workingElement.Contains2(CssWidth.FromLength(Length.FromValueWithUnit(p.SlideSize.Size.Width, Length.Unit.Pt)));
        workingElement.Contains2(Height.FromLength(Length.FromValueWithUnit(p.SlideSize.Size.Height, Length.Unit.Pt)));
        workingElement.Contains2(new MarginStyle(MarginTop.FromLength(Length.FromValueWithUnit(10, Length.Unit.Pt)), MarginRightValue.Auto, MarginBottomValue.FromLength(Length.UnitlessZero), MarginLeft.ebh));
        workingElement.Contains2(new BorderValue(BorderStyle.FromStyle(BorderStyle2.Solid), BorderWidth.FromLength(Length.FromValueWithUnit(1, Length.Unit.Pt)), BorderColor.FromColorValue(PackedColor.FromRgb(0xd3, 0xd3, 0xd3))));

        var border = LengthBox.Create(
            false,
            Length.UnitlessZero,
            Length.UnitlessZero,
            Length.FromValueWithUnit(5, Length.Unit.Px),
            Length.FromValueWithUnit(5, Length.Unit.Px),
            PackedColor.FromArgb(0, 0, 0, 0x1a));

        workingElement.Contains2(new BoxShadow(border));

        outputSlideLayer.Add(new StyleBlock(
            new IdSelector(StringResolver.bsm(-1069182765)),
            workingElement));

        // Draw shapes hierarchically
        if (psComponent.LayoutSlide.ShowMasterShapes)
        {
            // The master that the slide's layout belongs to is used.
            BuildLayer(psComponent.LayoutSlide.MasterSlide, fragment, outputSlideLayer, PresentationContext.Master);
        }

        BuildLayer(psComponent.LayoutSlide, fragment, outputSlideLayer, PresentationContext.Layout);

        // Merges adjacent text portions with identical formatting in the source slide itself; this
        // runs after the master and layout layers are built and before the slide's own layer.
        psComponent.JoinPortionsWithSameFormatting();

        BuildLayer(psComponent, fragment, outputSlideLayer, PresentationContext.Slide);

        return fragment;
    }

    /// <summary>
    /// Builds the background, the placement and the shapes of one layer.
    /// </summary>
    /// <param name="slide">Slide, layout or master of a presentation.</param>
    /// <param name="parentElement">Element that receives the layer.</param>
    /// <param name="outputSlideLayer">Style sheet that receives the styles.</param>
    /// <param name="reason">Kind of the layer.</param>
    private static void BuildLayer(
        IBaseSlide slide,
        Element3 parentElement,
        CssStylesheet outputSlideLayer,
        PresentationContext reason)
    {
        // Each layer sits in its own fragment under the given parent element.
        var fragment = parentElement.PrependElement(new FragmentElement());

        string classValue;
        switch (reason)
        {
            case PresentationContext.Slide:
                classValue = StringResolver.bsm(-1069184500);
                break;
            case PresentationContext.Layout:
                classValue = StringResolver.bsm(-1069179837);
                break;
            case PresentationContext.Master:
                classValue = StringResolver.bsm(-1069179714);
                break;
            default:
                // Unknown contexts fall back to the slide class, just as GetLayerName falls back
                // to the slide name.
                classValue = StringResolver.bsm(-1069184500);
                break;
        }
        fragment.GetAttributes().iky().ggt(new CssClassList(classValue, false));
        // This relies on the enum's numeric order: contexts below Slide get the extra attribute,
        // and the z-index below follows the same order.
        if (reason < PresentationContext.Slide)
        {
            fragment.GetAttributes().epy(StringResolver.bsm(-1069184496), StringResolver.bsm(-1069102675));
        }

        var sectionId = GetLayerName(reason);
        var background = FillConverter.ConvertBackground(slide.Background, fragment);
        // The background block is keyed by the layer name, while the sizing block below is keyed
        // by the class text.
        outputSlideLayer.Add(new StyleBlock(new IdSelector(sectionId), background));
        fragment.GetAttributes().iky().ggu(sectionId);

        var divInfo = new DeclarationCollection(PositionKeyword.Absolute);
        // The z-index is the context's numeric value, so layers stack in the enum's order rather
        // than in build order.
        divInfo.Contains2(ZIndex.FromNumber((int)reason));

        divInfo.Contains2(CssWidth.FromLength(Length.FromValueWithUnit(slide.Presentation.SlideSize.Size.Width, Length.Unit.Pt)));
        divInfo.Contains2(Height.FromLength(Length.FromValueWithUnit(slide.Presentation.SlideSize.Size.Height, Length.Unit.Pt)));

        outputSlideLayer.Add(new StyleBlock(new IdSelector(classValue), divInfo));

        // Shapes are written last, into the layer fragment and the same style sheet.
        TextFormatter.att(slide.Shapes, fragment, outputSlideLayer, reason);
    }

    internal static string GetLayerName(PresentationContext reason)
    {
        // Any context other than the three listed returns the slide's layer name.
        switch (reason)
        {
            case PresentationContext.Slide:
                return StringResolver.bsm(-1069184454);
            case PresentationContext.Layout:
                return StringResolver.bsm(-1069179709);
            case PresentationContext.Master:
                return StringResolver.bsm(-1069183550);
            default:
                return StringResolver.bsm(-1069184454);
        }
    }
}
