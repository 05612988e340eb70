using System;

namespace DraneZo.Annotations;

/// <summary>
/// Represents the printer mark annotation.
/// </summary>
public abstract class PrinterMarkAnnotation : Annotation
{
    /// <summary>
    /// Prepares the printer mark for printing in the bleeding area.
    /// </summary>
    protected abstract void MoveOutsideOfPageBox();

    /// <summary>
    /// Initializes a new instance of the <see cref="PrinterMarkAnnotation"/> class.
    /// </summary>
    /// <param name="page">The parent page.</param>
    /// <param name="rect">The rectangle area.</param>
    protected PrinterMarkAnnotation(Page page, Rectangle rect) : base(page, rect)
    {
        // The key is set through Update when present and Add otherwise, so the constructor works
        // whether or not the base already wrote the entry.
        if (GetDictionary().ContainsKey(StringDecoder2.GetString(1580230355)))
        {
            GetDictionary().Update(StringDecoder2.GetString(1580230355), new PathReference(StringDecoder2.GetString(1581210063)));
        }
        else
        {
            GetDictionary().Add(StringDecoder2.GetString(1580230355), new PathReference(StringDecoder2.GetString(1581210063)));
        }

        // Marks are made read-only so they cannot be edited or moved like content annotations;
        // existing flags are kept.
        Flags |= AnnotationFlags.ReadOnly;
    }

    /// <inheritdoc />
    internal override bool IsPrinterMark()
    {
        return true;
    }

    /// <summary>
    /// Determines whether the printer mark is out of the page box.
    /// </summary>
    /// <returns><c>true</c> if the printer mark is out of the page box; otherwise, <c>false</c>.</returns>
    protected virtual bool IsOutsideOfPageBox()
    {
        return IsOutsideOfPageBox(GetParentPage().TrimBox);
    }

    /// <summary>
    /// Determines whether the printer mark is out of the specific page box.
    /// </summary>
    /// <param name="pageBox">The specific page box.</param>
    /// <returns><c>true</c> if the printer mark is out of the page box; otherwise, <c>false</c>.</returns>
    protected bool IsOutsideOfPageBox(Rectangle pageBox)
    {
        // Rect is read once so all four corner tests use the same rectangle.
        var rect = Rect;

        // The mark counts as outside only when none of its four corners lies in the box; one
        // corner inside is enough to return false. A mark straddling the box edge is therefore
        // treated as inside.
        if (pageBox.Contains(new Point(rect.LLX, rect.LLY), false))
        {
            return false;
        }

        if (pageBox.Contains(new Point(rect.LLX, rect.URY), false))
        {
            return false;
        }

        if (pageBox.Contains(new Point(rect.URX, rect.LLY), false))
        {
            return false;
        }

        if (pageBox.Contains(new Point(rect.URX, rect.URY), false))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Adds the printer marks to the document.
    /// </summary>
    /// <param name="document">The document.</param>
    /// <param name="marksKind">The kind of printer mark.</param>
    /// <exception cref="ArgumentNullException"><paramref name="document"/> is <c>null</c>.</exception>
    public static void AddPrinterMarks(Document document, PrinterMarksKind marksKind)
    {
        if (document == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581210073));
        }

        // None adds nothing, so the page loop is skipped.
        if (marksKind == PrinterMarksKind.None)
        {
            return;
        }

