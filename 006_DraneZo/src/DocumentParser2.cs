/*
 * Base for multi-page sources. ParseStream runs a pre-check hook, has the subclass parse the
 * pages, records each page's size in whole numbers and sets the image dimensions to the last
 * page's size. The parsed flag reports whether that sequence finished, and GetSizeAt looks sizes
 * up by 1-based page number.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal abstract class DocumentParser2 : ImageBase
{
    private readonly string contentType;
    internal abstract string GetSourceName();
    internal abstract System.Collections.Generic.List<SizedItem> ParsePages(Stream stream, int count);
    private System.Collections.Generic.List<SizedItem> pages = new System.Collections.Generic.List<SizedItem>();
    private System.Collections.Generic.List<Size> pageSizes = new System.Collections.Generic.List<Size>();
    private bool parsed = false;
    internal DocumentParser2(string str, string contentType) : base(ImageBase.ImageKind.Unknown, str)
    {
        this.contentType = contentType;
    }

    protected DocumentParser2(string str, string contentType, List<SizedItem> pages, List<Size> sizes) : base(ImageBase.ImageKind.Unknown, str)
    {
        this.contentType = contentType;
        this.pages = pages;
        pageSizes = sizes;
    }

    protected void ParseStream(Stream stream, int num)
    {
        try
        {
            // An ArgumentException from the hook abandons parsing silently and leaves parsed
            // unchanged.
            __n5dc507b22cb59adfcec02c25(stream);
        }
        catch (ArgumentException)
        {
            return;
        }

        try
        {
            pages = ParsePages(stream, num);
            // A skipped source counts as parsed without any page sizes being recorded.
            if (IsSkipped())
            {
                parsed = true;
                return;
            }

            foreach (var page in pages)
            {
                // The casts truncate, so a 612.9 by 792.4 page is stored as 612 by 792.
                pageSizes.Add(new Size((int)page.GetWidth(), (int)page.GetHeight()));
            }

            var hasSizes = pageSizes.Count > 0;
            if (hasSizes)
            {
                SetDimensions(pageSizes[pageSizes.Count - 1]);
            }

            parsed = true;
        }
        catch (NamedCounter e)
        {
            // Only NamedCounter escapes; any other failure is swallowed, leaving parsed unchanged
            // even though pages may already hold the new list.
            throw e;
        }
        catch (Exception)
        {
        }
    }

    internal bool GetParsed()
    {
        return parsed;
    }

    internal void SetParsed(bool value)
    {
        parsed = value;
    }

    internal string GetName8()
    {
        return contentType;
    }

    internal System.Collections.Generic.List<SizedItem> GetPages()
    {
        return pages;
    }

    protected System.Collections.Generic.List<Size> GetPageSizes()
    {
        return pageSizes;
    }

    internal virtual void __n5dc507b22cb59adfcec02c25(Stream stream)
    {
    }

    internal virtual bool IsSkipped()
    {
        return false;
    }

    internal override Size GetSizeAt(int index)
    {
        // int.MinValue stands for page 1, and a number past the recorded pages falls back to the
        // overall dimensions: with three sizes, page 2 reads index 1 and page 5 returns
        // GetDimensions.
        var pageIndex = index == int.MinValue ? 1 : index;
        if (pageIndex > pageSizes.Count)
        {
            return GetDimensions();
        }
        else
        {
            return pageSizes[pageIndex - 1];
        }
    }
}
