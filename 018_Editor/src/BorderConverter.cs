/*
 * Converts ZenbeMex border collections and single borders into CSS declarations: shorthand border
 * values, per-side border shorthands, border-style declarations, and padding taken from each
 * border's distance from text. The collection-based methods test sides through GetVisibleSides, so
 * only non-null, visible sides decide whether anything is produced. AddMixedBorderRules falls back
 * to AddCollapsedBorderRules when it has no table or row border to compare. Otherwise it drops
 * sides equal to those borders, then chooses between AddSideRules and AddBorderRules. Widths go
 * through GetLineWidthPx, which scales LineWidth by line style, and are written in pt; colors go
 * through GetBorderColor. The collection-based methods append to the caller's
 * DeclarationCollection, while BorderToRules returns a new one.
 */
using GalnoRas.Editor.HtmlCss.Css.DataTypes;
using System;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;
using ZenbeMex;

/// <summary>
/// Turns ZenbeMex borders into CSS border and padding declarations. Line widths and distances
/// from text are always written in pt.
/// </summary>
internal static class BorderConverter
{
    #region Internal methods

    /// <summary>
    /// Creates CSS border declarations from specified ZenbeMex border collection.
    /// </summary>
    /// <param name="borders">Collection of borders</param>
    /// <param name="declarations">Declarations collection to which the generated CSS declarations should be added.</param>
    /// <returns><see langword="true"/> if at least one border property was generated (e.g. border(1)-* for at least one border(1)),
    /// or <see langword="false"/> otherwise.</returns>
    [SuppressMessage("Style", "IDE0034:Simplify 'default' expression", Justification = "Keep for extreme clarity")]
    internal static Boolean AddBorderRules(
        BorderCollection borders,
        DeclarationCollection declarations)
    {
        // A null collection is rejected before any side is read; the declarations argument is used
        // as given.
        if (borders == null)
        {
            throw new ArgumentNullException(nameof(borders), CommonMessages.ParameterIsNull);
        }

        // With no non-null visible side, nothing is appended and the caller gets false.
        if (GetVisibleSides(borders).Count() == 0)
        {
            return false;
        }

        // Every non-null side is written into the shorthand, including a side that exists but is
        // not visible; only the early return above depends on visibility.
        BorderValue border = new BorderValue();
        if (borders.Top != null)
        {
            // The side's style comes from ToBorderStyle, and its width is GetLineWidthPx written
            // as pt, so a Double line of LineWidth 0.5 gives 1.5pt.
            border[Side.Top] = ToBorderStyle(borders.Top.LineStyle);
            border.SetTopColor(BorderTopWidth.FromKeyword(ClipValue.FromLength(Length.FromValueWithUnit(GetLineWidthPx(borders.Top), Length.Unit.pt))));
            border.SetTopWidth(BorderTopColorValue.FromCssColor(GetBorderColor(borders.Top)));
        }

        if (borders.Right != null)
        {
            border[Side.Right] = ToBorderStyle(borders.Right.LineStyle);
            border.SetRightColor(BorderRightWidth.FromValue(ClipValue.FromLength(Length.FromValueWithUnit(GetLineWidthPx(borders.Right), Length.Unit.pt))));
            border.SetRightWidth(BorderRightColor.FromColor(GetBorderColor(borders.Right)));
        }

        if (borders.Bottom != null)
        {
            border[Side.Bottom] = ToBorderStyle(borders.Bottom.LineStyle);
            border.SetBottomColor(BorderBottomWidth.FromValue(ClipValue.FromLength(Length.FromValueWithUnit(GetLineWidthPx(borders.Bottom), Length.Unit.pt))));
            border.SetBottomWidth(BorderColor2.FromColor(GetBorderColor(borders.Bottom)));
        }

        if (borders.Left != null)
        {
            border[Side.Left] = ToBorderStyle(borders.Left.LineStyle);
            border.SetLeftColor(BorderLeftWidth.FromValue(ClipValue.FromLength(Length.FromValueWithUnit(GetLineWidthPx(borders.Left), Length.Unit.pt))));
            border.SetLeftWidth(BorderLeftColor.FromColor(GetBorderColor(borders.Left)));
        }

        // The shorthand is appended before any border-style declaration, so those follow it in the
        // collection.
        declarations.Add(border);

        // When all sides share style and color, a single unprefixed border-style declaration is
        // derived from the top border alone; if Top is null, nothing further is added.
        if (border.AreStylesUniform() && border.AreColorsUniform())
        {
            #region Generate individual properties1

            if (borders.Top != null)
            {
                // Passing no side makes CreateStyleDeclaration name the property border-style; it
                // gets the raw LineWidth, not the scaled width.
                CssDeclaration2 borderStyle = CreateStyleDeclaration(borders.Top.LineStyle, borders.Top.LineWidth, null);
                if (borderStyle != null)
                {
                    declarations.Add(borderStyle);
                }
            }

            #endregion
        }
        else
        {
            #region Generate individual properties2

            // Otherwise each non-null side gets its own prefixed declaration, appended in the
            // order top, bottom, right, left.
            if (borders.Top != null)
            {
                CssDeclaration2 borderStyle = CreateStyleDeclaration(borders.Top.LineStyle, borders.Top.LineWidth, Side.Top);
                // A null result means CreateStyleDeclaration has no style text for that line
                // style, so the side contributes only through the shorthand.
                if (borderStyle != null)
                {
                    declarations.Add(borderStyle);
                }
            }

            if (borders.Bottom != null)
            {
                CssDeclaration2 borderStyle = CreateStyleDeclaration(borders.Bottom.LineStyle, borders.Bottom.LineWidth, Side.Bottom);
                if (borderStyle != null)
                {
                    declarations.Add(borderStyle);
                }
            }

            if (borders.Right != null)
            {
                CssDeclaration2 borderStyle = CreateStyleDeclaration(borders.Right.LineStyle, borders.Right.LineWidth, Side.Right);
                if (borderStyle != null)
                {
                    declarations.Add(borderStyle);
                }
            }

            if (borders.Left != null)
            {
                CssDeclaration2 borderStyle = CreateStyleDeclaration(borders.Left.LineStyle, borders.Left.LineWidth, Side.Left);
                if (borderStyle != null)
                {
                    declarations.Add(borderStyle);
                }
            }

            #endregion
        }

        // True even if every style declaration came back null, because the shorthand was already
        // appended.
        return true;
    }

