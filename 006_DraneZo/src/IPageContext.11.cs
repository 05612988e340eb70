/*
 * Gives page-level access to the document, parent, canvas, settings, caches, annotations and
 * search result, plus a cursor point.
 */
using System.Resources;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using DraneZo;
using DraneZo.Text;
using System.Security.Cryptography;

internal interface IPageContext
{
    IDeferredResult<ISearchable> GetSearchResult();
    mmo GetAnnotations();
    nwr GetParent();
    scf GetDocument();
    bgw GetCanvas();
    kaw GetSettings();
    exu GetFontCache();
    dgv GetImageCache();
    yir GetPosition();
    System.Drawing.PointF GetCursor();
    /// <summary>
    /// dx and dy are floats, and the relative flag selects how they apply.
    /// </summary>
    void MoveCursor(float dx, float dy, bool relative);
    void ResetCursor();
}
