/*
 * Converts a document run font into CSS declarations, and a shading into background declarations.
 * AppendFontStyles walks the font's properties in a fixed order: family, size and vertical
 * position, weight, style, case, color, highlight and shading, decorations, letter spacing,
 * borders and text effects. Most values pass through Style, which skips a value when an equal,
 * serializable declaration with the same property name is already in the optional `existing`
 * collection, and records every value in the optional `added` collection. Percentage shadings
 * become one solid background color: the foreground and background are blended through a
 * linear-light sRGB / XYZ round trip made of the private color helpers.
 */
using System;
using System.Drawing;
using ZenbeMex;
using GalnoRas.Editor.Formats.Conversions.FromDocumentation;
using GalnoRas.Editor.HtmlCss.Css;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;
using DocColor = System.Drawing.Color;
using DocFont = ZenbeMex.Font;
using Font = ZenbeMex.Font;

internal static class CssStyleConverter
{
    #region Private Fields

    /// <summary>
    /// Row-major 3×3 matrix applied by Multiply to linearized red, green and blue, giving the X, Y,
    /// Z values that MixColor blends.
    /// </summary>
    private static readonly double[] cm_LinearSrgbToLinearXyzD65Matrix =
    {
        +0.4360747, +0.3850649, +0.1430804,
        +0.2225045, +0.7168786, +0.0606169,
        +0.0139322, +0.0971045, +0.7141733
    };

    /// <summary>
    /// Row-major 3×3 matrix that maps the blended X, Y, Z values back to linear sRGB, so
    /// FromLinearXyzD65 can re-encode them; it undoes the matrix above.
    /// </summary>
    private static readonly double[] cm_LinearXyzD65ToLinearSrgbMatrix =
    {
        +3.1338561, -1.6168667, -0.4906146,
        -0.9787684, +1.9161415, +0.0334540,
        +0.0719453, -0.2289914, +1.4052427
    };

    #endregion Private Fields

    #region Internal


    /// <summary>
    /// Конвертация стиля <paramref name="font"/>.
    /// </summary>
    /// <param name="font">Стиль.</param>
    /// <returns>Множество деклараций.</returns>
    internal static DeclarationCollection BuildRunStyles(Font font)
    {
        // A fresh collection means no inherited declarations are compared, so every converted
        // property is written.
        DeclarationCollection result = new DeclarationCollection();
        BuildRunStyles(font, result);
        return result;
    }

    /// <summary>
    /// Конвертация стиля <paramref name="font"/>.
    /// </summary>
    /// <param name="font">Стиль.</param>
    /// <param name="declarations">Множество деклараций.</param>
    internal static void BuildRunStyles(Font font, DeclarationCollection declarations)
    {
        // Null `existing` makes Style emit each value unconditionally, and null `added` turns off
        // recording.
        AppendFontStyles(font, null, declarations, null);
    }