    /// <summary>
    /// Reads specified Aspose border collection and stores the result in specified declaration collection.
    /// </summary>
    /// <param name="borders">Collection of borders</param>
    /// <param name="declarations">Declarations collection to which the generated CSS declaration should be added</param>
    /// <returns><see langword="true"/> if at least one border property was generated (e.g. border(1)-* for at least one border(1)),
    /// or <see langword="false"/> otherwise</returns>
    internal static Boolean AddCollapsedBorderRules(
        BorderCollection borders,
        DeclarationCollection declarations)
    {
        // Both arguments are checked here, unlike in AddBorderRules.
        if (borders == null)
        {
            throw new ArgumentNullException(nameof(borders), CommonMessages.ParameterIsNull);
        }

        if (declarations == null)
        {
            throw new ArgumentNullException(nameof(declarations), CommonMessages.ParameterIsNull);
        }

        // Visible sides are computed once and their count picks one of three outcomes.
        SideFlags visibleSides = GetVisibleSides(borders);

        if (visibleSides.Count() == 0)
        {
            return false;
        }
        else if (visibleSides.Count() == 1)
        {
            #region Single border only
            // A single visible side gets only its own side shorthand, plus its own padding when
            // its distance from text is non-zero.
            AddSideRules(visibleSides, borders, declarations, true);
            #endregion
        }
        else
        {
            // With two or more visible sides, AddBorderRules writes the shorthand and style
            // declarations, and one padding shorthand follows for all four sides.
            AddBorderRules(borders, declarations);
            // Each side's DistanceFromText becomes a pt length when non-zero and a unitless zero
            // otherwise. For example, top 4 with the rest 0 gives 4pt 0 0 0. All four side borders
            // are read here, so each must be non-null on this path.
            PaddingValue padding = new PaddingValue(PaddingTop.FromLength(MathHelper.IsNotZero(borders.Top.DistanceFromText) ? Length.FromValueWithUnit(borders.Top.DistanceFromText, Length.Unit.pt) : Length.UnitlessZero),
                                                    PaddingRight.FromLength(MathHelper.IsNotZero(borders.Right.DistanceFromText) ? Length.FromValueWithUnit(borders.Right.DistanceFromText, Length.Unit.pt) : Length.UnitlessZero),
                                                    BottomPaddingValue.FromLength(MathHelper.IsNotZero(borders.Bottom.DistanceFromText) ? Length.FromValueWithUnit(borders.Bottom.DistanceFromText, Length.Unit.pt) : Length.UnitlessZero),
                                                    PaddingLeft.FromLength(MathHelper.IsNotZero(borders.Left.DistanceFromText) ? Length.FromValueWithUnit(borders.Left.DistanceFromText, Length.Unit.pt) : Length.UnitlessZero));

            declarations.Add(padding);
        }

        // Reached only after declarations were appended on one of the two branches above.
        return true;
    }

