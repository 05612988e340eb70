/*
 * Gathers text-frame layout values for a shape from a stack of declaration collections held by a
 * Resolver. ReadAll fills each field through a private static reader and its setter, then throws
 * if width, thickness, spacing, indent and column count are all zero. Each reader walks the
 * resolver's items from the last index down to 0. It takes its value from the first collection
 * containing the relevant resolved property name, so later items win. It falls back to zero, or to
 * Center for the anchor. Until ReadAll runs, the getters return the fields' default values.
 */
using System;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;
using Color = System.Drawing.Color;

internal sealed class ShapeTextFormat
{
    private readonly Resolver models;
    private float thickness;
    private float width;
    private int columnCount;
    private float indent;
    private float spacing;
    private Aspose.Slides.TextAnchorType anchor;
    private float rotation;
    private Aspose.Slides.FillType fillKind;
    private Color color;
    private double transparency;
    private Aspose.Slides.LineDashStyle dashStyle;

    /// <summary>
    /// Stores the resolver only, and nothing is read until ReadAll.
    /// </summary>
    internal ShapeTextFormat(Resolver models)
    {
        this.models = models;
    }

    internal float Thickness()
    {
        return this.thickness;
    }

    private void SetThickness(float value)
    {
        this.thickness = value;
    }

    internal float Width()
    {
        return this.width;
    }

    private void SetWidth(float value)
    {
        this.width = value;
    }

    internal int ColumnCount()
    {
        return this.columnCount;
    }

    private void SetColumnCount(int value)
    {
        this.columnCount = value;
    }

    internal float Indent()
    {
        return this.indent;
    }

    private void SetIndent(float value)
    {
        this.indent = value;
    }

    internal float Spacing()
    {
        return this.spacing;
    }

    private void SetSpacing(float value)
    {
        this.spacing = value;
    }

    internal Aspose.Slides.TextAnchorType Anchor()
    {
        return this.anchor;
    }

    private void SetAnchor(Aspose.Slides.TextAnchorType value)
    {
        this.anchor = value;
    }

    internal float Rotation()
    {
        return this.rotation;
    }

    private void SetRotation(float value)
    {
        this.rotation = value;
    }

    internal Aspose.Slides.FillType FillKind()
    {
        return this.fillKind;
    }

    internal Color Color()
    {
        return this.color;
    }

    internal double Transparency()
    {
        return this.transparency;
    }

    internal Aspose.Slides.LineDashStyle DashStyle()
    {
        return this.dashStyle;
    }

    /// <summary>
    /// Thickness is returned in points. A length already in points is returned unchanged, and any
    /// other unit goes through Length.To. For example, if both item 0 and item 2 hold the
    /// declaration, item 2's value is used.
    /// </summary>
    private static float ReadThickness(Resolver models)
    {
        for (int i = models.GetItemCount() - 1; i >= 0; i--)
        {
            DeclarationCollection modelSpecifications = models.GetItems()[i];
            if (modelSpecifications.Contains(StringResolver.bsm(-1069046483)))
            {
                Length length = modelSpecifications.GetDeclaration<Height>().GetLength();
                if (length.UnitType == Length.Unit.Pt)
                {
                    return length.FloatValue;
                }

                return length.To(Length.Unit.Pt);
            }
        }

        return 0f;
    }

    /// <summary>
    /// Returns the raw FloatValue without unit conversion. CssWidth.GetLength throws if the stored
    /// width is unset or a keyword.
    /// </summary>
    private static float ReadWidth(Resolver models)
    {
        for (int i = models.GetItemCount() - 1; i >= 0; i--)
        {
            DeclarationCollection modelSpecifications = models.GetItems()[i];
            if (modelSpecifications.Contains(StringResolver.bsm(-1069045917)))
            {
                return modelSpecifications.GetDeclaration<CssWidth>().GetLength().FloatValue;
            }
        }

        return 0f;
    }

    /// <summary>
    /// Returns AsNumber of the declaration in the last matching collection, or 0 when none matches.
    /// </summary>
    private static int ReadColumnCount(Resolver models)
    {
        for (int i = models.GetItemCount() - 1; i >= 0; i--)
        {
            DeclarationCollection modelSpecifications = models.GetItems()[i];
            if (modelSpecifications.Contains(StringResolver.bsm(-1069137389)))
            {
                return modelSpecifications.GetDeclaration<ZIndex>().AsNumber();
            }
        }

        return 0;
    }