        foreach (Page page in document.Pages)
        {
            AddPrinterMarks(page, marksKind);
        }
    }

    /// <summary>
    /// Adds the printer marks to the page.
    /// </summary>
    /// <param name="page">The page.</param>
    /// <param name="marksKind">The kind of printer mark.</param>
    /// <exception cref="ArgumentNullException"><paramref name="page"/> is <c>null</c>.</exception>
    public static void AddPrinterMarks(Page page, PrinterMarksKind marksKind)
    {
        if (page == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581210066));
        }

        // Flags are tested independently, so any combination adds each selected mark set in this
        // fixed order.
        if (marksKind == PrinterMarksKind.None)
        {
            return;
        }

        if (marksKind.HasFlagFast(PrinterMarksKind.TrimMarks))
        {
            AddTrimMark(page);
        }

        if (marksKind.HasFlagFast(PrinterMarksKind.BleedMarks))
        {
            AddBleedMarks(page);
        }

        if (marksKind.HasFlagFast(PrinterMarksKind.RegistrationMarks))
        {
            AddRegistrationMarks(page);
        }

        if (marksKind.HasFlagFast(PrinterMarksKind.ColorBars))
        {
            AddColorBarMarks(page);
        }

        if (marksKind.HasFlagFast(PrinterMarksKind.PageInformation))
        {
            AddPageInformation(page);
        }
    }

    private static void AddTrimMark(Page page)
    {
        page.Annotations.Add(new TrimMarkAnnotation(page, PrinterMarkCornerPosition.TopLeft));
        page.Annotations.Add(new TrimMarkAnnotation(page, PrinterMarkCornerPosition.TopRight));
        page.Annotations.Add(new TrimMarkAnnotation(page, PrinterMarkCornerPosition.BottomLeft));
        page.Annotations.Add(new TrimMarkAnnotation(page, PrinterMarkCornerPosition.BottomRight));
    }

    private static void AddBleedMarks(Page page)
    {
        page.Annotations.Add(new BleedMarkAnnotation(page, PrinterMarkCornerPosition.TopLeft));
        page.Annotations.Add(new BleedMarkAnnotation(page, PrinterMarkCornerPosition.TopRight));
        page.Annotations.Add(new BleedMarkAnnotation(page, PrinterMarkCornerPosition.BottomLeft));
        page.Annotations.Add(new BleedMarkAnnotation(page, PrinterMarkCornerPosition.BottomRight));
    }

    private static void AddRegistrationMarks(Page page)
    {
        page.Annotations.Add(new RegistrationMarkAnnotation(page, PrinterMarkSidePosition.Top));
        page.Annotations.Add(new RegistrationMarkAnnotation(page, PrinterMarkSidePosition.Bottom));
        page.Annotations.Add(new RegistrationMarkAnnotation(page, PrinterMarkSidePosition.Left));
        page.Annotations.Add(new RegistrationMarkAnnotation(page, PrinterMarkSidePosition.Right));
    }

    private static void AddColorBarMarks(Page page)
    {
        var trimBox = page.TrimBox;
        var mediaBox = page.MediaBox;
        // Colour bars fill the strip between the trim top and the media top; when that strip is
        // zero, width and height become zero.
        var outsideHeight = mediaBox.URY - trimBox.URY;

        // Each patch is kept at a 7:1 width-to-height ratio and four patches never exceed the trim
        // width. Example: strip 20, trim width 400 gives width min(140, 100) = 100 and height
        // min(20, 100/7) ≈ 14.3.
        var width = System.Math.Min(outsideHeight * 7, trimBox.Width / 4);
        var height = System.Math.Min(outsideHeight, width / 7);

        for (int i = 0; i < 4; i++)
        {
            var left = trimBox.LLX + (i * width);
            // Patches are anchored to the media top edge and run left to right from the trim left
            // edge.
            var rect = new Rectangle(left, mediaBox.URY - height, left + width, mediaBox.URY, true);
            // The loop index is cast straight to the colour enum, so values 0 to 3 must map to the
            // four CMYK colours in order.
            var color = (ColorsOfCMYK)i;
            page.Annotations.Add(new ColorBarAnnotation(page, rect, color));
        }
    }

    private static void AddPageInformation(Page page)
    {
        var trimBox = page.TrimBox;
        var mediaBox = page.MediaBox;
        // The information strip spans the trim width and fills the band from the media bottom up
        // to the trim bottom.
        var rect = new Rectangle(trimBox.LLX, mediaBox.LLY, trimBox.URX, trimBox.LLY, true);
        page.Annotations.Add(new PageInformationAnnotation(page, rect));
    }
}