    /// <summary>
    /// Reads specified Aspose borders and stores the result in specified declaration collection.
    /// </summary>
    /// <param name="all">Aspose border collection.</param>
    /// <param name="possibleTable">Border compared with the top border.</param>
    /// <param name="parentCell">Border of the parent cell compared with the top border.</param>
    /// <param name="possibleRow">Border compared with the bottom border.</param>
    /// <param name="declarations">Declarations collection to which the generated CSS declaration should be added.</param>
    /// <returns><see langword="true"/> if at least one border property was generated (e.g. border(1)-* for at least one border(1)),
    /// or <see langword="false"/> otherwise.</returns>
    [SuppressMessage("Style", "IDE0034:Simplify 'default' expression", Justification = "Keep for extreme clarity")]
    internal static Boolean AddMixedBorderRules(
        BorderCollection all,
        Border possibleTable,
        Border parentCell,
        Border possibleRow,
        DeclarationCollection declarations)
    {
        if (all == null)
        {
            throw new ArgumentNullException(nameof(all), CommonMessages.ParameterIsNull);
        }

        if (declarations == null)
        {
            throw new ArgumentNullException(nameof(declarations), CommonMessages.ParameterIsNull);
        }

        // With neither a table nor a row border to compare against, the result is exactly that of
        // AddCollapsedBorderRules.
        if (possibleTable == null && possibleRow == null)
        {
            return AddCollapsedBorderRules(all, declarations);
        }

        // Only sides that exist and are visible are candidates; with none, nothing is appended.
        SideFlags helpBorders = GetVisibleSides(all);

        if (helpBorders.Count() == 0)
        {
            return false;
        }

        // Working copy of the visible sides; sides equal to a neighbouring border are subtracted
        // from it below.
        SideFlags tableHelper = helpBorders;

        // Bottom is dropped when it equals the row border under CompareBorders and the inner
        // horizontal border is not visible. A null possibleRow never matches a non-null bottom.
        if (CompareBorders(all.Bottom, possibleRow) && !all.Horizontal.IsVisible)
        {
            tableHelper -= SideFlags.Bottom;
        }

        #region Top
        // Top is dropped when it equals the table border and the parent cell has no border, an
        // invisible one, or one equal to this top border.
        if (CompareBorders(all.Top, possibleTable))
        {
            if (parentCell == null || !parentCell.IsVisible || parentCell.IsVisible && CompareBorders(parentCell, all.Top))
            {
                tableHelper -= SideFlags.Top;
            }
        }
        #endregion
        // If every visible side was dropped, false is returned and nothing is appended, not even
        // padding.
        if (tableHelper.Count() == 0)
        {
            return false;
        }

        // One remaining side is written as a side shorthand with its own padding, and the method
        // returns without the padding shorthand below.
        if (tableHelper.Count() == 1)
        {
            #region Single border only
            AddSideRules(tableHelper, all, declarations, true);
            return true;
            #endregion
        }

        // All four sides remaining means nothing was dropped, so the full AddBorderRules output is
        // used.
        if (tableHelper.Count() == 4)
        {
            AddBorderRules(all, declarations);
        }
        else
        {
            #region Generate individual properties
            // Two or three sides get side shorthands without per-side padding, because the
            // shorthand below covers distances. For example, four visible sides with the bottom
            // matching the row give top, right and left shorthands.
            AddSideRules(tableHelper, all, declarations, false);
            #endregion
        }

        // Padding is written for all four sides, including any side dropped above, using pt for
        // non-zero distances and unitless zero otherwise. All four side borders must be non-null
        // here.
        PaddingValue padding = new PaddingValue(PaddingTop.FromLength(MathHelper.IsNotZero(all.Top.DistanceFromText) ? Length.FromValueWithUnit(all.Top.DistanceFromText, Length.Unit.pt) : Length.UnitlessZero),
                                                PaddingRight.FromLength(MathHelper.IsNotZero(all.Right.DistanceFromText) ? Length.FromValueWithUnit(all.Right.DistanceFromText, Length.Unit.pt) : Length.UnitlessZero),
                                                BottomPaddingValue.FromLength(MathHelper.IsNotZero(all.Bottom.DistanceFromText) ? Length.FromValueWithUnit(all.Bottom.DistanceFromText, Length.Unit.pt) : Length.UnitlessZero),
                                                PaddingLeft.FromLength(MathHelper.IsNotZero(all.Left.DistanceFromText) ? Length.FromValueWithUnit(all.Left.DistanceFromText, Length.Unit.pt) : Length.UnitlessZero));

        declarations.Add(padding);

        return true;
    }

