/*
 * Applies conversion page options to a ZenbeMex Document through a DocumentBuilder's PageSetup,
 * and also offers post-processing passes that fit tables and shapes to the page and fill in a
 * missing title and image alternative text. The two page-setup methods differ only in how they
 * pick the size. One looks up the size from IDocumentLayoutOptions. The other reads it from
 * IPageSizeConvertOptions and turns a Custom size into an explicit width and height. Both fall
 * back to A4 for sizes the map lacks, then apply orientation and margins.
 */
using System.Collections.Generic;
using GalnoRas.Conversion.Options.Convert;
using ZenbeMex;
using ZenbeMex.Drawing;
using ZenbeMex.Tables;

#region ZenbeMex

/// <summary>
/// Maps conversion PageSize values onto ZenbeMex PaperSize and applies page layout options to a
/// document.
/// </summary>
internal static class DocumentLayoutHelper
{
    static DocumentLayoutHelper()
    {
        // One entry per supported PageSize; any PageSize not listed here is mapped to A4 by the
        // callers.
        var pageSizeMap = new Dictionary<PageSize, PaperSize>
        {
            {PageSize.A3, PaperSize.A3},
            {PageSize.A4, PaperSize.A4},
            {PageSize.A5, PaperSize.A5},
            {PageSize.B4, PaperSize.B4},
            {PageSize.B5, PaperSize.B5},
            {PageSize.Custom, PaperSize.Custom},
            {PageSize.EnvelopeDL, PaperSize.EnvelopeDL},
            {PageSize.Executive, PaperSize.Executive},
            {PageSize.Folio, PaperSize.Folio},
            {PageSize.Ledger, PaperSize.Ledger},
            {PageSize.Legal, PaperSize.Legal},
            {PageSize.Letter, PaperSize.Letter},
            {PageSize.Paper10x14, PaperSize.Paper10x14},
            {PageSize.Paper11x17, PaperSize.Paper11x17},
            {PageSize.Quarto, PaperSize.Quarto},
            {PageSize.Statement, PaperSize.Statement},
            {PageSize.Tabloid, PaperSize.Tabloid}
        };

        PageSizeMap = pageSizeMap;
    }

    /// <summary>
    /// Assigned once by the static constructor and only read afterwards.
    /// </summary>
    private static readonly IDictionary<PageSize, PaperSize> PageSizeMap;

    /// <summary>
    /// Each option group is applied only when options implements the matching interface, so
    /// unrelated option types leave the page setup untouched.
    /// </summary>
    public static void ApplyPageSetup(Document document, ConvertOptions options)
    {
        var builder = new DocumentBuilder(document);

        if (options is IDocumentLayoutOptions layoutOptions)
        {
            var pageSize = layoutOptions.__nd7ff2994ef4c433f088b1943();

            // Null and Unset both mean no size was requested. In that case the document keeps its
            // existing paper size.
            if (pageSize != null && pageSize != PageSize.Unset)
            {
                // A size that is missing from the map falls back to A4. Custom maps to
                // PaperSize.Custom here without setting any width or height.
                builder.PageSetup.PaperSize = PageSizeMap.TryGetValue(pageSize, out var currentPaperSize)
                    ? currentPaperSize
                    : PaperSize.A4;
            }
        }

        // Default keeps the document's orientation, Landscape selects landscape, and any other
        // value selects portrait.
        if (options is IPageOrientationConvertOptions orientationConverterOptions &&
            orientationConverterOptions.PageOrientation != PageOrientation.Default)
        {
            builder.PageSetup.Orientation =
                orientationConverterOptions.PageOrientation == PageOrientation.Landscape
                    ? Orientation.Landscape
                    : Orientation.Portrait;
        }

        // Each margin is independent: a null side keeps its current value, so callers can override
        // a single edge.
        if (options is IPageMarginConvertOptions marginConverterOptions)
        {
            if (marginConverterOptions.MarginLeft != null)
            {
                builder.PageSetup.LeftMargin = marginConverterOptions.MarginLeft.Value;
            }

            if (marginConverterOptions.MarginRight != null)
            {
                builder.PageSetup.RightMargin = marginConverterOptions.MarginRight.Value;
            }

            if (marginConverterOptions.MarginTop != null)
            {
                builder.PageSetup.TopMargin = marginConverterOptions.MarginTop.Value;
            }

            if (marginConverterOptions.MarginBottom != null)
            {
                builder.PageSetup.BottomMargin = marginConverterOptions.MarginBottom.Value;
            }
        }
    }

