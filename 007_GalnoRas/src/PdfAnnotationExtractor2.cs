/*
 * Opens a PDF from a stream with a password and turns it into FileData. After PageRotator returns
 * the working document, each page adds its truncated size, its one-based number and its text rows,
 * then frees its memory. ExtractRows groups the word fragments from GetTextFragments into rows.
 * Each row shares one top edge, and its offsets are measured from the top-left corner.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DraneZo;
using DraneZo.Text;
using GalnoRas.Annotation.Domain;
using Exception = System.Exception;

internal sealed class PdfAnnotationExtractor2
{
    public FileData ExtractFileData(Stream stream, string password)
    {
        // Rewinds first, so a stream that was already read is parsed from its start. The stream
        // must support seeking.
        stream.Seek(0L, SeekOrigin.Begin);
        var document = new DraneZo.Document(stream, password);
        return this.ExtractFileData(document);
    }

    private FileData ExtractFileData(DraneZo.Document source)
    {
        DraneZo.Document document = new PageRotator().RotatePages(source);

        FileData fileData = new FileData();
        double freshMaxHeight = 0;
        double freshMaxWidth = 0;
        bool maxHeightChecked = false;
        
        int freshPageCount = document.Pages.Count;

        fileData.Pages = new List<PageData>();
        for (int i = 0; i < freshPageCount; i++)
        {
            // The DraneZo page collection is one-based.
            var page = document.Pages[i + 1];
            DraneZo.Rectangle rect = page.GetPageRect(true);
            
            double pageHeight = rect.Height;
            double pageWidth = rect.Width;
            // The first page always sets the maximum. After that, only a strictly taller page
            // replaces it, and that page's width comes with it. So MaxWidth is the width of the
            // tallest page, not the widest one.
            if (pageHeight > freshMaxHeight || !maxHeightChecked)
            {
                freshMaxHeight = pageHeight;
                freshMaxWidth = pageWidth;
                maxHeightChecked = true;
            }

            var pageData = new PageData();
            pageData.Width = (int)pageWidth;
            pageData.Height = (int)pageHeight;
            pageData.Number = i + 1;
            pageData.Rows = this.ExtractRows(page);

            fileData.Pages.Add(pageData);
            page.FreeMemory();
        }
        document.FreeMemory();

        fileData.MaxHeight = (int)freshMaxHeight;
        fileData.MaxWidth = (int)freshMaxWidth;
        return fileData;
    }

    private List<RowData> ExtractRows(DraneZo.Page page)
    {
        var pageScriptDataList = new List<RowData>();
        var rect = page.GetPageRect(true);
        
        double lineLeft = 0;
        double lineTop = 0;
        // for pdf files y2 - y1
        double lineWidth = 0;
        double lineHeight = 0;
        double lastX2 = 0;

        // These offsets move coordinates into a top-left frame. For example, with rect LLX 0, URY
        // 792 and height 792, and MediaBox LLX 0 and URY 792, subBoxY is 0. A fragment with URY
        // 700 then gets lineTop 92.
        var subBoxX = -page.MediaBox.LLX;
        var subBoxY = (page.MediaBox.URY - (rect.Height));

        StringBuilder currentTextBuilder = new StringBuilder();
        System.Collections.Generic.List<double> currentRowTextCoordinates = new System.Collections.Generic.List<double>();
        System.Collections.Generic.List<double> currentRowCharsCoordinates = new System.Collections.Generic.List<double>();
        double prevY = 0;

        bool isFirstRow = true;
        foreach (TextFragment textFragment in this.GetTextFragments(page))
        {
            if (textFragment != null)
            {
                // for pdf files y2 - y1
                var curY = textFragment.Rectangle.URY;
                bool isFirst = true;
                // Any change of the top edge starts a new row, because the tolerance is
                // double.Epsilon. So fragments at 700.0 and 700.01 are split. The first fragment
                // only opens a row; later breaks store the finished row first.
                if (isFirstRow || Math.Abs(prevY - curY) > double.Epsilon)
                {
                    if (!isFirstRow)
                    {
                        var rowData = new RowData();
                        rowData.CharacterCoordinates = currentRowCharsCoordinates;
                        rowData.LineLeft = Math.Round(lineLeft, 5);
                        rowData.LineTop = Math.Round(lineTop, 5);
                        rowData.LineWidth = Math.Round(lineWidth, 5);
                        rowData.LineHeight = Math.Round(lineHeight, 5);
                        rowData.Text = currentTextBuilder.ToString();
                        rowData.TextCoordinates = currentRowTextCoordinates;
                        pageScriptDataList.Add(rowData);
                    }
                    isFirstRow = false;
                    // for pdf files x1
                    lineLeft = (textFragment.Rectangle.LLX - rect.LLX) + subBoxX;

                    // for pdf files y2 - y1 
                    lineTop = (rect.URY - textFragment.Rectangle.URY) + subBoxY;
                    lineHeight = textFragment.Rectangle.Height;
                    currentTextBuilder = new StringBuilder();
                    currentRowTextCoordinates = new System.Collections.Generic.List<double>();
                    currentRowCharsCoordinates = new System.Collections.Generic.List<double>();
                }
                else
                {
                    isFirst = false;
                }

                // for pdf files x2
                lineWidth = ((textFragment.Rectangle.LLX - rect.LLX) + subBoxX + textFragment.Rectangle.Width) - lineLeft;
                // lineWidth is recomputed for each fragment, so it ends at the right edge of the
                // row's latest fragment. Fragments after the first are joined with one space.
                currentTextBuilder.Append(string.Format("{0}{1}", (isFirst ? string.Empty : " "), textFragment.Text));
                // Each fragment adds two values, its left offset and its width, so a three-word
                // row holds six numbers.
                currentRowTextCoordinates.Add(Math.Round((textFragment.Rectangle.LLX - rect.LLX) + subBoxX, 5));
                currentRowTextCoordinates.Add(Math.Round(textFragment.Rectangle.Width, 5));

                // Segments and Characters are indexed from one. The character positions are the
                // raw LLX values rounded to three places, without the offsets used for the row
                // values.
                for (int i = 1; i <= textFragment.Segments.Count; i++)
                {
                    TextSegment segment = textFragment.Segments[i];
                    for (int j = 1; j <= segment.Characters.Count; j++)
                    {
                        CharInfo currentChar = segment.Characters[j];
                        currentRowCharsCoordinates.Add(Math.Round(currentChar.Rectangle.LLX, 3));
                    }
                }
                prevY = curY;
            }
        }
        // The last row is stored only here. A page with no fragments still yields one RowData with
        // empty text and zero geometry.
        var newRowData = new RowData();
        newRowData.CharacterCoordinates = currentRowCharsCoordinates;
        newRowData.LineLeft = Math.Round(lineLeft, 5);
        newRowData.LineTop = Math.Round(lineTop, 5);
        newRowData.LineWidth = Math.Round(lineWidth, 5);
        newRowData.LineHeight = Math.Round(lineHeight, 5);
        newRowData.Text = currentTextBuilder.ToString();
        newRowData.TextCoordinates = currentRowTextCoordinates;
        pageScriptDataList.Add(newRowData);

        return pageScriptDataList;
    }

    private TextFragmentCollection GetTextFragments(DraneZo.Page page)
    {
        // The pattern matches runs of non-whitespace characters, so the spaces in row text come
        // from the join in ExtractRows.
        TextFragmentAbsorber textFragmentAbsorber = new TextFragmentAbsorber(@"[\S]+");
        textFragmentAbsorber.TextSearchOptions = new TextSearchOptions(true);
        page.Accept(textFragmentAbsorber);

        return textFragmentAbsorber.TextFragments;
    }
}
