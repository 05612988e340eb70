/*
 * Resolves System.Drawing font families for font metrics by loading their font files into private
 * font collections, one collection per style key. GetFontFamily picks or creates the collection
 * for the font's style, loads the font's source into it once, from a file path or from pinned
 * bytes, then returns the family whose name matches, or null. The pinned handles and the
 * collections live until Dispose15, which disposes the collections, frees every handle and clears
 * the lists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;

sealed class PrivateFontLoader
{
    private Dictionary<FontStyle, PrivateFontCollection> collections;
    private List<IPayloadSource> loadedSources;
    private Dictionary<PrivateFontCollection, List<IPayloadSource>> loadedSourcesByCollection;
    private List<System.Runtime.InteropServices.GCHandle> pinnedBuffers;
    private bool disposed;

    public PrivateFontLoader()
    {
        collections = new Dictionary<FontStyle, PrivateFontCollection>();
        loadedSources = new List<IPayloadSource>();
        loadedSourcesByCollection = new Dictionary<PrivateFontCollection, List<IPayloadSource>>();
        pinnedBuffers = new List<System.Runtime.InteropServices.GCHandle>();
    }

    public void Dispose15()
    {
        Dispose14(true);
        GC.SuppressFinalize(this);
    }

    protected void Dispose14(bool disposing)
    {
        // The disposed flag makes a second call return at once, so handles are not freed twice.
        if (disposed)
        {
            return;
        }

        if (collections != null)
        {
            foreach (KeyValuePair<FontStyle, PrivateFontCollection> kvp in collections)
            {
                kvp.Value.Dispose();
            }

            collections = null;
        }

        if (pinnedBuffers != null)
        {
            foreach (System.Runtime.InteropServices.GCHandle pinnedBuffer in pinnedBuffers)
            {
                pinnedBuffer.Free();
            }

            pinnedBuffers = null;
        }

        loadedSources = null;
        loadedSourcesByCollection = null;
        disposed = true;
    }

    public FontFamily GetFontFamily(IFontMetrics font)
    {
        PrivateFontCollection collection = GetCollection(DrawingConverter.ToFontStyle(font.GetBounds()));
        LoadFont(font, collection);
        // The collection can hold several loaded fonts, so all its families are searched by name;
        // no match returns null.
        foreach (FontFamily family in collection.Families)
        {
            if (DataHelpers.EqualsText(family.Name, font.GetFamilyName()))
            {
                return family;
            }
        }

        return null;
    }

    private FontStyle NormalizeStyle(FontStyle style)
    {
        FontStyle current = style;
        // Only a style that is exactly Underline or exactly Strikeout maps to Regular; Bold |
        // Underline stays its own key and so gets a separate collection.
        return current == FontStyle.Underline || current == FontStyle.Strikeout ? FontStyle.Regular : style;
    }

    private PrivateFontCollection GetCollection(FontStyle style)
    {
        FontStyle key = NormalizeStyle(style);
        // Collections are created lazily, one per normalized style key.
        if (collections.ContainsKey(key))
        {
            return collections[key];
        }
        PrivateFontCollection collection = new PrivateFontCollection();
        collections.Add(key, collection);
        return collection;
    }

    private void LoadFont(IFontMetrics font, PrivateFontCollection collection)
    {
        // Loaded sources are recorded per collection, so a source is loaded once into each style's
        // collection.
        List<IPayloadSource> collectionSources;
        if (!loadedSourcesByCollection.TryGetValue(collection, out collectionSources))
        {
            collectionSources = new List<IPayloadSource>();
            loadedSourcesByCollection.Add(collection, collectionSources);
        }

        if (collectionSources.Contains(font.GetFontFile()))
        {
            return;
        }

        collectionSources.Add(font.GetFontFile());
        loadedSources.Add(font.GetFontFile());
        // A source whose payload is neither File nor Memory is still recorded, so it is skipped on
        // later calls, and nothing is added to the collection for it.
        if (font.GetFontFile().GetPayload() == ContentKind.File)
        {
            collection.AddFontFile(((FilePayloadSource)font.GetFontFile()).GetFilePath());
        }
        else if (font.GetFontFile().GetPayload() == ContentKind.Memory)
        {
            LoadMemoryFont(((IBinaryPayload)font.GetFontFile()).GetBytes(), collection, font);
        }
    }

    private void LoadMemoryFont(byte[] data, PrivateFontCollection collection, IFontMetrics font)
    {
        // The bytes stay pinned while the collection uses them through the raw pointer, until the
        // loader is disposed.
        System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.Alloc(data, System.Runtime.InteropServices.GCHandleType.Pinned);
        try
        {
            // Up to five tries, each adding the same bytes again and checking Families for the
            // font's name, with a 10 ms sleep after each miss; after five misses it returns
            // without error, having slept about 50 ms.
            for (int attempt = 0; attempt < 5; attempt++)
            {
                collection.AddMemoryFont(handle.AddrOfPinnedObject(), data.Length);
                FontFamily[] families = collection.Families;
                foreach (FontFamily family in families)
                {
                    if (DataHelpers.EqualsText(family.Name, font.GetFamilyName()))
                    {
                        return;
                    }
                }

                System.Threading.Thread.Sleep(10);
            }
        }
        finally
        {
            // Runs on success and on exhaustion alike, so every pinned handle is freed by
            // Dispose14.
            pinnedBuffers.Add(handle);
        }
    }
}