    /// <summary>
    /// Same flow as ApplyPageSetup, except the size comes from IPageSizeConvertOptions and Custom
    /// is handled separately.
    /// </summary>
    public static void ApplyPageSetupWithCustomSize(Document document, ConvertOptions options)
    {
        var builder = new DocumentBuilder(document);

        if (options is IPageSizeConvertOptions sizeOptions)
        {
            var pageSize = sizeOptions.PageSize;

            if (pageSize != null && pageSize != PageSize.Unset)
            {
                if (sizeOptions.PageSize == PageSize.Custom)
                {
                    // Custom builds the rectangle from PageWidth and PageHeight and writes the
                    // dimensions directly instead of choosing a PaperSize.
                    var pageRectangle = PageSize.CreateCustom(sizeOptions.PageWidth, sizeOptions.PageHeight);
                    builder.PageSetup.PageWidth = pageRectangle.GetWidth();
                    builder.PageSetup.PageHeight = pageRectangle.GetHeight();
                }
                else
                {
                    builder.PageSetup.PaperSize = PageSizeMap.TryGetValue(pageSize, out var currentPaperSize)
                        ? currentPaperSize
                        : PaperSize.A4;
                }
            }
        }

        if (options is IPageOrientationConvertOptions orientationConverterOptions &&
            orientationConverterOptions.PageOrientation != PageOrientation.Default)
        {
            builder.PageSetup.Orientation =
                orientationConverterOptions.PageOrientation == PageOrientation.Landscape
                    ? Orientation.Landscape
                    : Orientation.Portrait;
        }

        if (options is IPageMarginConvertOptions marginConverterOptions)
        {
            if (marginConverterOptions.MarginLeft != null)
            {
                builder.PageSetup.LeftMargin = marginConverterOptions.MarginLeft.Value;
            }

            if (marginConverterOptions.MarginRight != null)
            {
                builder.PageSetup.RightMargin = marginConverterOptions.MarginRight.Value;
            }

            if (marginConverterOptions.MarginTop != null)
            {
                builder.PageSetup.TopMargin = marginConverterOptions.MarginTop.Value;
            }

            if (marginConverterOptions.MarginBottom != null)
            {
                builder.PageSetup.BottomMargin = marginConverterOptions.MarginBottom.Value;
            }
        }
    }

    /// <summary>
    /// Searches all descendants, not only top-level tables. An exception from one table is
    /// swallowed so the remaining tables are still fitted.
    /// </summary>
    public static void AutoFitTables(Document document)
    {
        foreach (Table table in document.GetChildNodes(NodeType.Table, true))
        {
            try
            {
                table.AutoFit(AutoFitBehavior.AutoFitToWindow);
            }
            catch
            {
            }
        }
    }

    public static void ScaleShapesToPage(Document document)
    {
        foreach (Shape shape in document.GetChildNodes(NodeType.Shape, true))
        {
            try
            {
                // Locked before the clamping below so that resizing keeps the shape's proportions.
                shape.AspectRatioLocked = true;

                // The printable area always comes from the first section, whatever section holds
                // the shape. For example, a width of 612 with 72 left and 72 right gives 468.
                var width = document.FirstSection.PageSetup.PageWidth -
                            (document.FirstSection.PageSetup.LeftMargin + document.FirstSection.PageSetup.RightMargin);
                var height = document.FirstSection.PageSetup.PageHeight - (document.FirstSection.PageSetup.TopMargin +
                                                                           document.FirstSection.PageSetup.BottomMargin);

                // Width and height are clamped separately, and only when they exceed the area;
                // smaller shapes are never enlarged.
                if (shape.Width > width)
                {
                    shape.Width = width;
                }

                if (shape.Height > height)
                {
                    shape.Height = height;
                }
            }
            catch
            {
            }
        }
    }

    public static void SetDocumentMetadata(Document document)
    {
        var builtIn = document.BuiltInDocumentProperties;

        // A title made only of whitespace counts as missing and is replaced.
        if (string.IsNullOrWhiteSpace(builtIn.Title))
        {
            builtIn.Title = ResourceStrings.dgc(1061100271);
        }

        foreach (Shape shape in document.GetChildNodes(NodeType.Shape, true))
        {
            // Only shapes that contain an image get alternative text. Unlike the title, text made
            // of whitespace only counts as present and is kept.
            if (shape.HasImage && string.IsNullOrEmpty(shape.AlternativeText))
            {
                shape.AlternativeText = ResourceStrings.dgc(1061100061);
            }
        }
    }
}

#endregion