    /// <summary>
    /// Конвертация стиля <paramref name="font"/>.
    /// </summary>
    /// <param name="font">Стиль.</param>
    /// <param name="existing">Существующее множество деклараций.</param>
    /// <param name="declarations">Множество деклараций.</param>
    /// <param name="added">Неиспользованное множество деклараций.</param>
    internal static void AppendFontStyles(Font font, DeclarationCollection existing, DeclarationCollection declarations, DeclarationCollection added)
    {
        // `font` and `declarations` are required; `existing` and `added` may be null and are
        // checked at each use.
        if (font == null)
        {
            throw new ArgumentNullException(nameof(font), DocConversionMessages.ArgumentNull);
        }
        if (declarations == null)
        {
            throw new ArgumentNullException(nameof(declarations), DocConversionMessages.ArgumentNull);
        }

        // Name variants are tried in the listed order, so the main name wins whenever it is not
        // blank.
        string fontFamilyName = StringHelpers.FirstNonBlank(font.Name, font.NameAscii, font.NameBi, font.NameFarEast, font.NameOther, string.Empty);
        FontFamilyValue fontFamily = new FontFamilyValue();
        fontFamily.AddFamily(fontFamilyName);

        #region font-family

        {
            Style(fontFamily, existing, declarations, added);
        }

        #endregion font-family

        #region font-size

        double fontSizeInPoints = font.Size;

        FontSize fontSize;
        VerticalAlignValue fontVariantPosition;

        // Subscript is tested before superscript, so a font flagged as both is treated as
        // subscript.
        if (font.Subscript)
        {
            fontVariantPosition = VerticalAlignValue.Sub;
            // Reduced size example: 11pt / 1.5 = 7.333…, rounded to two places, gives 7.33pt.
            fontSize = FontSize.FromLength(Length.FromValueWithUnit((float)Math.Round(fontSizeInPoints / 1.5, 2), Length.Unit.Pt));
        }
        else if (font.Superscript)
        {
            fontVariantPosition = VerticalAlignValue.Super;
            fontSize = FontSize.FromLength(Length.FromValueWithUnit((float)Math.Round(fontSizeInPoints / 1.5, 2), Length.Unit.Pt));
        }
        else
        {
            fontVariantPosition = VerticalAlignValue.Baseline;
            fontSize = FontSize.FromLength(Length.FromValueWithUnit((float)fontSizeInPoints, Length.Unit.Pt));
        }
        Style(fontSize, existing, declarations, added);
        // Baseline is the default vertical-align, so plain text gets no vertical-align
        // declaration.
        if (!fontVariantPosition.IsDefault)
        {
            Style(fontVariantPosition, existing, declarations, added);
        }

        #endregion font-size


        #region font-position

        // A nonzero raised or lowered position is emitted as a vertical-align length in points,
        // after any sub/super value.
        if (MathHelper.IsNotZero(font.Position))
        {
            Style(VerticalAlignValue.FromLength(Length.FromValueWithUnit(font.Position, Length.Unit.Pt)), existing, declarations, added);
        }

        #endregion font-position


        #region font-weight

        // A weight is always emitted, so a non-bold run still produces normal weight when
        // `existing` carries a different weight.
        if (font.Bold)
        {
            Style(FontWeight.Bold, existing, declarations, added);
        }
        else
        {
            Style(FontWeight.Normal, existing, declarations, added);
        }

        #endregion font-weight


        #region font-style

        if (font.Italic)
        {
            Style(FontStyle2.Normal, existing, declarations, added);
        }
        else
        {
            Style(FontStyle2.Initial, existing, declarations, added);
        }

        #endregion font-style


        #region Transformations

        // Upper case and small caps are independent flags, and either or both may be emitted.
        if (font.AllCaps)
        {
            Style(TextTransform.Uppercase, existing, declarations, added);
        }

        if (font.SmallCaps)
        {
            Style(FontVariant.SmallCaps, existing, declarations, added);
        }

        #endregion Transformations


        #region Color

        // Black is left out unless `existing` already has a non-default color. In that case the
        // black must be written explicitly so that it replaces the inherited one.
        if (font.AutoColor != Color.Black || existing != null && !existing.RequireDeclaration<ColorValue>(DeclarationNames.Color).IsDefault)
        {
            Style(new ColorValue(font.AutoColor), existing, declarations, added);
        }


        {
            Color highlightColor = font.HighlightColor;
            // The highlight color takes precedence, and the shading's background color is used
            // only when there is no highlight.
            if (!highlightColor.IsEmpty)
            {
                Style(BackgroundColorValue.FromColor(PackedColor.FromColor(font.HighlightColor)), existing, declarations, added);
            }
            else
            {
                highlightColor = font.Shading.BackgroundPatternColor;
                if (!highlightColor.IsEmpty)
                {
                    Style(BackgroundColorValue.FromColor(PackedColor.FromColor(font.Shading.BackgroundPatternColor)), existing, declarations, added);
                }
            }
        }

        // None and Nil are the two textures with zero coverage in Alpha, so they add no shading
        // declarations.
        if (font.Shading.Texture != TextureIndex.TextureNone && font.Shading.Texture != TextureIndex.TextureNil)
        {
            DeclarationCollection shading = new DeclarationCollection();

            AppendShadingStyles(font.Shading, shading);

            // Shading declarations are built in a scratch collection first, so that each one can
            // still be compared against `existing` through Style.
            foreach (IOptionalValue declaration in shading)
            {
                Style(declaration, existing, declarations, added);
            }
        }

        #endregion Color


        #region Decorations

        // Underline.Words yields a text-decoration-skip built from five flags, of which only the
        // second is set.
        if (font.Underline == Underline.Words)
        {
            Style(TextDecorationSkip.FromFlags(false, true, false, false, false), existing, declarations, added);
        }

        TextDecoration textDecorations = TextDecorations(font);
        {
            TextDecoration declaration = null;
            // The inherited text-decoration is read directly rather than through Style, because
            // the rule below depends on whether it is default.
            if (existing != null && existing.Contains(DeclarationNames.TextDecoration))
            {
                declaration = (TextDecoration)existing[DeclarationNames.TextDecoration];
            }

            // With no inherited decoration, or only a default one, a default computed decoration
            // adds nothing.
            if (declaration == null || declaration.IsDefault)
            {
                if (!textDecorations.IsDefault)
                {
                    declarations.Add(textDecorations);
                    if (added != null)
                    {
                        added.Add(textDecorations);
                    }
                }
            }
            else
            {
                // With a non-default inherited decoration, the computed one is always added, even
                // if it is the default, so that it replaces the inherited value.
                declarations.Add(textDecorations);
                if (added != null)
                {
                    added.Add(textDecorations);
                }
            }
        }

        // Letter spacing is emitted in points, and only when it is not zero.
        if (MathHelper.IsNotZero(font.Spacing))
        {
            Style(LetterSpacing.FromLength(Length.FromValueWithUnit(font.Spacing, Length.Unit.Pt)), existing, declarations, added);
        }

        #endregion Decorations

        {
            {
                {
                    // Border rules are merged straight into `declarations` without going through
                    // Style, so they are neither compared with `existing` nor recorded in `added`.
                    DeclarationCollection borders = BorderConverter.BorderToRules(font.Border);
                    declarations.MergeFrom(borders, false);

                    // Shadow and outline count as set when either the DML effect or the legacy
                    // font flag is present. Glow comes only from the DML effect.
                    bool decorationsShadow = font.HasDmlEffect(TextDmlEffect.Shadow) || font.Shadow;
                    bool decorationsOutline = font.HasDmlEffect(TextDmlEffect.Outline) || font.Outline;
                    bool decorationsGlow = font.HasDmlEffect(TextDmlEffect.Glow);

                    bool engrave = font.Engrave;
                    bool emboss = font.Emboss;

                    // Effects are chosen by priority: engrave, then emboss, then outline alone,
                    // then shadow with or without outline, then glow. Engrave, emboss and outline
                    // therefore win only when there is no shadow, and glow applies only when none
                    // of the others do.
                    if (!decorationsShadow && engrave)
                    {
                        // Engrave is a black text-shadow built from the three lengths +1pt, +1pt
                        // and -1pt.
                        Style(TextShadow.Create(CornerRadius.CreateWithThirdAndOption(Length.Parse("+1pt"), Length.Parse("+1pt"), Length.Parse("-1pt"), PackedColor.NamedColors.BasicColors.Black)), existing, declarations, added);
                    }
                    else if (!decorationsShadow && emboss)
                    {
                        // Emboss uses the lengths -1pt, -1pt and -1pt with the gray rgb(77, 77,
                        // 77).
                        Style(TextShadow.Create(CornerRadius.CreateWithThirdAndOption(Length.Parse("-1pt"), Length.Parse("-1pt"), Length.Parse("-1pt"), PackedColor.FromRgb(77, 77, 77))), existing, declarations, added);
                    }
                    else if (!decorationsShadow && decorationsOutline)
                    {
                        // Outline without a shadow is expressed only as a transparent text color.
                        Style(new CssDeclaration2("color", "transparent"), existing, declarations, added);
                    }
                    else
                    {
                        if (decorationsShadow && decorationsOutline)
                        {
                            CssDeclaration2 color = new CssDeclaration2("color", "transparent");
                            // Shadow with outline combines the transparent color with a black
                            // text-shadow built from -1pt, -1pt and 1pt.
                            TextShadow shadow = TextShadow.Create(CornerRadius.CreateWithThirdAndOption(Length.Parse("-1pt"), Length.Parse("-1pt"), Length.Parse("1pt"), PackedColor.NamedColors.BasicColors.Black));

                            Style(color, existing, declarations, added);
                            Style(shadow, existing, declarations, added);
                        }
                        else if (decorationsShadow)
                        {
                            TextShadow shadow = TextShadow.Create(CornerRadius.CreateWithThirdAndOption(Length.Parse("-1pt"), Length.Parse("-1pt"), Length.Parse("1pt"), PackedColor.NamedColors.BasicColors.Black));

                            Style(shadow, existing, declarations, added);
                        }
                        else if (!decorationsShadow && decorationsGlow)
                        {
                            // Glow is three white shadows in one text-shadow value, with zero
                            // offsets and third lengths of 10pt, 10pt and 16pt.
                            TextShadow shadow = TextShadow.Create(CornerRadius.CreateWithThirdAndOption(Length.UnitlessZero, Length.UnitlessZero, Length.Parse("10pt"), PackedColor.FromRgb(255, 255, 255)));
                            shadow.GetShadows().Add(CornerRadius.CreateWithThirdAndOption(Length.UnitlessZero, Length.UnitlessZero, Length.Parse("10pt"), PackedColor.FromRgb(255, 255, 255)));
                            shadow.GetShadows().Add(CornerRadius.CreateWithThirdAndOption(Length.UnitlessZero, Length.UnitlessZero, Length.Parse("16pt"), PackedColor.FromRgb(255, 255, 255)));

                            Style(shadow, existing, declarations, added);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Line and cross pattern textures become a background-image gradient in the foreground color,
    /// sometimes with a background-size. Every other texture becomes a flat background-color from
    /// ShadingColor.
    /// </summary>
    internal static void AppendShadingStyles(Shading shading, DeclarationCollection declarations)
    {
        CssDeclaration2 value;
        BackgroundSize size;

        Color foreground = shading.ForegroundPatternColor;
        // An empty foreground pattern color is drawn as black in the gradients.
        PackedColor foregroundPatternColor = PackedColor.FromColor(foreground.IsEmpty ? Color.Black : shading.ForegroundPatternColor);

        TextureIndex texture = shading.Texture;
        switch (texture)
        {
            case TextureIndex.TextureDarkCross:
                // Dark patterns use repeating stripes 3px in the color followed by 6px
                // transparent, and the gradient angle sets the stripe direction.
                value = new CssDeclaration2(DeclarationNames.BackgroundImage, $@"repeating-linear-gradient(45deg, {foregroundPatternColor.SerializeDefault()}, {foregroundPatternColor.SerializeDefault()} 3px, transparent 3px, transparent 9px)");
                declarations.Add(value);
                break;

            case TextureIndex.TextureCross:
                value = new CssDeclaration2(DeclarationNames.BackgroundImage, $@"linear-gradient(45deg, {foregroundPatternColor.SerializeDefault()} 20%, transparent 20%, transparent 80%, {foregroundPatternColor.SerializeDefault()} 80%)");
                // The cross gradient tiles at 5px.
                size = BackgroundSize.FromLength(Length.FromValueWithUnit(5, Length.Unit.Px));
                declarations.Add(value);
                declarations.Add(size);
                break;

            case TextureIndex.TextureDarkDiagonalCross:
                value = new CssDeclaration2(DeclarationNames.BackgroundImage, $@"linear-gradient(-45deg, {foregroundPatternColor.SerializeDefault()} 20%, transparent 20%, transparent 80%, {foregroundPatternColor.SerializeDefault()} 80%)");
                declarations.Add(value);
                break;

            case TextureIndex.TextureDiagonalCross:
                // The gradient text for these textures is a format string fetched from
                // StringResolver, with the foreground color inserted as its single argument.
                value = new CssDeclaration2(DeclarationNames.BackgroundImage, string.Format(StringResolver.GetString(-1069176614), foregroundPatternColor.SerializeDefault()));
                declarations.Add(value);
                break;

            case TextureIndex.TextureDarkHorizontal:
                // The background-size gives the repeating stripes a fraction of the height
                // (horizontal) or width (vertical) while keeping 100% on the other axis.
                size = BackgroundSize.Create(Length.OneHundredPercents, Length.FromValueWithUnit(15, Length.Unit.Percent));
                value = new CssDeclaration2(DeclarationNames.BackgroundImage, $@"repeating-linear-gradient(180deg, {foregroundPatternColor.SerializeDefault()}, {foregroundPatternColor.SerializeDefault()} 3px, transparent 3px, transparent 9px)");
                declarations.Add(value);
                declarations.Add(size);
                break;

            case TextureIndex.TextureDarkVertical:
                size = BackgroundSize.Create(Length.FromValueWithUnit(2, Length.Unit.Percent), Length.OneHundredPercents);
                value = new CssDeclaration2(DeclarationNames.BackgroundImage, $@"repeating-linear-gradient(90deg, {foregroundPatternColor.SerializeDefault()}, {foregroundPatternColor.SerializeDefault()} 3px, transparent 3px, transparent 9px)");
                declarations.Add(value);
                declarations.Add(size);
                break;

            case TextureIndex.TextureHorizontal:
                size = BackgroundSize.Create(Length.OneHundredPercents, Length.FromValueWithUnit(20, Length.Unit.Percent));
                value = new CssDeclaration2(DeclarationNames.BackgroundImage, string.Format(StringResolver.GetString(-1069175852), foregroundPatternColor.SerializeDefault()));
                declarations.Add(value);
                declarations.Add(size);
                break;

            case TextureIndex.TextureVertical:
                size = BackgroundSize.Create(Length.FromValueWithUnit(3, Length.Unit.Percent), Length.OneHundredPercents);
                value = new CssDeclaration2(DeclarationNames.BackgroundImage, string.Format(StringResolver.GetString(-1069175895), foregroundPatternColor.SerializeDefault()));
                declarations.Add(value);
                declarations.Add(size);
                break;

            case TextureIndex.TextureDarkDiagonalUp:
                value = new CssDeclaration2(DeclarationNames.BackgroundImage, $@"repeating-linear-gradient(-45deg, {foregroundPatternColor.SerializeDefault()}, {foregroundPatternColor.SerializeDefault()} 3px, transparent 3px, transparent 9px)");
                declarations.Add(value);
                break;

            case TextureIndex.TextureDarkDiagonalDown:
                value = new CssDeclaration2(DeclarationNames.BackgroundImage, $@"repeating-linear-gradient(45deg, {foregroundPatternColor.SerializeDefault()}, {foregroundPatternColor.SerializeDefault()} 3px, transparent 3px, transparent 9px)");
                declarations.Add(value);
                break;

            case TextureIndex.TextureDiagonalUp:
                value = new CssDeclaration2(DeclarationNames.BackgroundImage, string.Format(StringResolver.GetString(-1069176176), foregroundPatternColor.SerializeDefault()));
                declarations.Add(value);
                break;

            case TextureIndex.TextureDiagonalDown:
                value = new CssDeclaration2(DeclarationNames.BackgroundImage, string.Format(StringResolver.GetString(-1069176196), foregroundPatternColor.SerializeDefault()));
                declarations.Add(value);
                break;

            // Percentage, solid, None and Nil textures all fall here. None and Nil give coverage
            // 0, which yields the plain background color, or white when it is empty.
            default:
                {
                    PackedColor color = PackedColor.FromColor(ShadingColor(shading));
                    declarations.Add(BackgroundColorValue.FromColor(color));
                    break;
                }
        }
    }

    #endregion Internal

    #region Private

    /// <summary>
    /// Emits `value` into `declarations` through its Contains2 method, unless `existing` already
    /// holds an equal, serializable value under the same property name.
    /// </summary>
    private static void Style(IOptionalValue value, DeclarationCollection existing, DeclarationCollection declarations, DeclarationCollection added)
    {
        if (value == null)
        {
            throw new ArgumentNullException(nameof(value), DocConversionMessages.ArgumentNull);
        }

        string name = value.PropertyName();
        if (existing != null && existing.Contains(name))
        {
            IOptionalValue existingValue = existing[name];
            // An unequal value, or an existing one that cannot be serialized, must still be
            // written, or the output would lose the property.
            if (!value.Equals(existingValue) || !existingValue.IsSerializable())
            {
                declarations.Contains2(value);
            }
        }
        else
        {
            declarations.Contains2(value);
        }

        // `added` receives every value, including values that were skipped because they match
        // `existing`.
        if (added != null)
        {
            added.Contains2(value);
        }
    }

    /// <summary>
    /// Derives one text-decoration value from the strikethrough, double strikethrough, underline
    /// and underline color settings of the font.
    /// </summary>
    private static TextDecoration TextDecorations(DocFont font)
    {
        bool strikeThruogh = font.StrikeThrough;
        bool doubleStrikethrough = font.DoubleStrikeThrough;

        Underline underline = font.Underline;
        bool decorationUnderline = underline != Underline.None;

        DocColor color = font.UnderlineColor;
        bool decorationColor = !color.IsEmpty && color != DocColor.Black;

        TextDecorationLine line;
        // Any underline other than None counts here, including Words, so strikethrough plus
        // underline yields both lines.
        if (strikeThruogh && decorationUnderline)
        {
            line = TextDecorationLine.UnderlineLineThrough;
        }
        else if (strikeThruogh && !decorationUnderline)
        {
            line = TextDecorationLine.LineThrough;
        }
        else if (!strikeThruogh && decorationUnderline)
        {
            line = TextDecorationLine.Underline;
        }
        else
        {
            line = TextDecorationLine.None;
        }

        TextDecorationStyle style = TextDecorationStyle.Solid;

        // Double strikethrough forces a line-through only. The underline switch below still runs,
        // so for example a dashed underline turns this double style into dashed.
        if (doubleStrikethrough)
        {
            line = TextDecorationLine.LineThrough;
            style = TextDecorationStyle.Double;
        }

        // Underline kinds that are not listed, such as None and Words, keep the style chosen
        // above.
        switch (underline)
        {
            case Underline.Single:
                style = TextDecorationStyle.Solid;
                break;

            case Underline.Dash:
            case Underline.DashHeavy:
            case Underline.DashLong:
            case Underline.DashLongHeavy:
                style = TextDecorationStyle.Dashed;
                break;

            case Underline.Dotted:
            case Underline.DotDash:
            case Underline.DotDotDash:
            case Underline.DottedHeavy:
            case Underline.DotDashHeavy:
            case Underline.DotDotDashHeavy:
                style = TextDecorationStyle.Dotted;
                break;

            case Underline.Wavy:
            case Underline.WavyHeavy:
            case Underline.WavyDouble:
                style = TextDecorationStyle.Wavy;
                break;

            case Underline.Double:
                style = TextDecorationStyle.Double;
                break;
        }

        TextDecorationColorValue decorationColorValue;

        // Black and empty underline colors are left unset, so the decoration follows the text
        // color.
        if (decorationColor)
        {
            decorationColorValue = TextDecorationColorValue.FromDrawingColor(color);
        }
        else
        {
            decorationColorValue = TextDecorationColorValue.Unset;
        }

        return new TextDecoration(line, style, decorationColorValue);
    }

    /// <summary>
    /// Flat color for a percentage shading: the foreground is laid over the background with the
    /// texture's coverage as the weight. An empty background counts as white.
    /// </summary>
    private static Color ShadingColor(Shading shading)
    {
        float alpha = Alpha(shading.Texture);

        Color background = shading.BackgroundPatternColor;
        if (background.IsEmpty)
        {
            background = Color.White;
        }

        return MixColor(shading.ForegroundPatternColor, background, alpha);
    }

    /// <summary>
    /// Maps a texture to the fraction of foreground coverage, from 0 for None/Nil to 1 for Solid.
    /// Any texture not listed throws ArgumentOutOfRangeException.
    /// </summary>
    private static float Alpha(TextureIndex texture)
    {
        switch (texture)
        {
            case TextureIndex.Texture2Pt5Percent: return 0.025F;
            case TextureIndex.Texture5Percent: return 0.05F;
            case TextureIndex.Texture7Pt5Percent: return 0.075F;
            case TextureIndex.Texture10Percent: return 0.1F;
            case TextureIndex.Texture12Pt5Percent: return 0.125F;
            case TextureIndex.Texture15Percent: return 0.15F;
            case TextureIndex.Texture17Pt5Percent: return 0.175F;
            case TextureIndex.Texture20Percent: return 0.2F;
            case TextureIndex.Texture22Pt5Percent: return 0.225F;
            case TextureIndex.Texture25Percent: return 0.25F;
            case TextureIndex.TextureHorizontal: return 0.25F;
            case TextureIndex.TextureVertical: return 0.25F;
            case TextureIndex.TextureDiagonalDown: return 0.25F;
            case TextureIndex.TextureDiagonalUp: return 0.25F;
            case TextureIndex.Texture27Pt5Percent: return 0.275F;
            case TextureIndex.Texture30Percent: return 0.3F;
            case TextureIndex.TextureDiagonalCross: return 0.3F;
            case TextureIndex.Texture32Pt5Percent: return 0.325F;
            case TextureIndex.TextureCross: return 0.35F;
            case TextureIndex.Texture35Percent: return 0.35F;
            case TextureIndex.Texture37Pt5Percent: return 0.375F;
            case TextureIndex.Texture40Percent: return 0.4F;
            case TextureIndex.Texture42Pt5Percent: return 0.425F;
            case TextureIndex.Texture45Percent: return 0.45F;
            case TextureIndex.Texture47Pt5Percent: return 0.475F;
            case TextureIndex.Texture50Percent: return 0.5F;
            case TextureIndex.TextureDarkHorizontal: return 0.5F;
            case TextureIndex.TextureDarkVertical: return 0.5F;
            case TextureIndex.TextureDarkDiagonalDown: return 0.5F;
            case TextureIndex.TextureDarkDiagonalUp: return 0.5F;
            case TextureIndex.TextureDarkCross: return 0.5F;
            case TextureIndex.Texture52Pt5Percent: return 0.525F;
            case TextureIndex.Texture55Percent: return 0.55F;
            case TextureIndex.Texture57Pt5Percent: return 0.575F;
            case TextureIndex.Texture60Percent: return 0.6F;
            case TextureIndex.Texture62Pt5Percent: return 0.625F;
            case TextureIndex.Texture65Percent: return 0.65F;
            case TextureIndex.Texture67Pt5Percent: return 0.675F;
            case TextureIndex.Texture70Percent: return 0.7F;
            case TextureIndex.TextureDarkDiagonalCross: return 0.7F;
            case TextureIndex.Texture72Pt5Percent: return 0.725F;
            case TextureIndex.Texture75Percent: return 0.75F;
            case TextureIndex.Texture77Pt5Percent: return 0.775F;
            case TextureIndex.Texture80Percent: return 0.8F;
            case TextureIndex.Texture82Pt5Percent: return 0.825F;
            case TextureIndex.Texture85Percent: return 0.85F;
            case TextureIndex.Texture87Pt5Percent: return 0.875F;
            case TextureIndex.Texture90Percent: return 0.9F;
            case TextureIndex.Texture92Pt5Percent: return 0.925F;
            case TextureIndex.Texture95Percent: return 0.95F;
            case TextureIndex.Texture97Pt5Percent: return 0.975F;
            case TextureIndex.TextureSolid: return 1F;

            case TextureIndex.TextureNone:
            case TextureIndex.TextureNil: return 0F;
        }
        throw new ArgumentOutOfRangeException(nameof(texture), DocConversionMessages.ArgumentCase);
    }

    /// <summary>
    /// Gray means a non-empty, non-transparent color with equal red, green and blue channels.
    /// </summary>
    private static bool IsGray(Color color)
    {
        return !color.IsEmpty &&
               color.A > 0 &&
               color.R == color.G &&
               color.G == color.B;
    }

    /// <summary>
    /// Blends `color` over `background`, where `ratio` is the weight of `color` (0 gives the
    /// background, 1 gives the color).
    /// </summary>
    private static Color MixColor(Color color, Color background, double ratio)
    {
        if (MathHelper.IsZero(ratio))
        {
            return background;
        }

        // A full-coverage blend with an empty foreground yields black rather than an empty color.
        if (MathHelper.AreClose(ratio, 1))
        {
            if (color.IsEmpty)
            {
                return DocColor.Black;
            }

            return color;
        }

        // Two grays are blended directly on their encoded channel and truncated. Example: black
        // over white at 0.25 gives (int)(0×0.25 + 255×0.75) = (int)191.25 = 191, an opaque
        // rgb(191, 191, 191).
        if (IsGray(color) && IsGray(background))
        {
            int value = (int)(color.R * ratio + background.R * (1 - ratio));
            return DocColor.FromArgb(value, value, value);
        }

        // The conversion to XYZ is linear, so blending these values amounts to blending in
        // linear-light sRGB before re-encoding. An empty foreground reaches this point (it is not
        // gray) and is read from ToArgb as 0, that is, black.
        double[] linearSrgbForeground = LinearSrgbComponents(color);
        double[] linearSrgbBackground = LinearSrgbComponents(background);
        double[] linearSrgb = new double[3];

        for (int i = 0; i < 3; i++)
        {
            linearSrgb[i] = linearSrgbForeground[i] * ratio + linearSrgbBackground[i] * (1 - ratio);
        }

        return FromLinearXyzD65(linearSrgb);
    }

    /// <summary>
    /// Линейные компоненты XYZ D65 цвета sRGB.
    /// </summary>
    /// <param name="color">Цвет sRGB.</param>
    /// <returns>Массив из трёх компонентов: X, Y, Z.</returns>
    private static double[] LinearSrgbComponents(Color color)
    {
        double[] linearXyzD65 = Multiply(cm_LinearSrgbToLinearXyzD65Matrix, LinearizedSrgbComponents(color));
        return linearXyzD65;
    }

    /// <summary>
    /// Цвет sRGB из линейных компонентов XYZ D65.
    /// </summary>
    /// <param name="linearXyzD65">Линейные компоненты XYZ D65.</param>
    /// <returns>Непрозрачный цвет sRGB.</returns>
    private static Color FromLinearXyzD65(double[] linearXyzD65)
    {
        // Converts back to linear sRGB, and each channel is then clamped and gamma-encoded by
        // SrgbComponentValue.
        double[] linearSrgb = Multiply(cm_LinearXyzD65ToLinearSrgbMatrix, linearXyzD65);

        // Starting from 0xFF and shifting in red, green and blue gives 0xFFRRGGBB, so the result
        // is always opaque.
        int argb = 0xFF;

        foreach (double component in linearSrgb)
        {
            argb <<= 8;
            argb |= SrgbComponentValue(component);
        }

        return DocColor.FromArgb(argb);
    }

    /// <summary>
    /// Линеаризованные компоненты цвета sRGB. В каждом компоненте значение "нормализовано":
    /// значение равно единице для <see cref="DocColor.FromArgb(int)"/> равного <c>0x00FFFFFF</c>.
    /// </summary>
    /// <param name="color">Цвет sRGB.</param>
    /// <returns>Массив из трёх компонентов: красный, зелёный, синий.</returns>
    private static double[] LinearizedSrgbComponents(Color color)
    {
        // The channels are read from the low byte upward, so blue fills index 2, green index 1 and
        // red index 0. The alpha byte is never used.
        int argb = color.ToArgb();

        double[] linearized = new double[3];

        for (int index = 2; index >= 0; index--)
        {
            linearized[index] = LinearizedSrgbComponent(argb & unchecked((int)0x000000FF));

            argb >>= 8;
        }

        return linearized;
    }

    /// <summary>
    /// Линеаризация значения sRGB.
    /// </summary>
    /// <param name="vector">Значение sRGB.</param>
    /// <returns>Линеаризованное значение sRGB.</returns>
    private static double LinearizedSrgbComponent(int vector)
    {
        // Applies the sRGB decoding curve. Example: 128 / 255 = 0.50196, above 0.04045, so
        // ((0.50196 + 0.055) / 1.055)^2.4 ≈ 0.2159.
        double component = vector / 255.0;

        double linear;

        // The masked byte from LinearizedSrgbComponents is always 0–255, so the two clamping
        // branches are not reached from that caller.
        if (component < 0)
        {
            linear = 0;
        }
        else if (component <= 0.04045)
        {
            linear = component / 12.92;
        }
        else if (component <= 1)
        {
            linear = Math.Pow((component + 0.055) / 1.055, 2.4);
        }
        else
        {
            linear = 1;
        }

        return linear;
    }

    /// <summary>
    /// Applies the sRGB encoding curve with clamping to [0, 1]. Example: 0.2159 gives 1.055 ×
    /// 0.2159^(1/2.4) − 0.055 ≈ 0.502, and 255 × 0.502 rounds to 128, matching the decoding
    /// example.
    /// </summary>
    private static int SrgbComponentValue(double vector)
    {
        double component;
        if (vector < 0)
        {
            component = 0;
        }
        else if (vector <= 0.0031308)
        {
            component = vector * 12.92;
        }
        else if (vector < 1)
        {
            component = 1.055 * Math.Pow(vector, 1 / 2.4) - 0.055;
        }
        else
        {
            component = 1;
        }
        return (int)Math.Round(255 * component);
    }

    /// <summary>
    /// Multiplies a row-major 3×3 matrix held in nine elements by a three-element vector.
    /// </summary>
    private static double[] Multiply(double[] matrix, double[] vector)
    {
        double firstRow = matrix[0] * vector[0] + matrix[1] * vector[1] + matrix[2] * vector[2];
        double secondRow = matrix[3] * vector[0] + matrix[4] * vector[1] + matrix[5] * vector[2];
        double thirdRow = matrix[6] * vector[0] + matrix[7] * vector[1] + matrix[8] * vector[2];

        return new[] { firstRow, secondRow, thirdRow };
    }

    #endregion Private
}