    /// <summary>
    /// Parses the border object to CSS declaration list.
    /// </summary>
    /// <param name="border">The border.</param>
    /// <returns>CSS declarations of specified border object.</returns>
    [SuppressMessage("Style", "IDE0034:Simplify 'default' expression", Justification = "Keep for extreme clarity")]
    internal static DeclarationCollection BorderToRules(Border border)
    {
        // A fresh collection per call, so the caller owns the result and it is never shared.
        DeclarationCollection declarations = new DeclarationCollection();

        // A null or invisible border yields an empty collection rather than null.
        if (border == null || border.IsVisible == false)
        {
            return declarations;
        }

        // Uniform shorthand: mapped style, width scaled by GetLineWidthPx and written in pt, and
        // the color from GetBorderColor.
        BorderValue borderDeclaration = new BorderValue(
                                                BorderStyle.FromStyle(ToBorderStyle(border.LineStyle)),
                                                BorderWidth.FromUniform(ClipValue.FromLength(Length.FromValueWithUnit(GetLineWidthPx(border), Length.Unit.pt))),
                                                BorderColor.FromColorValue(GetBorderColor(border)));

        declarations.Add(borderDeclaration);

        // Padding is added only for a non-zero distance from text; a zero distance adds nothing.
        if (MathHelper.IsNotZero(border.DistanceFromText))
        {
            declarations.Add(PaddingValue.FromLength(Length.FromValueWithUnit(border.DistanceFromText, Length.Unit.pt)));
        }

        // Unprefixed border-style declaration built from the raw LineWidth, and skipped when the
        // line style has no text in CreateStyleDeclaration.
        CssDeclaration2 borderStyle = CreateStyleDeclaration(border.LineStyle, border.LineWidth, null);
        if (borderStyle != null)
        {
            declarations.Add(borderStyle);
        }

        return declarations;
    }
    #endregion

    #region Private methods

