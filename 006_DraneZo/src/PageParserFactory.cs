/*
 * Turns a document node into a font wrapper for a page. The node and the page's resources are
 * passed to a new FontFile, and any failure there is rethrown as a PdfException with a decoded
 * message plus item.Author(). OpenTypeFont nodes go to a private overload that first runs a call
 * chain on the font's tables, ignoring any exception from it, then builds the font file the same
 * way.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using DraneZo;
using DraneZo.Text;
using DraneZo.Facades;

internal sealed class PageParserFactory : IPageLayouter
{
    public PdfFontWrapper __n635beaee965d11018b0c0eb9(IDocumentNode3 item, DraneZo.Page page)
    {
        IContentNode fontset;

        // The item is passed with static type OpenTypeFont, so overload resolution selects the
        // private overload instead of calling this method again.
        if (item is OpenTypeFont)
            return __n635beaee965d11018b0c0eb9(item as OpenTypeFont, page);

        // invoke for everything else
        var pageResources = page.Resources.hknv;

        try
        {
            // A resources object that is not a DocumentContext fails the cast inside the try, so
            // it too surfaces as PdfException.
            fontset = new FontFile((DocumentContext)pageResources, item);
        }
        catch (Exception ex)
        {
            throw new DraneZo.PdfException(StringDecoder2.GetString(1581149705) + item.Author(), ex);
        }

        return new PdfFontWrapper(fontset);
    }

    private PdfFontWrapper __n635beaee965d11018b0c0eb9(OpenTypeFont item, DraneZo.Page page)
    {
        IContentNode fontset;

        var pageResources = page.Resources.hknv;

        try
        {
            // Any exception from this chain is discarded, and the font file is still built
            // afterwards.
            item.GetTables().eddj().dkrn();
        }
        catch (Exception ex)
        {
            CommonHelpers.IgnoreException(ex);
        }

        try
        {
            fontset = new FontFile((DocumentContext)pageResources, item);
        }
        catch (Exception ex)
        {
            throw new DraneZo.PdfException(StringDecoder2.GetString(1581149756) + item.Author(), ex);
        }
        return new PdfFontWrapper(fontset);
    }
}
