using System;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Comparison;
using File = System.IO.File;
using Stream = System.IO.Stream;
using SColor = System.Drawing.Color;

static class ComparisonRenderer
{
    /// <summary>
    /// Save Side by Side view
    /// </summary>
    /// <param name="path">Path of result edit</param>
    /// <param name="source">Source page</param>
    /// <param name="target">Target page</param>
    /// <param name="editsOut">Source document edits</param>
    /// <param name="editsIn">Target document edits</param>
    /// <param name="sideBySideOptions">Side By Side comparison options</param>
    internal static void SaveComparison(string path, Page source, Page target, List<EditContainer> editsOut, List<EditContainer> editsIn, SideBySideComparisonOptions sideBySideOptions)
    {
        using (var doc = new Document())
        {
            AddComparisonPages(doc, source, target, editsOut, editsIn, sideBySideOptions);

            doc.Save(path);
        }
    }

    /// <summary>
    /// Save Side by Side view
    /// </summary>
    /// <param name="source">Source page</param>
    /// <param name="target">Target page</param>
    /// <param name="editsOut">Source document edits</param>
    /// <param name="editsIn">Target document edits</param>
    /// <param name="sideBySideOptions">Side By Side comparison options</param>
    internal static void AddComparisonPages(Document document, Page source, Page target, List<EditContainer> editsOut, List<EditContainer> editsIn, SideBySideComparisonOptions sideBySideOptions)
    {
        // The source page is added first and the target page second, so the edit loops below can
        // address them by the count taken right after.
        document.Pages.Add(source);
        document.Pages.Add(target);

        // Page collections here are 1-based: with two pages in the document, pagesAmount - 1 is
        // the source page and pagesAmount is the target page.
        var pagesAmount = document.Pages.Count;

        // Source edits go on the source page; anything that is not a delete is highlighted with
        // the insert color.
        foreach (var edit in editsOut)
        {
            if (edit.Operation.Operation == Operation.Delete)
            {
                SetEditBackground(edit, document.Pages[pagesAmount - 1], sideBySideOptions.DeleteColor);
            }
            else
            {
                SetEditBackground(edit, document.Pages[pagesAmount - 1], sideBySideOptions.InsertColor);
            }
        }

        // Target edits go on the target page; anything that is not an insert is highlighted with
        // the delete color.
        foreach (var edit in editsIn)
        {
            if (edit.Operation.Operation == Operation.Insert)
            {
                SetEditBackground(edit, document.Pages[pagesAmount], sideBySideOptions.InsertColor);
            }
            else
            {
                SetEditBackground(edit, document.Pages[pagesAmount], sideBySideOptions.DeleteColor);
            }
        }
    }

    /// <summary>
    /// Set the background color of edit rectangle
    /// </summary>
    /// <param name="edit">EditContainer with rectangle information</param>
    /// <param name="page">Page for background highlight</param>
    /// <param name="color">Background color</param>
    private static void SetEditBackground(EditContainer edit, Page page, Color color)
    {
        // An edit may span several rectangles, such as one per text line, and each gets its own
        // annotation. An edit with no rectangles adds nothing.
        foreach (var editRect in edit.Rects)
        {
            CreateHighlightRect(page, editRect, color, edit);
        }
    }

    /// <summary>
    /// Create Rectangle for change highlight
    /// </summary>
    /// <param name="page">Page for background highlight</param>
    /// <param name="rect">HighlightRect</param>
    /// <param name="color">HighlightColor</param>
    /// <param name="edit">EditContainer with rectangle information</param>
    private static void CreateHighlightRect(Page page, Rectangle rect, Color color, EditContainer edit)
    {
        string descInfo = string.Empty;

        // Without info the annotation gets an empty description, but the title still carries the
        // edit id.
        if (edit.HasInfo())
        {
            // Every operation other than Delete is labelled "Insert" here.
            descInfo = "Change Type: " + (edit.Operation.Operation == Operation.Delete
                                      ? "Deleted"
                                      : "Insert") + "\nContent:\n" + edit.Operation.Text;
        }

        var annot = new DraneZo.Annotations.HighlightAnnotation(page, rect)
        {
            Color = color,
            Title = "Changes" + " # " + edit.Id,
            Contents = descInfo,
        };

        page.Annotations.Add(annot);
    }
}