    /// <summary>
    /// Returns the sides of specified border collection whose borders are visible.
    /// </summary>
    /// <param name="borders">Collection of borders</param>
    /// <returns>The visible sides.</returns>
    private static SideFlags GetVisibleSides(BorderCollection borders)
    {
        // Starts from no sides, and a flag is added only for a side that exists and is visible.
        // Callers can therefore read any flagged side without a null check.
        SideFlags sides = SideFlags.None;
        bool top = borders.Top != null && borders.Top.IsVisible;
        bool right = borders.Right != null && borders.Right.IsVisible;
        bool bottom = borders.Bottom != null && borders.Bottom.IsVisible;
        bool left = borders.Left != null && borders.Left.IsVisible;

        if (top)
        {
            sides += SideFlags.Top;
        }

        if (right)
        {
            sides += SideFlags.Right;
        }

        if (bottom)
        {
            sides += SideFlags.Bottom;
        }

        if (left)
        {
            sides += SideFlags.Left;
        }

        return sides;
    }

    /// <summary>
    /// Adds the declarations of the available sides of specified borders.
    /// </summary>
    /// <param name="available">The sides for which the declarations are generated.</param>
    /// <param name="borders">The underlying borders.</param>
    /// <param name="declarations">The declarations to which the generated declarations are added.</param>
    /// <param name="padding">If set to <see langword="true" />, the distance from text is represented using padding property.</param>
    [SuppressMessage("Style", "IDE0034:Simplify 'default' expression", Justification = "Keep for extreme clarity")]
    private static void AddSideRules(SideFlags available, BorderCollection borders, DeclarationCollection declarations, Boolean padding)
    {
        // Each flagged side is dereferenced, so available must contain only non-null sides, as
        // GetVisibleSides guarantees.
        if (available[Side.Top])
        {
            TopBorder topDeclaration = new TopBorder(BorderTopStyle.FromStyleKind(ToBorderStyle(borders.Top.LineStyle)),
                                                     BorderTopWidth.FromKeyword(ClipValue.FromLength(Length.FromValueWithUnit(GetLineWidthPx(borders.Top), Length.Unit.pt))),
                                                     BorderTopColorValue.FromCssColor(GetBorderColor(borders.Top)));
            declarations.Add(topDeclaration);

            // Per-side padding is written only when requested and the distance is non-zero;
            // otherwise distances are left to the caller.
            if (padding && MathHelper.IsNotZero(borders.Top.DistanceFromText))
            {
                declarations.Add(PaddingTop.FromLength(Length.FromValueWithUnit(borders.Top.DistanceFromText, Length.Unit.pt)));
            }
        }

        // Same pattern as top: side shorthand of mapped style, scaled pt width and color, then
        // optional padding.
        if (available[Side.Right])
        {
            BorderRightDeclaration righDeclaration = new BorderRightDeclaration(BorderRightStyle.FromKeyword(ToBorderStyle(borders.Right.LineStyle)),
                                                                                BorderRightWidth.FromValue(ClipValue.FromLength(Length.FromValueWithUnit(GetLineWidthPx(borders.Right), Length.Unit.pt))),
                                                                                BorderRightColor.FromColor(GetBorderColor(borders.Right)));
            declarations.Add(righDeclaration);

            if (padding && MathHelper.IsNotZero(borders.Right.DistanceFromText))
            {
                declarations.Add(PaddingRight.FromLength(Length.FromValueWithUnit(borders.Right.DistanceFromText, Length.Unit.pt)));
            }
        }

        if (available[Side.Bottom])
        {
            // The bottom shorthand uses the same style, width and color helpers as the other
            // sides.
            BorderBottomDeclaration bottomDeclaration = new BorderBottomDeclaration(BorderBottomStyle.FromLength(ToBorderStyle(borders.Bottom.LineStyle)),
                                                                                    BorderBottomWidth.FromValue(ClipValue.FromLength(Length.FromValueWithUnit(GetLineWidthPx(borders.Bottom), Length.Unit.pt))),
                                                                                    BorderColor2.FromColor(GetBorderColor(borders.Bottom)));
            declarations.Add(bottomDeclaration);

            if (padding && MathHelper.IsNotZero(borders.Bottom.DistanceFromText))
            {
                declarations.Add(BottomPaddingValue.FromLength(Length.FromValueWithUnit(borders.Bottom.DistanceFromText, Length.Unit.pt)));
            }
        }

        if (available[Side.Left])
        {
            // Left is handled last, so side declarations are appended in the order top, right,
            // bottom, left.
            BorderLeftValue leftDeclaration = new BorderLeftValue(BorderLeftStyle.FromStyleKind(ToBorderStyle(borders.Left.LineStyle)),
                                                                  BorderLeftWidth.FromValue(ClipValue.FromLength(Length.FromValueWithUnit(GetLineWidthPx(borders.Left), Length.Unit.pt))),
                                                                  BorderLeftColor.FromColor(GetBorderColor(borders.Left)));
            declarations.Add(leftDeclaration);

            if (padding && MathHelper.IsNotZero(borders.Left.DistanceFromText))
            {
                declarations.Add(PaddingLeft.FromLength(Length.FromValueWithUnit(borders.Left.DistanceFromText, Length.Unit.pt)));
            }
        }
    }

