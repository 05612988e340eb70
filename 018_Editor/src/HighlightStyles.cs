/*
 * Turns a font and color choice for each of six XML highlight kinds into a CSS rule and appends
 * that rule to a stylesheet. ApplyStyle first fills in a per-kind default color when the given one
 * is empty. It then builds the declarations from the supplied font through GetFontExpression. When
 * no font is given, it instead uses a lazily created per-kind collection holding a font family,
 * the color and an 11 pixel size. Each rule is keyed by an id selector whose text comes from
 * GetNodeKindLabel, so a kind's label and its rule stay paired.
 */
using System;
using System.Drawing;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

#pragma warning disable CS1591
internal static class HighlightStyles
{
    /// <summary>
    /// One declaration set per highlight kind, kept in static fields and so shared by every
    /// stylesheet built here. Each getter fills its field on the first call and returns that same
    /// instance on every later call.
    /// </summary>
    private static DeclarationCollection innerTextExpression;
    private static DeclarationCollection htmlComments;
    private static DeclarationCollection cDataExpression;
    private static DeclarationCollection xmlTagsExpression;
    private static DeclarationCollection attrNameExpression;
    private static DeclarationCollection attrValueExpression;

    /// <summary>
    /// Builds the inner-text defaults: a family from a resolved string with the generic default
    /// family, the color or black when it is empty, and a size of 11 pixels.
    /// </summary>
    private static DeclarationCollection GetInnerTextExpression(Color color)
    {
        if (innerTextExpression == null)
        {
            innerTextExpression = new DeclarationCollection
                              {
                                  new FontFamilyValue(StringResolver.Resolve(-1069170044), FontFamilyValue.GenericFamily.GetDefault()),
                                  color.IsEmpty ? new ColorValue(PackedColor.NamedColors.BasicColors.Black) : new ColorValue(color),
                                  FontSize.FromLength(Length.FromValueWithUnit(11, Length.Unit.Pixel))
                              };
        }

        return innerTextExpression;
    }

    /// <summary>
    /// Same shape as the inner-text set, but green is the fallback color and a different resolved
    /// family string is used.
    /// </summary>
    private static DeclarationCollection GetHtmlComments(Color color)
    {
        if (htmlComments == null)
        {
            htmlComments = new DeclarationCollection
                           {
                               new FontFamilyValue(StringResolver.Resolve(-1069170002), FontFamilyValue.GenericFamily.GetDefault()),
                               color.IsEmpty ? new ColorValue(PackedColor.NamedColors.BasicColors.Green) : new ColorValue(color),
                               FontSize.FromLength(Length.FromValueWithUnit(11, Length.Unit.Pixel))
                           };
        }

        return htmlComments;
    }

    /// <summary>
    /// CData and the three getters after it share one resolved family string, while inner text and
    /// comments each use their own. Coral is the empty-color fallback here.
    /// </summary>
    private static DeclarationCollection GetCData(Color color)
    {
        if (cDataExpression == null)
        {
            cDataExpression = new DeclarationCollection
                           {
                               new FontFamilyValue(StringResolver.Resolve(-1069169985), FontFamilyValue.GenericFamily.GetDefault()),
                               color.IsEmpty ? new ColorValue(System.Drawing.Color.Coral) : new ColorValue(color),
                               FontSize.FromLength(Length.FromValueWithUnit(11, Length.Unit.Pixel))
                           };
        }

        return cDataExpression;
    }

    /// <summary>
    /// An empty color falls back to RGB 163, 21, 21, the same value ApplyStyle substitutes for tags
    /// before it calls in.
    /// </summary>
    private static DeclarationCollection GetXmlTags(Color color)
    {
        if (xmlTagsExpression == null)
        {
            xmlTagsExpression = new DeclarationCollection
                           {
                               new FontFamilyValue(StringResolver.Resolve(-1069169985), FontFamilyValue.GenericFamily.GetDefault()),
                               color.IsEmpty ? new ColorValue(PackedColor.FromRgb(163, 21, 21)) : new ColorValue(color),
                               FontSize.FromLength(Length.FromValueWithUnit(11, Length.Unit.Pixel))
                           };
        }

        return xmlTagsExpression;
    }

