/*
 * Turns one presentation paragraph into an HTML element plus a CSS rule. ExportParagraph validates
 * its arguments and prepends an element with a generated class attribute to the parent. If the
 * paragraph has any format data, it builds declarations with BuildParagraphStyle, registers them
 * as a rule in the stylesheet, and hands the portions to TextFormatter. BuildParagraphStyle reads
 * the effective format and emits text-align, font-size, margins, text-indent and line-height,
 * treating NaN as unset.
 */
using System;

using Aspose.Slides;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

/// <summary>
/// Exports presentation paragraphs as HTML elements with CSS rules
/// </summary>
internal static class ParagraphCssExporter
{
    /// <summary>
    /// Adds an element for the paragraph to the parent and registers the paragraph's CSS rule
    /// </summary>
    /// <param name="paragraph">Paragraph</param>
    /// <param name="parent">Parent element</param>
    /// <param name="stylesheet">Stylesheet receiving the rule</param>
    internal static void ExportParagraph(IParagraph paragraph, Element3 parent, CssStylesheet stylesheet)
    {
        // Every argument is checked before anything is created, so a null argument leaves the
        // parent and stylesheet untouched.
        if (paragraph == null)
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069184737), StringResolver.Resolve(-1069181084));
        }

        if (parent == null)
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069184748), StringResolver.Resolve(-1069181779));
        }

        if (stylesheet == null)
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069184735), StringResolver.Resolve(-1069181854));
        }

        // The element and its class attribute are added before the early return, so even an empty
        // paragraph leaves an element in the parent, though it gets no rule.
        FlowOnlyElement element = parent.PrependElement(new FlowOnlyElement());
        string name = NameGenerator.GetFor(element);
        string className = string.Format(StringResolver.Resolve(-1069184706), name, StringResolver.Resolve(-1069184824));
        element.GetAttributes().Add(new CssClassList(string.Format(StringResolver.Resolve(-1069084268), name, className), false));
        // A paragraph with neither an end-paragraph format nor portions returns here; without this
        // check, Portions[0] below would fail on an empty collection.
        if (paragraph.EndParagraphPortionFormat == null && paragraph.Portions.Count == 0)
        {
            return;
        }

        IParagraphFormatEffectiveData effective = paragraph.ParagraphFormat.GetEffective();
        // The font height used for spacing comes from the end-paragraph format, or from the first
        // portion when that format is null.
        DeclarationCollection declarations = BuildParagraphStyle(effective, paragraph.EndParagraphPortionFormat ?? paragraph.Portions[0].PortionFormat);
        if (effective.RightToLeft)
        {
            element.GetAttributes().Insert(QuoteStyle.Verbatim);
        }

        // The rule is registered before the portions are exported, and the portions are handled
        // only on this path.
        stylesheet.Add(new StyleBlock(new IdSelector(className), declarations));
        TextFormatter.ApplyToPortions(paragraph.Portions, element, stylesheet);
    }

    /// <summary>
    /// Builds the CSS declarations of a paragraph
    /// </summary>
    /// <param name="format">Effective paragraph format</param>
    /// <param name="portionFormat">Portion format used for the font height</param>
    /// <returns>CSS declarations</returns>
    /// <exception cref="ArgumentOutOfRangeException">Thrown if the alignment is unknown</exception>
    internal static DeclarationCollection BuildParagraphStyle(IParagraphFormatEffectiveData format, IBasePortionFormat portionFormat)
    {
        DeclarationCollection declarations = new DeclarationCollection();
        // Only Left, Center, Right and Justify produce a text-align declaration; NotDefined,
        // JustifyLow and Distributed add nothing, and any other value throws.
        switch (format.Alignment)
        {
            case TextAlignment.NotDefined:
                break;
            case TextAlignment.Left:
                declarations.Contains2(TextAlign.Left);
                break;
            case TextAlignment.Center:
                declarations.Contains2(TextAlign.Center);
                break;
            case TextAlignment.Right:
                declarations.Contains2(TextAlign.Right);
                break;
            case TextAlignment.Justify:
                declarations.Contains2(TextAlign.Justify);
                break;
            case TextAlignment.JustifyLow:
                break;
            case TextAlignment.Distributed:
                break;
            default:
                throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069184808), StringResolver.Resolve(-1069184792));
        }

        // A positive SpaceBefore is read as a percentage of the font height: 50 with a 20pt font
        // gives font-size 20pt and margin-top 10pt.
        if (format.SpaceBefore > 0f)
        {
            float fontHeight;
            // A NaN portion font height falls back to the paragraph's default portion format.
            if (portionFormat != null && !float.IsNaN(portionFormat.FontHeight))
            {
                fontHeight = portionFormat.FontHeight;
            }
            else
            {
                fontHeight = format.DefaultPortionFormat.FontHeight;
            }

            declarations.Contains2(FontSize.FromLength(Length.FromValueWithUnit(fontHeight, Length.Unit.Pt)));
            declarations.Contains2(MarginTop.FromLength(Length.FromValueWithUnit(format.SpaceBefore * fontHeight / 100f, Length.Unit.Pt)));
        }
        else if (!float.IsNaN(format.SpaceBefore))
        {
            declarations.Contains2(MarginTop.FromLength(Length.FromValueWithUnit(format.SpaceBefore * -1f, Length.Unit.Pt)));
        }

        // SpaceAfter follows the same rules as SpaceBefore but sets the bottom margin; when both
        // spacings are positive, font-size is passed to Contains2 twice.
        if (format.SpaceAfter > 0f)
        {
            float fontHeight;
            if (portionFormat != null && !float.IsNaN(portionFormat.FontHeight))
            {
                fontHeight = portionFormat.FontHeight;
            }
            else
            {
                fontHeight = format.DefaultPortionFormat.FontHeight;
            }

            declarations.Contains2(FontSize.FromLength(Length.FromValueWithUnit(fontHeight, Length.Unit.Pt)));
            declarations.Contains2(MarginBottomValue.FromLength(Length.FromValueWithUnit(format.SpaceAfter * fontHeight / 100f, Length.Unit.Pt)));
        }
        else if (!float.IsNaN(format.SpaceAfter))
        {
            declarations.Contains2(MarginBottomValue.FromLength(Length.FromValueWithUnit(format.SpaceAfter * -1f, Length.Unit.Pt)));
        }

        // Right margin, left margin and indent are copied as points, and each is skipped when NaN.
        if (!float.IsNaN(format.MarginRight))
        {
            declarations.Contains2(MarginRightValue.FromLength(Length.FromValueWithUnit(format.MarginRight, Length.Unit.Pt)));
        }

        if (!float.IsNaN(format.MarginLeft))
        {
            declarations.Contains2(MarginLeft.FromLength(Length.FromValueWithUnit(format.MarginLeft, Length.Unit.Pt)));
        }

        if (!float.IsNaN(format.Indent))
        {
            declarations.Contains2(TextIndent.FromLength(Length.FromValueWithUnit(format.Indent, Length.Unit.Pt)));
        }

        if (!float.IsNaN(format.SpaceWithin))
        {
            LineHeightValue lineHeight;
            // A non-negative SpaceWithin becomes a unitless line-height multiplier, so 150 gives
            // 1.5, while a negative one is negated into points, so -18 gives 18pt.
            if (!(format.SpaceWithin < 0f))
            {
                lineHeight = LineHeightValue.FromLength(Length.FromValueWithUnit(format.SpaceWithin / 100f, Length.Unit.None));
            }
            else
            {
                lineHeight = LineHeightValue.FromLength(Length.FromValueWithUnit(format.SpaceWithin * -1f, Length.Unit.Pt));
            }

            declarations.Contains2(lineHeight);
        }

        return declarations;
    }
}
