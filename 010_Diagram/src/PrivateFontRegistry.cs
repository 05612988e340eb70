/*
 * Loads fonts into a GDI+ private font collection as they are needed and finds a family by name.
 * GetFontFamily first adds the measurer's font source, then searches all loaded families for the
 * measurer's font name, and returns null when no family matches. Each source is added only once,
 * tracked in a hashtable. File sources are added by path. Byte sources are pinned in memory, and
 * those pins are held until Dispose.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Aspose.Diagram;

[NameHint("Manual porting by design.")]
internal sealed class PrivateFontRegistry : IDisposable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private PrivateFontCollection fonts;

    /// <summary>
    /// Sources already added to the collection, used as keys; the stored value is always true.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly Hashtable loadedSources;

    /// <summary>
    /// Pinned GCHandles for in-memory font buffers, all freed in Dispose.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly ArrayList pinnedHandles;

    public PrivateFontRegistry()
    {
        this.fonts = new PrivateFontCollection();
        this.loadedSources = new Hashtable();
        this.pinnedHandles = new ArrayList();
    }

    public void Dispose()
    {
        // The null check makes a second Dispose call do nothing beyond SuppressFinalize. The
        // collection is disposed before the pinned buffers are freed, so no loaded memory font
        // still points at unpinned data.
        if (this.fonts != null)
        {
            this.fonts.Dispose();
            this.fonts = null;
            foreach (object handle in this.pinnedHandles)
            {
                ((GCHandle)handle).Free();
            }
            this.pinnedHandles.Clear();
        }
        GC.SuppressFinalize(this);
    }

    public FontFamily GetFontFamily(TextMeasurer measurer)
    {
        this.AddFontSource(measurer.Metrics().sfh());
        return this.FindFamily(measurer.FontName());
    }

    private void AddFontSource(StreamSource source)
    {
        if (this.loadedSources.ContainsKey(source))
        {
            return;
        }
        // A source of any other type adds no font and is not marked as loaded, so it is checked
        // again on every call.
        if (source is FileStreamSource)
        {
            this.fonts.AddFontFile(((FileStreamSource)(object)source).GetPath());
            this.loadedSources[source] = true;
            return;
        }
        if (source is ByteSource)
        {
            this.AddMemoryFont((ByteSource)(object)source);
            this.loadedSources[source] = true;
        }
    }

    private void AddMemoryFont(ByteSource byteSource)
    {
        byte[] array = byteSource.aben();
        // The array is pinned so its address stays fixed while GDI+ uses the font data; the
        // handle is kept until Dispose, or freed at once if adding fails.
        GCHandle gChandle = GCHandle.Alloc(array, GCHandleType.Pinned);
        bool added = false;
        try
        {
            IntPtr intPtr = gChandle.AddrOfPinnedObject();
            this.fonts.AddMemoryFont(intPtr, array.Length);
            // The handle is recorded only after AddMemoryFont succeeds, so Dispose frees only
            // handles for fonts that were actually added.
            this.pinnedHandles.Add(gChandle);
            added = true;
        }
        finally
        {
            if (!added)
            {
                gChandle.Free();
            }
        }
    }

    private FontFamily FindFamily(string name)
    {
        foreach (FontFamily current in this.fonts.Families)
        {
            // Names are compared with EqualsByTextRule, and the first matching family is returned.
            if (DataConversionHelper.EqualsByTextRule(current.Name, name))
            {
                return current;
            }
        }
        return null;
    }
}