    /// <summary>
    /// Parses the specified border and creates the corresponding CSS declaration.
    /// </summary>
    /// <param name="appliedTo">The specific border of an element to apply the declaration to. If set to <see langword="null"/>, the parsed border is used as the general border for the element.</param>
    /// <returns>
    /// CSS declaration or <see langword="null"/> if specified border does not contain sufficient data 
    /// for creating complete CSS border declaration (e.g. underlying Aspose border is specified as None).
    /// </returns>
    [SuppressMessage("Style", "IDE0034:Simplify 'default' expression", Justification = "Keep for extreme clarity")]
    private static CssDeclaration2 CreateStyleDeclaration(LineStyle original, Double width, Side? appliedTo)
    {
        // An empty prefix gives border-style; a side such as Top gives border-top-style.
        String side = String.Empty;
        if (appliedTo.HasValue)
        {
            switch (appliedTo.GetValueOrDefault())
            {
                case Side.Bottom:
                    side = "bottom-";
                    break;

                case Side.Left:
                    side = "left-";
                    break;

                case Side.Right:
                    side = "right-";
                    break;

                case Side.Top:
                    side = "top-";
                    break;
            }
        }
        // For example, Triple with width 0.5 and side Top yields border-top-style with value 0.5pt
        // double.
        switch (original)
        {
            case LineStyle.Hairline:
                // Invariant culture keeps the decimal separator a dot regardless of the current
                // thread culture.
                return new CssDeclaration2($"border-{side}style", $"{width.ToString(CultureInfo.InvariantCulture)}pt solid");

            case LineStyle.Thick:
                return new CssDeclaration2($"border-{side}style", $"{width.ToString(CultureInfo.InvariantCulture)}pt solid");

            case LineStyle.Wave:
                return new CssDeclaration2($"border-{side}style", $"{width.ToString(CultureInfo.InvariantCulture)}pt solid");

            // Some styles carry only a keyword, with no width.
            case LineStyle.DashDotStroked:
                return new CssDeclaration2($"border-{side}style", "dashed");

            case LineStyle.DashSmallGap:
                // These styles have no declaration; callers check for null and add nothing.
                return null;

            case LineStyle.DashLargeGap:
                return new CssDeclaration2($"border-{side}style", "dashed");

            case LineStyle.Dot:
                return null;

            case LineStyle.DotDash:
                return new CssDeclaration2($"border-{side}style", "dotted");

            case LineStyle.DotDotDash:
                return new CssDeclaration2($"border-{side}style", "dotted");

            case LineStyle.Double:
                return null;

            case LineStyle.DoubleWave:
                return new CssDeclaration2($"border-{side}style", "double");

            case LineStyle.None:
                return null;

            case LineStyle.Single:
                return null;

            case LineStyle.Triple:
                // The thin/thick multi-line styles all render as a width followed by double.
                return new CssDeclaration2($"border-{side}style", $"{width.ToString(CultureInfo.InvariantCulture)}pt double");

            case LineStyle.ThickThinSmallGap:
                return new CssDeclaration2($"border-{side}style", $"{width.ToString(CultureInfo.InvariantCulture)}pt double");

            case LineStyle.ThickThinMediumGap:
                return new CssDeclaration2($"border-{side}style", $"{width.ToString(CultureInfo.InvariantCulture)}pt double");

            case LineStyle.ThickThinLargeGap:
                return new CssDeclaration2($"border-{side}style", $"{width.ToString(CultureInfo.InvariantCulture)}pt double");

            case LineStyle.ThinThickSmallGap:
                return new CssDeclaration2($"border-{side}style", $"{width.ToString(CultureInfo.InvariantCulture)}pt double");

            case LineStyle.ThinThickMediumGap:
                return new CssDeclaration2($"border-{side}style", $"{width.ToString(CultureInfo.InvariantCulture)}pt double");

            case LineStyle.ThinThickLargeGap:
                return new CssDeclaration2($"border-{side}style", $"{width.ToString(CultureInfo.InvariantCulture)}pt double");

            case LineStyle.ThinThickThinSmallGap:
                return new CssDeclaration2($"border-{side}style", $"{width.ToString(CultureInfo.InvariantCulture)}pt double");

            case LineStyle.ThinThickThinMediumGap:
                return new CssDeclaration2($"border-{side}style", $"{width.ToString(CultureInfo.InvariantCulture)}pt double");

            case LineStyle.ThinThickThinLargeGap:
                return new CssDeclaration2($"border-{side}style", $"{width.ToString(CultureInfo.InvariantCulture)}pt double");

            case LineStyle.Emboss3D:
                return null;

            case LineStyle.Engrave3D:
                return null;

            case LineStyle.Outset:
                return new CssDeclaration2($"border-{side}style", $"{width.ToString(CultureInfo.InvariantCulture)}pt outset");

            case LineStyle.Inset:
                return new CssDeclaration2($"border-{side}style", $"{width.ToString(CultureInfo.InvariantCulture)}pt inset");

            // Line styles not listed also yield null.
            default:
                return null;
        }
    }

