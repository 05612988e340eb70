/*
 * Loads font payloads into one PrivateFontCollection per font style and looks up a family by name
 * in the collection for a font's style. A payload is added to a given collection at most once,
 * either from a file path or from a byte array pinned in memory. Collections and pinned buffers
 * live until Dispose, which disposes the collections first and then unpins the buffers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

internal sealed class FontCache
{
    /// <summary>
    /// Filled on demand by GetCollection, keyed by the style after NormalizeStyle.
    /// </summary>
    private Dictionary<FontStyle, PrivateFontCollection> fontCollections;

    private List<IStreamSource2> addedSources;

    private Dictionary<PrivateFontCollection, List<IStreamSource2>> addedSourcesByCollection;

    /// <summary>
    /// Handles for memory-font buffers; freed only in Dispose.
    /// </summary>
    private List<GCHandle> pinnedBuffers;

    private bool disposed;

    public FontCache()
    {
        this.fontCollections = new Dictionary<FontStyle, PrivateFontCollection>();
        addedSources = new List<IStreamSource2>();
        addedSourcesByCollection = new Dictionary<PrivateFontCollection, List<IStreamSource2>>();
        pinnedBuffers = new List<GCHandle>();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// A second call returns at once. After the first call the fields are null, so the cache
    /// cannot be used again.
    /// </summary>
    protected void Dispose(bool disposing)
    {
        if (this.disposed)
        {
            return;
        }

        if (fontCollections != null)
        {
            foreach (var keyValuePair in fontCollections)
            {
                keyValuePair.Value.Dispose();
            }

            fontCollections = null;
        }

        if (pinnedBuffers != null)
        {
            foreach (var pinnedBuffer in pinnedBuffers)
            {
                // The collections are disposed above before these buffers are unpinned, so no live
                // collection still points at a buffer the collector may then move.
                pinnedBuffer.Free();
            }

            pinnedBuffers = null;
        }

        addedSources = null;
        addedSourcesByCollection = null;

        disposed = true;
    }

    /// <summary>
    /// Loads the font's payload into the collection picked from its bounds, then returns the first
    /// family whose name FontNameMatcher.bikl matches against the font's name, or null when none
    /// does.
    /// </summary>
    public FontFamily FindFamily(IPropertySet font)
    {
        PrivateFontCollection privateFontCollection = GetCollection(FontKeyBuilder.fzgw(font.GetBounds()));
        AddFont(font, privateFontCollection);
        foreach (FontFamily fontFamily in privateFontCollection.Families)
        {
            if (FontNameMatcher.bikl(fontFamily.Name, font.GetName()))
            {
                return fontFamily;
            }
        }

        return null;
    }

    private static FontStyle NormalizeStyle(FontStyle fontStyle)
    {
        // Only the exact Underline or Strikeout values collapse to Regular; Bold | Underline
        // equals neither, so it keys its own collection.
        if (fontStyle == FontStyle.Underline || fontStyle == FontStyle.Strikeout)
        {
            return FontStyle.Regular;
        }

        return fontStyle;
    }

    private PrivateFontCollection GetCollection(FontStyle fontStyle)
    {
        var normalizedFontStyle = NormalizeStyle(fontStyle);
        if (fontCollections.ContainsKey(normalizedFontStyle))
        {
            return fontCollections[normalizedFontStyle];
        }

        var privateFontCollection = new PrivateFontCollection();
        fontCollections.Add(normalizedFontStyle, privateFontCollection);
        return privateFontCollection;
    }

    private void AddFont(IPropertySet font, PrivateFontCollection privateFontCollection)
    {
        // Added payloads are recorded per collection, so a payload is loaded once into each style's
        // collection.
        List<IStreamSource2> collectionSources;
        if (!addedSourcesByCollection.TryGetValue(privateFontCollection, out collectionSources))
        {
            collectionSources = new List<IStreamSource2>();
            addedSourcesByCollection.Add(privateFontCollection, collectionSources);
        }

        // List.Contains uses the payload's equality, so a payload already loaded under another
        // style's collection is still loaded again here.
        if (collectionSources.Contains(font.GetPayload()))
        {
            return;
        }

        // The payload is recorded before loading, so one whose load throws, or whose format is
        // neither File nor Memory, is not tried again for this collection.
        collectionSources.Add(font.GetPayload());
        addedSources.Add(font.GetPayload());

        if (font.GetPayload().GetStreamInfo() == FontFormat.File)
        {
            privateFontCollection.AddFontFile(((IXmlNameProvider)font.GetPayload()).__ndc1d35014ececae11fa5a7c0());
        }
        else if (font.GetPayload().GetStreamInfo() == FontFormat.Memory)
        {
            AddMemoryFont(((IBinaryPayload2)font.GetPayload()).GetBytes(), privateFontCollection, font);
        }
    }

    private void AddMemoryFont(byte[] buffer, PrivateFontCollection privateFontCollection, IPropertySet font)
    {
        // The buffer is pinned so that its address stays fixed while the collection uses it. It
        // stays pinned until the cache is disposed.
        GCHandle gcHandle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
        try
        {
            // check how many attempts on adding font have been made
            for (int j = 0; j < 5; j++)
            {
                privateFontCollection.AddMemoryFont(gcHandle.AddrOfPinnedObject(), buffer.Length);
                foreach (var family in privateFontCollection.Families)
                {
                    if (FontNameMatcher.bikl(family.Name, font.GetName()))
                    {
                        return;
                    }
                }

                Thread.Sleep(10);
            }
        }
        finally
        {
            // The handle is kept on every exit path: an early return, five misses or an exception.
            pinnedBuffers.Add(gcHandle);
        }
    }
}
