/*
 * Turns one slide text portion into document elements and CSS rules. ApplyFormatting and
 * ApplyHyperlinkFormat validate their arguments and both end in ConvertPortion; the hyperlink path
 * first wraps the output in a ButtonElement2 labelled with the link's external URL. ConvertPortion
 * splits the text into runs of ordinary characters, symbol-font private-use characters and
 * vertical tabs. It then builds one declaration set from the effective formatting, adds elements
 * under the parent and adds id-keyed style blocks to the shared stylesheet. CheckPortions and
 * AsNonEmptyPortion add a non-breaking space when input is empty.
 */
using Aspose.Slides;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

internal static class PortionConverter
{
    /// <summary>
    /// Run categories used by ConvertPortion. Their byte values appear in its error messages.
    /// </summary>
    private enum TextSegmentKind : byte
    {
        Usual = 0,
        Wingding = 1,
        VerticalTab = 2
    }

    internal static void ApplyFormatting(IPortion portion, IPortionFormatEffectiveData format, Element3 parent, CssStylesheet stylesheet)
    {
        // Portion, parent and stylesheet are checked here; format is passed on unchecked.
        if (portion == null)
        {
            throw new ArgumentNullException(StringResolver.Get(-1069185012), StringResolver.Get(-1069181084));
        }
        if (parent == null)
        {
            throw new ArgumentNullException(StringResolver.Get(-1069184999), StringResolver.Get(-1069181779));
        }
        if (stylesheet == null)
        {
            throw new ArgumentNullException(StringResolver.Get(-1069185002), StringResolver.Get(-1069181854));
        }
        ConvertPortion(portion, format, parent, stylesheet);
    }

    internal static bool CheckPortions(IPortionCollection portions, Element3 parent)
    {
        // A non-empty collection returns true and adds nothing. An empty one adds a non-breaking
        // space to the parent and returns false.
        if (portions.Count != 0)
        {
            return true;
        }
        _ = parent.PrependElement(new TextElement2('\u00A0'.ToString()));
        return false;
    }

    internal static IPortion AsNonEmptyPortion(object value, Element3 parent)
    {
        // The direct cast throws for a non-null value of another type; null returns null.
        IPortion portion = (IPortion)value;
        if (portion == null)
        {
            return null;
        }
        // Null or empty text adds a non-breaking space to the parent and yields null, so callers
        // only receive portions that have text.
        if (string.IsNullOrEmpty(portion.Text))
        {
            _ = parent.PrependElement(new TextElement2('\u00A0'.ToString()));
        }
        if (!string.IsNullOrEmpty(portion.Text))
        {
            return portion;
        }
        return null;
    }

    internal static void ApplyHyperlinkFormat(IPortion portion, IPortionFormatEffectiveData format, Element3 parent, CssStylesheet stylesheet)
    {
        if (portion == null)
        {
            throw new ArgumentNullException(StringResolver.Get(-1069184989), StringResolver.Get(-1069181084));
        }
        if (parent == null)
        {
            throw new ArgumentNullException(StringResolver.Get(-1069184968), StringResolver.Get(-1069181779));
        }
        if (stylesheet == null)
        {
            throw new ArgumentNullException(StringResolver.Get(-1069184971), StringResolver.Get(-1069181854));
        }
        // Without a click hyperlink nothing is emitted at all, not even the plain text.
        if (format.HyperlinkClick == null)
        {
            return;
        }
        // The button is added through PrependElement, and the converted content goes under it
        // instead of under the parent.
        ButtonElement2 link = parent.PrependElement(new ButtonElement2());
        link.Label(format.HyperlinkClick.ExternalUrl);
        ConvertPortion(portion, format, link, stylesheet);
    }