    /// <summary>
    /// Parses a underlying border type.
    /// </summary>
    /// <param name="underlying">The border type.</param>
    /// <returns>The border style.</returns>
    private static BorderStyle2 ToBorderStyle(LineStyle underlying)
    {
        // Maps each line style to one CSS border style keyword; unlisted styles fall to Solid.
        switch (underlying)
        {
            case LineStyle.None:
                return BorderStyle2.None;
            case LineStyle.Single:
            case LineStyle.Thick:
            case LineStyle.Hairline:
            case LineStyle.Wave:
                return BorderStyle2.Solid;
            case LineStyle.Double:
            case LineStyle.Triple:
            case LineStyle.DoubleWave:
                return BorderStyle2.Double;
            // DashDotStroked and both dot-dash styles map to dotted rather than dashed.
            case LineStyle.Dot:
            case LineStyle.DotDash:
            case LineStyle.DotDotDash:
            case LineStyle.DashDotStroked:
                return BorderStyle2.Dotted;
            // The thin/thick multi-line styles map to dashed here, while CreateStyleDeclaration
            // gives them double.
            case LineStyle.DashLargeGap:
            case LineStyle.ThinThickSmallGap:
            case LineStyle.ThickThinSmallGap:
            case LineStyle.ThinThickThinSmallGap:
            case LineStyle.ThinThickMediumGap:
            case LineStyle.ThickThinMediumGap:
            case LineStyle.ThinThickThinMediumGap:
            case LineStyle.ThinThickLargeGap:
            case LineStyle.ThickThinLargeGap:
            case LineStyle.ThinThickThinLargeGap:
            case LineStyle.DashSmallGap:
                return BorderStyle2.Dashed;
            case LineStyle.Emboss3D:
                return BorderStyle2.Groove;
            case LineStyle.Engrave3D:
                return BorderStyle2.Ridge;
            case LineStyle.Inset:
                return BorderStyle2.Inset;
            case LineStyle.Outset:
                return BorderStyle2.Outset;
            default:
                return BorderStyle2.Solid;
        }
    }

