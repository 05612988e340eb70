/*
 * Resource whose ResolveTarget accepts the given font name as the resolved name only when it
 * appears, wrapped on both sides in the same looked-up delimiter, inside a fixed list of known
 * names; OnAttach does nothing.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Linq;
using System.Web.UI.WebControls;

internal class ImportTask : ResourceBase
{
    private string knownNames = StringTable5.Lookup(-844885682);
    public ImportTask(string fontName, ActionBase3 action)
    {
        encodingName = fontName;
        curEncoding = action;
        nativeAppFontName = StringTable5.Lookup(-844885657);
        isClosed = false;
        isDisposed = false;
    }
    public override void OnAttach(ActionBase3 action)
    {
    }
    public override void ResolveTarget()
    {
        // If there is no match, resolvedFontName is left as it was.
        if (StreamCopier.Contains(knownNames, StringTable5.Lookup(-844753871) + encodingName + StringTable5.Lookup(-844753871), true))
        {
            resolvedFontName = encodingName;
        }
    }
}
