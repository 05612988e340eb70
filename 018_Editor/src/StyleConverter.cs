using System;

using ZenbeMex;

/// <summary>
/// Wordprocessing style converters.
/// </summary>
internal static class StyleConverter
{
    /// <summary>
    /// Converts document default style and saves it to CSS.
    /// </summary>
    /// <param name="style">Document default style.</param>
    /// <param name="isExport">Is conversion for export.</param>
    /// <returns>CSS rules.</returns>
    internal static StyleBlock ConvertStyle(Style style, bool isExport)
    {
        if (style == null)
        {
            throw new ArgumentNullException(nameof(style), "Style must not be null");
        }

        // The selector is an id named after the style identifier enum value.
        var css = style.StyleIdentifier.ToString();
        var rule = new DeclarationCollection();
        AppendStyleProperties(style, rule, isExport);

        return new StyleBlock(SelectorGroup.FromSimple(new IdSelector(css)), rule);
    }

    /// <summary>
    /// Converts document default style and saves it to CSS.
    /// </summary>
    /// <param name="style">Document default style.</param>
    /// <param name="container">Container to save result to.</param>
    /// <param name="isExport">Is conversion for export.</param>
    internal static void AppendStyleProperties(Style style, DeclarationCollection container, bool isExport)
    {
        if (style == null)
        {
            throw new ArgumentNullException(nameof(style), "Style must not be null");
        }

        if (container == null)
        {
            throw new ArgumentNullException(nameof(container), "Container must not be null");
        }

        // Emphasis only produces a normal font style, and its paragraph and font settings are
        // ignored.
        if (style.StyleIdentifier == StyleIdentifier.Emphasis)
        {
            container.Add(FontStyle2.Normal);
            return;
        }

        if (style.ParagraphFormat != null)
        {
            // Paragraph declarations are added before run declarations, so a later duplicate
            // property from the font wins if the container keeps the last value.
            ParagraphConverter.AddParagraphStyles(style.ParagraphFormat, container, true, isExport);
        }

        if (style.Font != null)
        {
            CssStyleConverter.BuildRunStyles(style.Font, container);
        }
    }
}