    /// <summary>
    /// Scales LineWidth by a per-style factor; callers write the result in pt. For example, Double
    /// with LineWidth 0.5 gives 1.5, and Wave with 1 gives 2.5.
    /// </summary>
    [SuppressMessage("Style", "IDE0034:Simplify 'default' expression", Justification = "Keep for extreme clarity")]
    internal static Double GetLineWidthPx(Border border)
    {
        LineStyle asposeLineStyle = border.LineStyle;
        switch (asposeLineStyle)
        {
            case LineStyle.Hairline:
                return border.LineWidth * 0.75;

            case LineStyle.Thick:
                return border.LineWidth * 0.75;

            case LineStyle.Wave:
                return border.LineWidth * 2.5;

            case LineStyle.Double:
                return border.LineWidth * 3.0;

            case LineStyle.DoubleWave:
                return border.LineWidth * 6.75;

            case LineStyle.Triple:
                return border.LineWidth * 5.0;

            case LineStyle.ThinThickSmallGap:
                return border.LineWidth * 2.5;

            case LineStyle.ThickThinSmallGap:
                return border.LineWidth * 2.5;

            case LineStyle.ThinThickThinSmallGap:
                return border.LineWidth * 4.0;

            case LineStyle.ThinThickMediumGap:
                return border.LineWidth * 2.0;

            case LineStyle.ThickThinMediumGap:
                return border.LineWidth * 2.0;

            case LineStyle.ThinThickThinMediumGap:
                return border.LineWidth * 3.0;

            case LineStyle.ThinThickLargeGap:
                return border.LineWidth * 3.25;

            case LineStyle.ThickThinLargeGap:
                return border.LineWidth * 3.25;

            case LineStyle.ThinThickThinLargeGap:
                return border.LineWidth * 5.0;

            // These styles, and any unlisted one, return LineWidth unchanged.
            case LineStyle.None:
            case LineStyle.Single:
            case LineStyle.Dot:
            case LineStyle.DashLargeGap:
            case LineStyle.DotDash:
            case LineStyle.DotDotDash:
            case LineStyle.DashSmallGap:
            case LineStyle.DashDotStroked:
            case LineStyle.Emboss3D:
            case LineStyle.Engrave3D:
            case LineStyle.Outset:
            case LineStyle.Inset:
            default:
                return border.LineWidth;
        }
    }

    /// <summary>
    /// Returns the CSS color of specified border.
    /// </summary>
    /// <param name="border">The border.</param>
    /// <returns>A CSS color.</returns>
    private static PackedColor GetBorderColor(Border border)
    {
        // A visible line with a style other than None but no color set is given black.
        if (border.Color.IsEmpty && border.IsVisible && border.LineStyle != LineStyle.None)
        {
            return PackedColor.NamedColors.BasicColors.Black;
        }

        // In every other case the border's own color is converted, including an empty color on an
        // invisible or None border.
        return PackedColor.FromColor(border.Color);
    }
    #endregion

    #region Internal types

    /// <summary>
    /// Compares two borders by visibility, color, line style and width; distance from text is
    /// ignored.
    /// </summary>
    private static Boolean CompareBorders(Border first, Border second)
    {
        // The same reference, including both null, counts as equal.
        if (ReferenceEquals(first, second))
        {
            return true;
        }

        // Exactly one null border is never equal to the other.
        if (first == default(Border) || second == default(Border))
        {
            return false;
        }

        // Line widths only need to be close per MathHelper.AreClose, not exactly equal.
        return (first.IsVisible == second.IsVisible)
            && (first.Color == second.Color)
            && (first.LineStyle == second.LineStyle)
            && MathHelper.AreClose(first.LineWidth, second.LineWidth);
    }
    #endregion
}
