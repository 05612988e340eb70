/*
 * Read-only view of a conversion, giving its format, document, options, content operations and
 * several helper objects, plus lock and read-only flags. No setter is declared, so callers cannot
 * change these values through it.
 */
using System.Linq.Expressions;
using DraneZo;
using DraneZo.Text;
using DraneZo.Facades;
using System.Drawing.Imaging;
using System.Web;
internal interface IPdfConverter
{
    global::DraneZo.PdfFormat GetFormat();
    global::DraneZo.Document GetDocument();
    bool IsLocked();
    bool IsReadOnly();
    IPdfContentOperations GetContentOperations();
    global::DraneZo.PdfFormatConversionOptions GetOptions();
    bnn GetPolicy();
    yoh GetMetadata();
    pzg GetResources();
    ubf GetLayout();
    ohs GetSettings();
}
