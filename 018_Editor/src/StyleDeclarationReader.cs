/*
 * Reads effective text formatting from the declaration blocks held by a Resolver. Every method
 * walks the blocks from the highest index down to zero and reacts to the first block that contains
 * the property it looks for, so later blocks override earlier ones; when no block has it, a fixed
 * fallback is returned. Most methods stop at that first block, but GetBaselineShift and
 * GetFontVariant keep searching earlier blocks when the value they find is not one they map.
 * Results are booleans, plain numbers or an Aspose.Slides cap type.
 */
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal sealed class StyleDeclarationReader
{
    /// <summary>
    /// Source of the indexed declaration blocks; every method reads the count and the items from it
    /// again on each call.
    /// </summary>
    private readonly Resolver stylomeet;

    internal StyleDeclarationReader(Resolver stylomeet)
    {
        this.stylomeet = stylomeet;
    }

    /// <summary>
    /// True when any block contains the LetterSpacing property; the scan direction does not change
    /// the result.
    /// </summary>
    internal bool HasFontSize()
    {
        for (var i = stylomeet.GetItemCount() - 1; i >= 0; i--)
        {
            if (stylomeet.GetItems()[i]
                .Contains(LetterSpacing.Name))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True when any block contains the FontSize property.
    /// </summary>
    internal bool HasLineHeight()
    {
        for (var i = stylomeet.GetItemCount() - 1; i >= 0; i--)
        {
            if (stylomeet.GetItems()[i]
                .Contains(FontSize.Name))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True when any block contains the ColorValue property.
    /// </summary>
    internal bool HasTextDecoration()
    {
        for (var i = stylomeet.GetItemCount() - 1; i >= 0; i--)
        {
            if (stylomeet.GetItems()[i]
                .Contains(ColorValue.Name))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True when any block contains the TextTransform property.
    /// </summary>
    internal bool HasFontVariant()
    {
        for (var i = stylomeet.GetItemCount() - 1; i >= 0; i--)
        {
            if (stylomeet.GetItems()[i]
                .Contains(TextTransform.Name))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Takes the length from the LetterSpacing declaration of the highest-index block that has one.
    /// Returns NaN when no block has it, and since NaN never compares equal to itself, callers must
    /// test the result with float.IsNaN.
    /// </summary>
    internal float GetFontSize()
    {
        for (var i = stylomeet.GetItemCount() - 1; i >= 0; i--)
        {
            var declarations = stylomeet.GetItems()[i];
            if (declarations.Contains(LetterSpacing.Name))
            {
                var letterSpacing = declarations.GetDeclaration<LetterSpacing>();
                var length = letterSpacing.GetLength();

                if (length.UnitType == Length.Unit.Pt)
                {
                    return length.FloatValue;
                }

                // A non-point length is converted to points; point lengths are
                // returned unchanged.
                return length.To(Length.Unit.Pt);
            }
        }

        return float.NaN;
    }

    /// <summary>
    /// Returns the FontFamilyValue from the highest-index block that holds one, or
    /// FontFamilyValue.Plain when none does.
    /// </summary>
    internal FontFamilyValue GetFontFamily()
    {
        for (var i = stylomeet.GetItemCount() - 1; i >= 0; i--)
        {
            var declarations = stylomeet.GetItems()[i];
            if (declarations.Contains(FontFamilyValue.Name))
            {
                return declarations.GetDeclaration<FontFamilyValue>();
            }
        }

        return FontFamilyValue.Plain;
    }

    /// <summary>
    /// True only when the highest-index block with a FontWeight holds Bold; a Bold value in an
    /// earlier block is never consulted.
    /// </summary>
    internal bool IsFloatLeft()
    {
        for (var i = stylomeet.GetItemCount() - 1; i >= 0; i--)
        {
            var declarations = stylomeet.GetItems()[i];
            if (declarations.Contains(FontWeight.Name))
            {
                return declarations.GetDeclaration<FontWeight>().Equals(FontWeight.Bold);
            }
        }

        return false;
    }

    /// <summary>
    /// Uses the Style of a TextDecoration declaration when present. It falls back to the block's
    /// TextDecorationLine when that is absent or its Style is None, and returns true only for
    /// LineThrough.
    /// </summary>
    internal bool IsBlockLevel()
    {
        for (var i = stylomeet.GetItemCount() - 1; i >= 0; i--)
        {
            var declarations = stylomeet.GetItems()[i];
            if (declarations.Contains(TextDecoration.Name) || declarations.Contains(TextDecorationLine.Name))
            {
                var decoration = declarations.GetDeclaration<TextDecoration>();
                var line = TextDecorationLine.None;
                // GetDeclaration can return null here, since the block may hold only the
                // TextDecorationLine property.
                if (decoration != null)
                {
                    line = declarations.GetDeclaration<TextDecoration>().Style();
                }

                if (line.Equals(TextDecorationLine.None))
                {
                    line = declarations.GetDeclaration<TextDecorationLine>();
                }

                return line.Equals(TextDecorationLine.LineThrough);
            }
        }

        return false;
    }

    /// <summary>
    /// Same lookup as IsBlockLevel, but true only for Underline.
    /// </summary>
    internal bool IsInlineLevel()
    {
        for (var i = stylomeet.GetItemCount() - 1; i >= 0; i--)
        {
            var declarations = stylomeet.GetItems()[i];
            if (declarations.Contains(TextDecoration.Name) || declarations.Contains(TextDecorationLine.Name))
            {
                var decoration = declarations.GetDeclaration<TextDecoration>();
                var line = TextDecorationLine.None;
                if (decoration != null)
                {
                    line = declarations.GetDeclaration<TextDecoration>().Style();
                }

                if (line.Equals(TextDecorationLine.None))
                {
                    line = declarations.GetDeclaration<TextDecorationLine>();
                }

                return line.Equals(TextDecorationLine.Underline);
            }
        }

        return false;
    }
    
    /// <summary>
    /// Sub maps to -25 and Super to 30. Any other vertical-align value lets the loop go on to
    /// earlier blocks, so if block 2 holds baseline and block 1 holds super, the result is 30.
    /// Returns 0 when nothing maps.
    /// </summary>
    internal float GetBaselineShift()
    {
        for (var i = stylomeet.GetItemCount() - 1; i >= 0; i--)
        {
            if (stylomeet.GetItems()[i]
                .Contains(VerticalAlignValue.Name))
            {
                var textIdentOffset = stylomeet.GetItems()[i]
                    .GetDeclaration<VerticalAlignValue>();

                if (textIdentOffset.Equals(VerticalAlignValue.Sub))
                {
                    return -25f;
                }

                if (textIdentOffset.Equals(VerticalAlignValue.Super))
                {
                    return 30f;
                }
            }
        }

        return 0;
    }
    
    /// <summary>
    /// True when the highest-index block with a FontStyle2 holds Normal.
    /// </summary>
    internal bool IsHidden()
    {
        for (var i = stylomeet.GetItemCount() - 1; i >= 0; i--)
        {
            if (stylomeet.GetItems()[i]
                .Contains(FontStyle2.Name))
            {
                var blinkCss = stylomeet.GetItems()[i]
                    .GetDeclaration<FontStyle2>();

                return blinkCss.Equals(FontStyle2.Normal);
            }
        }

        return false;
    }

    /// <summary>
    /// Returns ColorValue.Inherited when no block carries a ColorValue.
    /// </summary>
    internal ColorValue GetTextDecoration()
    {
        for (var i = stylomeet.GetItemCount() - 1; i >= 0; i--)
        {
            if (stylomeet.GetItems()[i]
                .Contains(ColorValue.Name))
            {
                return stylomeet.GetItems()[i]
                    .GetDeclaration<ColorValue>();
            }
        }

        return ColorValue.Inherited;
    }

    /// <summary>
    /// Uppercase maps to All and Lowercase to Small. Other TextTransform values let the search
    /// continue into earlier blocks, and NotDefined is returned when nothing maps.
    /// </summary>
    internal Aspose.Slides.TextCapType GetFontVariant()
    {
        for (var i = stylomeet.GetItemCount() - 1; i >= 0; i--)
        {
            var declarations = stylomeet.GetItems()[i];
            if (declarations.Contains(TextTransform.Name))
            {
                var textTransform = declarations.GetDeclaration<TextTransform>();
                if (textTransform.Equals(TextTransform.Uppercase))
                {
                    return Aspose.Slides.TextCapType.All;
                }

                if (textTransform.Equals(TextTransform.Lowercase))
                {
                    return Aspose.Slides.TextCapType.Small;
                }
            }
        }

        return Aspose.Slides.TextCapType.NotDefined;
    }

    /// <summary>
    /// Reads the FontSize length from the highest-index block that has one. Points and percentages
    /// come back as their own number, so 12pt gives 12 and 120% gives 120. A unitless 1.5 gives
    /// 150, and other units are converted to points. NaN means no block has the property.
    /// </summary>
    internal float GetLineHeight()
    {
        for (var i = stylomeet.GetItemCount() - 1; i >= 0; i--)
        {
            if (stylomeet.GetItems()[i]
                .Contains(FontSize.Name))
            {
                var fontSize = stylomeet.GetItems()[i]
                    .GetDeclaration<FontSize>();

                var length = fontSize.GetLength();
                
                if (length.UnitType == Length.Unit.Pt)
                {
                    return length.FloatValue;
                }

                if (length.UnitType == Length.Unit.Percent)
                {
                    return length.FloatValue;
                }

                if (length.UnitType == Length.Unit.Unitless)
                {
                    return length.FloatValue * 100f;
                }
                
                return length.To(Length.Unit.Pt);
            }
        }

        return float.NaN;
    }
}