    /// <summary>
    /// Red is the fallback for attribute names and blue for attribute values below; the family and
    /// size match the CData set.
    /// </summary>
    private static DeclarationCollection GetAttributeNames(Color color)
    {
        if (attrNameExpression == null)
        {
            attrNameExpression = new DeclarationCollection
                           {
                               new FontFamilyValue(StringResolver.Resolve(-1069169985), FontFamilyValue.GenericFamily.GetDefault()),
                               color.IsEmpty ? new ColorValue(PackedColor.NamedColors.BasicColors.Red) : new ColorValue(color),
                               FontSize.FromLength(Length.FromValueWithUnit(11, Length.Unit.Pixel))
                           };
        }

        return attrNameExpression;
    }

    private static DeclarationCollection GetAttributeValues(Color color)
    {
        if (attrValueExpression == null)
        {
            attrValueExpression = new DeclarationCollection
                          {
                              new FontFamilyValue(StringResolver.Resolve(-1069169985), FontFamilyValue.GenericFamily.GetDefault()),
                              color.IsEmpty ? new ColorValue(PackedColor.NamedColors.BasicColors.Blue) : new ColorValue(color),
                              FontSize.FromLength(Length.FromValueWithUnit(11, Length.Unit.Pixel))
                          };
        }

        return attrValueExpression;
    }

    /// <summary>
    /// Builds a fresh declaration set from a font object on every call, so weight, style,
    /// decoration, size, color and family follow that font. Weight and style entries are added only
    /// when the matching flag is set.
    /// </summary>
    private static DeclarationCollection GetFontExpression(System.Drawing.Font font, System.Drawing.Color color)
    {
        DeclarationCollection fontExpression = new DeclarationCollection();
        if (font.Bold)
        {
            fontExpression.Add(FontWeight.Bold);
        }

        if (font.Italic)
        {
            fontExpression.Add(FontStyle2.Normal);
        }

        // Underline and strikeout map to a single decoration value. Both set gives
        // UnderlineLineThrough, one alone gives Underline or LineThrough, and neither adds no
        // decoration entry at all.
        if (font.Underline && font.Strikeout)
        {
            fontExpression.Add(TextDecorationLine.UnderlineLineThrough);
        }
        else if (font.Underline && !font.Strikeout)
        {
            fontExpression.Add(TextDecorationLine.Underline);
        }
        else if (!font.Underline && font.Strikeout)
        {
            fontExpression.Add(TextDecorationLine.LineThrough);
        }

        // The size number is taken from SizeInPoints unchanged, so a 12 point font yields a length
        // value of 12.
        fontExpression.Add(FontSize.FromLength(Length.FromValueWithUnit(font.SizeInPoints, Length.Unit.Pixel)));
        // An empty color falls back to black here too, although ApplyStyle has already replaced it
        // with a per-kind default.
        if (color.IsEmpty)
        {
            fontExpression.Add(new ColorValue(System.Drawing.Color.Black));
        }
        else
        {
            fontExpression.Add(new ColorValue(color));
        }

        // Unlike the cached sets, the family comes only from the font's name, with no generic
        // family argument.
        fontExpression.Add(new FontFamilyValue(font.Name));

        return fontExpression;
    }

