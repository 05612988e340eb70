/*
 * Records drawing into a metafile written to a stream, using the device context of a 1×1 bitmap as
 * the metafile's reference context. CreateScratchContext must run before either CreateMetafile
 * overload, because both pass scratchHdc to the Metafile constructor; drawing then goes through
 * metafileGraphics. Dispose tears the pieces down in reverse order of their creation.
 */
using System;
using System.Security.Permissions;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Diagnostics.CodeAnalysis;

class MetafileRecorder : IDisposable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Boolean ownsMetafileGraphics;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private IntPtr scratchHdc;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Bitmap scratchBitmap;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Graphics scratchGraphics;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Metafile metafile;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Graphics metafileGraphics;

    internal MetafileRecorder()
    {
        scratchHdc = IntPtr.Zero;
    }

    internal void CreateScratchContext()
    {
        scratchBitmap = new Bitmap(1, 1);
        scratchGraphics = Graphics.FromImage(scratchBitmap);
        scratchHdc = scratchGraphics.GetHdc();
    }

    internal void CreateMetafile(RectangleF bounds, EmfType emfType, System.IO.Stream stream, Boolean ownsGraphics)
    {
        // Records whether Dispose should dispose metafileGraphics; the Metafile itself is disposed
        // either way.
        ownsMetafileGraphics = ownsGraphics;
        metafile = new Metafile(stream, scratchHdc, bounds, MetafileFrameUnit.Pixel, emfType);
        metafileGraphics = Graphics.FromImage(metafile);
    }

    /// <summary>
    /// Differs from the overload above only in taking integer rather than float bounds; both give
    /// bounds in pixels.
    /// </summary>
    internal void CreateMetafile(Rectangle bounds, EmfType emfType, System.IO.Stream stream, Boolean ownsGraphics)
    {
        ownsMetafileGraphics = ownsGraphics;
        metafile = new Metafile(stream, scratchHdc, bounds, MetafileFrameUnit.Pixel, emfType);
        metafileGraphics = Graphics.FromImage(metafile);
    }

    /// <summary>
    /// The metafile Graphics is disposed only when ownsGraphics was true; otherwise the caller owns
    /// it. Every field is nulled after release, so repeated calls release nothing twice.
    /// </summary>
    public virtual void Dispose()
    {
        if (ownsMetafileGraphics && metafileGraphics != null)
        {
            metafileGraphics.Dispose();
            metafileGraphics = null;
        }

        if (metafile != null)
        {
            metafile.Dispose();
            metafile = null;
        }

        if (scratchGraphics != null)
        {
            // The HDC is released before its Graphics is disposed, because it was obtained from
            // that same Graphics.
            if (scratchHdc != IntPtr.Zero)
            {
                scratchGraphics.ReleaseHdc(scratchHdc);
            }

            scratchGraphics.Dispose();
            scratchGraphics = null;
        }

        if (scratchBitmap != null)
        {
            scratchBitmap.Dispose();
            scratchBitmap = null;
        }
    }
}