    /// <summary>
    /// Like ReadWidth, this returns the raw FloatValue without converting units.
    /// </summary>
    private static float ReadIndent(Resolver models)
    {
        for (int i = models.GetItemCount() - 1; i >= 0; i--)
        {
            DeclarationCollection modelSpecifications = models.GetItems()[i];
            if (modelSpecifications.Contains(StringResolver.bsm(-1069049735)))
            {
                return modelSpecifications.GetDeclaration<SizeValue>().GetLength().FloatValue;
            }
        }

        return 0f;
    }

    /// <summary>
    /// Also returns the raw FloatValue, from the LeftOffset declaration of the last matching
    /// collection.
    /// </summary>
    private static float ReadSpacing(Resolver models)
    {
        for (int i = models.GetItemCount() - 1; i >= 0; i--)
        {
            DeclarationCollection modelSpecifications = models.GetItems()[i];
            if (modelSpecifications.Contains(StringResolver.bsm(-1069068612)))
            {
                return modelSpecifications.GetDeclaration<LeftOffset>().GetLength().FloatValue;
            }
        }

        return 0f;
    }

    /// <summary>
    /// The anchor is mapped only when the matching collection also has an entry under the category
    /// of DisplayValue.Ellipsis; a collection lacking that entry is skipped, and the search goes on
    /// to earlier items. aui maps to Justified. Start and End alignments with OverflowSafety.None
    /// map to Top and Bottom, and any other alignment maps to Center.
    /// </summary>
    private static Aspose.Slides.TextAnchorType ReadAnchor(Resolver models)
    {
        for (int i = models.GetItemCount() - 1; i >= 0; i--)
        {
            DeclarationCollection modelSpecifications = models.GetItems()[i];
            if (modelSpecifications.Contains(StringResolver.bsm(-1069136822)))
            {
                if (modelSpecifications[DisplayValue.Ellipsis.Category()] != null)
                {
                    AnchorValue align = modelSpecifications.GetDeclaration<AnchorValue>();
                    if (align.Equals(AnchorValue.aui))
                    {
                        return Aspose.Slides.TextAnchorType.Justified;
                    }

                    if (align.Equals(AnchorValue.aum(OverflowSafety.None, AlignItems.Start)))
                    {
                        return Aspose.Slides.TextAnchorType.Top;
                    }

                    if (align.Equals(AnchorValue.aum(OverflowSafety.None, AlignItems.End)))
                    {
                        return Aspose.Slides.TextAnchorType.Bottom;
                    }

                    return Aspose.Slides.TextAnchorType.Center;
                }
            }
        }

        return Aspose.Slides.TextAnchorType.Center;
    }

    /// <summary>
    /// Takes the first transform item via dch, unwraps it and returns its ixd value, or 0 when no
    /// collection has a transform.
    /// </summary>
    private static float ReadRotation(Resolver models)
    {
        for (int i = models.GetItemCount() - 1; i >= 0; i--)
        {
            DeclarationCollection modelSpecifications = models.GetItems()[i];
            if (modelSpecifications.Contains(StringResolver.bsm(-1069082601)))
            {
                return ((DefaultValueWrapper)modelSpecifications.GetDeclaration<TransformValue>().GetItems().dch()).Unwrap().ixd();
            }
        }

        return 0f;
    }

    /// <summary>
    /// Anchor and rotation are not part of this test, so a shape with only those set still makes
    /// ReadAll throw.
    /// </summary>
    internal bool HasAnyValue()
    {
        return this.Width() != 0f || this.Thickness() != 0f || this.Spacing() != 0f || this.Indent() != 0f || this.ColumnCount() != 0;
    }

    /// <summary>
    /// The readers run in this order, and any of them may throw on its own declaration before the
    /// final check. Returns this so the call can be chained.
    /// </summary>
    internal ShapeTextFormat ReadAll()
    {
        SetThickness(ReadThickness(models));
        SetWidth(ReadWidth(models));
        SetColumnCount(ReadColumnCount(models));
        SetIndent(ReadIndent(models));
        SetSpacing(ReadSpacing(models));
        SetAnchor(ReadAnchor(models));
        SetRotation(ReadRotation(models));
        if (!HasAnyValue())
        {
            throw new ArgumentException(StringResolver.bsm(-1069182798), StringResolver.bsm(-1069182957));
        }

        return this;
    }
}