    /// <summary>
    /// Maps a highlight kind to the resolved text used as its id selector. Any value outside the
    /// six cases throws InvalidEnumArgumentException carrying the numeric value and the enum type.
    /// </summary>
    internal static string GetNodeKindLabel(XmlHighlightKind type)
    {
        switch (type)
        {
            case XmlHighlightKind.InnerText:
                return StringResolver.Resolve(-1069170103);
            case XmlHighlightKind.HtmlComments:
                return StringResolver.Resolve(-1069170087);
            case XmlHighlightKind.CData:
                return StringResolver.Resolve(-1069170066);
            case XmlHighlightKind.XmlTags:
                return StringResolver.Resolve(-1069170054);
            case XmlHighlightKind.AttributeNames:
                return StringResolver.Resolve(-1069170060);
            case XmlHighlightKind.AttributeValues:
                return StringResolver.Resolve(-1069170145);
            default:
                throw new System.ComponentModel.InvalidEnumArgumentException(StringResolver.Resolve(-1069170143), (int)type, type.GetType());
        }
    }

    /// <summary>
    /// Appends one rule for the given kind to the list returned by GetBlocks. A null font selects
    /// the cached default declarations, while a non-null font builds new ones through
    /// GetFontExpression.
    /// </summary>
    internal static void ApplyStyle(System.Drawing.Font font, System.Drawing.Color color, XmlHighlightKind type, CssStylesheet style)
    {
        switch (type)
        {
            case XmlHighlightKind.InnerText:
                // The defaults chosen in this switch (black, green, coral, RGB 163, 21, 21, red,
                // blue) mirror the getters' own fallbacks, so those getters always receive a
                // non-empty color from this method.
                color = color.IsEmpty ? System.Drawing.Color.Black : color;
                StyleBlock innerTextRule = new StyleBlock(
                    new IdSelector(GetNodeKindLabel(XmlHighlightKind.InnerText)), font != null ? GetFontExpression(font, color) : GetInnerTextExpression(color));
                style.GetBlocks().Add(innerTextRule);
                return;
            case XmlHighlightKind.HtmlComments:
                color = color.IsEmpty ? System.Drawing.Color.Green : color;
                StyleBlock comments = new StyleBlock(
                    new IdSelector(GetNodeKindLabel(XmlHighlightKind.HtmlComments)),
                    font != null ? GetFontExpression(font, color) : GetHtmlComments(color));
                style.GetBlocks().Add(comments);
                return;

            case XmlHighlightKind.CData:
                color = color.IsEmpty ? System.Drawing.Color.Coral : color;
                StyleBlock cdata = new StyleBlock(
                    new IdSelector(GetNodeKindLabel(XmlHighlightKind.CData)),
                    font != null ? GetFontExpression(font, color) : GetCData(color));
                style.GetBlocks().Add(cdata);
                return;
            case XmlHighlightKind.XmlTags:
                color = color.IsEmpty ? System.Drawing.Color.FromArgb(163, 21, 21) : color;
                StyleBlock xmlTags = new StyleBlock(
                    new IdSelector(GetNodeKindLabel(XmlHighlightKind.XmlTags)),
                    font != null ? GetFontExpression(font, color) : GetXmlTags(color));
                style.GetBlocks().Add(xmlTags);
                return;
            case XmlHighlightKind.AttributeNames:
                color = color.IsEmpty ? System.Drawing.Color.Red : color;
                StyleBlock attrNames = new StyleBlock(
                    new IdSelector(GetNodeKindLabel(XmlHighlightKind.AttributeNames)),
                    font != null ? GetFontExpression(font, color) : GetAttributeNames(color));
                style.GetBlocks().Add(attrNames);
                return;
            case XmlHighlightKind.AttributeValues:
                color = color.IsEmpty ? System.Drawing.Color.Blue : color;
                StyleBlock attrValues = new StyleBlock(
                    new IdSelector(GetNodeKindLabel(XmlHighlightKind.AttributeValues)),
                    font != null ? GetFontExpression(font, color) : GetAttributeValues(color));
                style.GetBlocks().Add(attrValues);
                return;
            // A kind outside the six cases throws InvalidOperationException with a message
            // formatted from the kind's name and number.
            default: throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069169205), type.ToString(), (int)type));
        }
    }
}
#pragma warning restore CS1591
