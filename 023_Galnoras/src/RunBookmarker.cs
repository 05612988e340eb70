using System;
using System.Collections.Generic;
using System.Linq;
using ZenbeMex;
using System.Text.RegularExpressions;
using Galnoras.Assembly;

/// <summary>
/// The Visitor that splits runs into lines and wraps each line in a bookmark for the PDF export
/// </summary>
internal sealed class RunBookmarker : DocumentVisitor
{
    #region  Fields

    // bookmark index
    private uint indexBookmark = 0;
    // Paragraphs collection
    private readonly List<Paragraph> paragraphs = new List<Paragraph>();

    #endregion

    /// <summary>
    /// Splits the string by new lines(\n or \r\n).
    /// </summary>
    /// <param name="s">The string.</param>
    /// <returns>The separated lines.</returns>
    private static IEnumerable<string> SplitByNewLines(string s)
    {
        // "\r\n" comes first in the alternation so a CRLF pair counts as one break, not two. For
        // example, "a\r\nb" gives ["a", "b"]. An empty run text still gives one empty line, so it
        // still gets a bookmark.
        return Regex.Split(s, "\\r\\n|\\r|\\n");
    }

    /// <summary>
    /// Removes all spaces and new lines
    /// </summary>
    /// <param name="s">The string.</param>
    /// <returns>The modified string.</returns>
    private string RemoveSpacesAndNewLines(string s)
    {
        string result = string.Empty;
        // Tabs are turned into spaces first, so a tab is dropped exactly when a space is.
        s = s.Replace('\t', ' ');
        foreach (char x in s)
        {
            bool isUnicodeChar = TemplateTextConstants.WhitespaceCharacters.Contains(x);
            if (!isUnicodeChar)
            {
                result += x;
            }
        }
        return result;
    }

    /// <see cref="DocumentVisitor.VisitRun"/>
    public override VisitorAction VisitRun(Run run)
    {
        // Get the owner document
        DocumentBase document = run.Document;
        // Get the parent node of the run
        CompositeNode parentNode = run.ParentNode;

        // Split text by new lines
        IEnumerable<string> lines = SplitByNewLines(run.Text);

        // Save paragraphs
        if (!paragraphs.Contains(run.ParentParagraph))
            paragraphs.Add(run.ParentParagraph);

        // Create new runs and bookmarks for each splitted line
        foreach (string line in lines)
        {
            // A deep clone keeps the original run's formatting on every line piece.
            Run newRun = (Run)run.Clone(true);
            newRun.Text = RemoveSpacesAndNewLines(line);

            // The counter keeps names unique within this visitor. For example, index 3 and a 12pt
            // font give "PDF_Bookmark_3", then BookmakrN, then "12".
            string bookmarkName = string.Format("PDF_Bookmark_{0}{1}{2}", indexBookmark, ReportBuilder.BookmakrN, run.Font.Size);
            // Insert before run
            parentNode.InsertBefore(new BookmarkStart(document, bookmarkName), run);
            parentNode.InsertBefore(newRun, run);
            parentNode.InsertBefore(new BookmarkEnd(document, bookmarkName), run);

            indexBookmark++;
        }

        // Finally delete the processing run
        run.Remove();
        
        return VisitorAction.SkipThisNode;
    }

}