    private static void ConvertPortion(IPortion portion, IBasePortionFormatEffectiveData format, Element3 parent, CssStylesheet stylesheet)
    {
        // currentKind, start and length describe the run being built. A run is stored only when a
        // character of another kind arrives, and once more after the loop.
        TextSegmentKind currentKind = TextSegmentKind.Usual;
        var segments = new Dictionary<TextSpan, TextSegmentKind>();
        // Private-use characters count as symbols only when the symbol font's name equals the
        // resolved string under ordinal comparison.
        bool usesSymbolFont = string.Equals(StringResolver.Get(-1069181966), format.SymbolFont.FontName, StringComparison.Ordinal);
        int start = 0;
        int length = 0;
        for (int i = 0; i < portion.Text.Length; i++)
        {
            char c = portion.Text[i];
            bool isVerticalTab = c == '\v';
            var isSymbol = char.GetUnicodeCategory(c) == UnicodeCategory.PrivateUse && usesSymbolFont;
            if (isVerticalTab && isSymbol)
            {
                throw new InvalidOperationException(string.Format(StringResolver.Get(-1069184062), c, (int)c));
            }
            // Example: 'ab\vc' with no symbols gives Usual (0,2), VerticalTab (2,1) and Usual
            // (3,1).
            TextSegmentKind kind = isVerticalTab ? TextSegmentKind.VerticalTab : isSymbol ? TextSegmentKind.Wingding : TextSegmentKind.Usual;
            // Index 0 always opens a new run. Each case below repeats the same logic for its kind:
            // extend the run while the kind continues, or store it and open a new one.
            switch (kind)
            {
                case TextSegmentKind.Wingding:
                    {
                        if (i == 0)
                        {
                            currentKind = TextSegmentKind.Wingding;
                            start = 0;
                            length = 1;
                        }
                        else if (currentKind == TextSegmentKind.Wingding)
                        {
                            length++;
                        }
                        else
                        {
                            TextSpan key2 = TextSpan.Create(portion.Text, start, length);
                            segments.Add(key2, currentKind);
                            start = i;
                            length = 1;
                            currentKind = TextSegmentKind.Wingding;
                        }
                        break;
                    }
                case TextSegmentKind.VerticalTab:
                    {
                        if (i == 0)
                        {
                            currentKind = TextSegmentKind.VerticalTab;
                            start = 0;
                            length = 1;
                        }
                        else if (currentKind == TextSegmentKind.VerticalTab)
                        {
                            length++;
                        }
                        else
                        {
                            TextSpan key3 = TextSpan.Create(portion.Text, start, length);
                            segments.Add(key3, currentKind);
                            start = i;
                            length = 1;
                            currentKind = TextSegmentKind.VerticalTab;
                        }
                        break;
                    }
                case TextSegmentKind.Usual:
                    {
                        if (i == 0)
                        {
                            currentKind = TextSegmentKind.Usual;
                            start = 0;
                            length = 1;
                        }
                        else if (currentKind == TextSegmentKind.Usual)
                        {
                            length++;
                        }
                        else
                        {
                            TextSpan key4 = TextSpan.Create(portion.Text, start, length);
                            segments.Add(key4, currentKind);
                            start = i;
                            length = 1;
                            currentKind = TextSegmentKind.Usual;
                        }
                        break;
                    }
                default:
                    throw new InvalidOperationException(string.Format(StringResolver.Get(-1069184229), kind, (byte)kind));
            }
        }
        // The open run is always stored. For empty text the loop never runs, which gives one
        // zero-length Usual span.
        var key5 = TextSpan.Create(portion.Text, start, length);
        segments.Add(key5, currentKind);
        if (segments.Count == 0)
        {
            throw new InvalidOperationException(StringResolver.Get(-1069184295));
        }
        // One declaration set is built from the effective format and shared by the rules below. It
        // holds the font family, letter spacing in points, weight, style, decorations, size,
        // capitalization and a solid fill color.
        var declarations = new DeclarationCollection(new FontFamilyValue(format.LatinFont.FontName));
        declarations.Contains2(LetterSpacing.FromLength(Length.FromValueWithUnit(format.Spacing, Length.Unit.Pt)));
        declarations.Contains2(format.FontBold ? FontWeight.Bold : FontWeight.Normal);
        declarations.Contains2(format.FontItalic ? FontStyle2.Normal : FontStyle2.Initial);
        if (format.StrikethroughType == TextStrikethroughType.Single)
        {
            declarations.Contains2(TextDecorationLine.LineThrough);
        }
        if (format.FontUnderline == TextUnderlineType.Single)
        {
            declarations.Contains2(TextDecorationLine.Underline);
        }
        // With no escapement, the font height sets the size. Otherwise KerningMinimalSize sets it,
        // and the sign of the escapement picks super or sub alignment.
        if (format.Escapement == 0f)
        {
            declarations.Contains2(FontSize.FromLength(Length.FromValueWithUnit(format.FontHeight, Length.Unit.Pt)));
        }
        else
        {
            declarations.Contains2(FontSize.FromLength(Length.FromValueWithUnit(format.KerningMinimalSize, Length.Unit.Pt)));
            if (format.Escapement > 0f)
            {
                declarations.Contains2(VerticalAlignValue.Super);
            }
            if (format.Escapement < 0f)
            {
                declarations.Contains2(VerticalAlignValue.Sub);
            }
        }
        switch (format.TextCapType)
        {
            case TextCapType.Small:
                declarations.Contains2(TextTransform.Lowercase);
                break;
            case TextCapType.All:
                declarations.Contains2(TextTransform.Uppercase);
                break;
        }
        // Only solid fills add a color; other fill types leave the color unset.
        switch (format.FillFormat.FillType)
        {
            case FillType.Solid:
                declarations.Contains2(new ColorValue(format.FillFormat.SolidFillColor));
                break;
        }
        // A single run needs no wrapper element.
        if (segments.Count == 1)
        {
            var keyValuePair = segments.First();
            TextSegmentKind value = keyValuePair.Value;
            if (value == TextSegmentKind.Usual)
            {
                TextElement2 textElement = parent.PrependElement(new TextElement2(segments.First().Key.Value()));
                // The id from NameGenerator is set on the element and reused as the selector, so
                // the rule applies to exactly this element.
                string text = NameGenerator.CreateId(textElement);
                IdSelector node = new IdSelector(text);
                var idAttribute = textElement.GetAttributes().GetId();
                idAttribute.SetValue(text);
                StyleBlock item = new StyleBlock(node, declarations);
                stylesheet.Add(item);
            }
            else if (value == TextSegmentKind.Wingding)
            {
                TextElement2 textElement2 = parent.PrependElement(new TextElement2(segments.First().Key.Value()));
                var text2 = NameGenerator.CreateId(textElement2);
                var node2 = new IdSelector(text2);
                var idAttribute2 = textElement2.GetAttributes().GetId();
                idAttribute2.SetValue(text2);
                // A single symbol run adds the symbol font's family to the shared declarations
                // before the block is built.
                declarations.Contains2(new FontFamilyValue(format.SymbolFont.FontName));
                var item2 = new StyleBlock(node2, declarations);
                stylesheet.Add(item2);
            }
            else
            {
                // A single vertical-tab run emits one FlowElement per tab and adds no style block.
                if (value != TextSegmentKind.VerticalTab)
                {
                    throw new InvalidOperationException(string.Format(StringResolver.Get(-1069184229), value, (byte)value));
                }
                for (var i = 1; i <= segments.First().Key.Count(); i++)
                {
                    _ = parent.PrependElement(new FlowElement());
                }
            }
            return;
        }
        // Mixed runs go under one wrapper element that carries the shared declarations through its
        // id. Each run becomes a child of this wrapper.
        var container = parent.PrependElement(new TextElement2());
        var text3 = NameGenerator.CreateId(container);
        var node3 = new IdSelector(text3);
        var idAttribute3 = container.GetAttributes().GetId();
        idAttribute3.SetValue(text3);
        var item3 = new StyleBlock(node3, declarations);
        stylesheet.Add(item3);
        foreach (var segment in segments)
        {
            switch (segment.Value)
            {
                case TextSegmentKind.Usual:
                    // Plain runs get no id and no rule of their own.
                    _ = container.PrependElement(new TextElement2(segment.Key.Value()));
                    break;
                case TextSegmentKind.Wingding:
                    {
                        // A symbol run gets its own id and a rule that sets only the symbol font
                        // family. Its selector is formatted from the wrapper's tag and id and the
                        // child's tag and id.
                        TextElement2 symbolElement = container.PrependElement(new TextElement2(segment.Key.Value()));
                        string text4 = NameGenerator.CreateId(symbolElement);
                        var idAttribute4 = symbolElement.GetAttributes().GetId();
                        idAttribute4.SetValue(text4);
                        var item5 = new StyleBlock(SelectorParser.Parse(string.Format(StringResolver.Get(-1069184369), new object[4]
                        {
                            container.GetTagName(),
                            text3,
                            symbolElement.GetTagName(),
                            text4
                        })), new DeclarationCollection(new FontFamilyValue(format.SymbolFont.FontName)));
                        stylesheet.Add(item5);
                        break;
                    }
                case TextSegmentKind.VerticalTab:
                    // Each tab in the run becomes one FlowElement.
                    for (var j = 1; j <= segment.Key.Count(); j++)
                    {
                        _ = container.PrependElement(new FlowElement());
                    }
                    break;
                default:
                    throw new InvalidOperationException(string.Format(StringResolver.Get(-1069184229), segment.Value, (byte)segment.Value));
            }
        }
    }
}
