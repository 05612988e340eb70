/*
 * Resolves image tiles through three layers: a map per row held by the table model, a local
 * dictionary owned by this instance, and the global dictionary taken from the base ImageCache at
 * construction. GetImage searches the rows first, then the local map, then the global map, and
 * GetMapFor hands out the map of one scope so callers can fill it. Many inherited cache operations
 * throw NotSupportedException, so callers may use only lookup, clearing, the scope accessor and
 * ApplyStep.
 */
using System;
using System.Collections.Generic;

internal sealed class LayeredLookup : ImageCache
{
    private IDictionary<int, ImageTile> globalImages;

    private IDictionary<int, ImageTile> localImages;

    private ImageTile styleTile;

    private ITableModel table;

    public LayeredLookup(ITableModel documentInformationCollection)
    {
        localImages = new Dictionary<int, ImageTile>();
        table = documentInformationCollection;
        // Calls the base implementation directly, because this class's own GetImages override
        // throws.
        globalImages = base.GetImages();
        styleTile = new DefaultColorSource();
    }

    public override void DecodeImage(byte[] data)
    {
        throw new NotSupportedException(StringDecoder2.GetString(1581190107));
    }

    public override void PlaceAt(float x, float y)
    {
        throw new NotSupportedException(StringDecoder2.GetString(1581190107));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override void SetCurrentRotation(int rotation)
    {
        throw new NotSupportedException(StringDecoder2.GetString(1581190107));
    }

    public override void ClearAll()
    {
        globalImages.Clear();
        ClearLocal();
        // Visits row indexes from RowCount() down to 0, which is the same order GetImage searches,
        // and empties every row map along with the local and global layers.
        for (int num = table.RowCount(); num > -1; num--)
        {
            table.GetRow(num).GetImageMap().Clear();
        }
    }

    public override void PruneEmpty()
    {
        // Only the current row's map is emptied, and the local and global layers keep their
        // entries.
        table.CurrentRow().GetImageMap().Clear();
    }

    public void ClearLocal()
    {
        localImages.Clear();
    }

    public override void RemoveCurrent()
    {
        throw new NotSupportedException(StringDecoder2.GetString(1581190107));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override void SetEnabled(bool enabled)
    {
        throw new NotSupportedException(StringDecoder2.GetString(1581190107));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int GetPageIndex()
    {
        throw new NotSupportedException(StringDecoder2.GetString(1581190107));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override void PageIndex(int index)
    {
        throw new NotSupportedException(StringDecoder2.GetString(1581190107));
    }

    public override IDictionary<int, ImageTile> GetImages()
    {
        throw new NotSupportedException(StringDecoder2.GetString(1581190107));
    }

    public IDictionary<int, ImageTile> GetMapFor(LayerScope scope)
    {
        // Current selects the table's current row map, Local selects localImages, and any other
        // scope value falls through to globalImages.
        if (scope != LayerScope.Current)
        {
            if (scope != LayerScope.Local)
            {
                return globalImages;
            }
            return localImages;
        }
        return table.CurrentRow().GetImageMap();
    }

    public override ImageTile GetImage(int key)
    {
        DataEntry entry = null;
        // Rows are searched from the highest index downward, so a key present in several rows
        // resolves to the highest one. For example, key 7 stored in rows 1 and 3 returns row 3's
        // tile.
        for (int num = table.RowCount(); num > -1; num--)
        {
            if (table.GetRow(num).GetImageMap().ContainsKey(key))
            {
                return table.GetRow(num).GetImageMap()[key];
            }
        }
        if (localImages.ContainsKey(key))
        {
            return localImages[key];
        }
        // Global hits are cast to DataEntry, so a global tile of another type raises
        // InvalidCastException, and a key found in no layer returns null.
        if (globalImages.ContainsKey(key))
        {
            entry = (DataEntry)globalImages[key];
        }
        return entry;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ElementRef GetSource()
    {
        throw new NotSupportedException(StringDecoder2.GetString(1581190107));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override void Source(ElementRef source)
    {
        throw new NotSupportedException(StringDecoder2.GetString(1581190107));
    }

    public override ImageTile CreateSource(ElementRef source)
    {
        throw new NotSupportedException(StringDecoder2.GetString(1581190107));
    }

    public override ColorValue8 ApplyStep(ColorValue8 color)
    {
        // The colour goes through the single DefaultColorSource: it is set as the style, and the
        // style that source creates is returned.
        styleTile.SetStyle(color);
        return styleTile.CreateStyle();
    }
}
