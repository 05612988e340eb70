/*
 * Exports tiles as JPEG files, one file per tile, named from a base path with its extension
 * removed. Run drains an ItemQueue until it yields key -1 or a null tile, saves each tile, then
 * passes it to the ProgressReporter. Any exception goes to the reporter's agyp, and agyv is called
 * on the reporter in every case. SaveAll saves a list in the same way without a queue or reporter,
 * numbering files from 1. SaveImage draws each tile onto a surface of the tile's size and writes
 * it to disk.
 */
using System;
using System.Collections.Generic;


internal sealed class ImageExporter : ILookupHolder<Tile>, IItemSource<Tile>
{
    private ItemQueue<Tile> _source;


    private ProgressReporter<Tile> _lookup;

    private string _path;

    /// <summary>
    /// The path given here is the base name for every file written by Run.
    /// </summary>
    internal ImageExporter(string a)
    {
        _path = a;
    }

    public ItemQueue<Tile> GetSource() => _source;

    public void SetSource(ItemQueue<Tile> source) => _source = source;

    public ProgressReporter<Tile> GetLookup() => _lookup;

    public void SetLookup(ProgressReporter<Tile> lookup) => _lookup = lookup;

    public int Priority => int.MaxValue;

    public void SetPriority(int seq)
    {
    }

    public void Run()
    {
        // SetSource and SetLookup must be called before Run, or it throws before any tile is read.
        if (_source == null) throw new ArgumentException(ResourceStrings.GetText(-924306925));
        if (_lookup == null) throw new ArgumentException(ResourceStrings.GetText(-924306893));

        try
        {
            Logger.erus(ResourceStrings.GetText(-924840617), this);
            while (true)
            {
                var d = _source.__nb85f0d3178ea07d3f877bd7e();
                // Key -1 or a null tile is the end-of-input signal, and the loop stops without
                // saving it.
                if (d.Key == -1 || d.Value == null) break;
                var image = d.Value;
                // If the path has no '.', LastIndexOf returns -1 and Substring throws. Inside Run,
                // the catch passes that exception to agyp.
                var path = _path.Substring(0, _path.LastIndexOf('.')); // remove extension
                var sep = ResourceStrings.GetText(-924269375);
                var key = d.Key; // image number
                // The file name is the stripped path, the separator text, the tile's key, then a
                // fixed suffix text, so each key gets its own file.
                var target = path + sep + key + ResourceStrings.GetText(-924840551);
                SaveImage(image, target);
                _lookup.__ne242f48d38494033e4d95166(new TileIndex(d.Key), d.Value, ResourceStrings.GetText(-924269350) + key, this);
            }
        }
        catch (Exception ex) { _lookup.agyp(ex); }
        finally
        {
            _lookup.agyv();
            Logger.erus(ResourceStrings.GetText(-924269745), this);
        }
    }

    internal static void SaveAll(IList<Tile> images, string a)
    {
        // j always equals i, so the first image is numbered 1, the second 2, and so on.
        for (int i = 0, j = 0; i < images.Count; i++, j++)
        {
            var image = images[i];
            var path = a.Substring(0, a.LastIndexOf('.')); // remove extension
            var sep = ResourceStrings.GetText(-924269375);
            var key = j + 1; // image number
            var target = path + sep + key + ResourceStrings.GetText(-924840551);
            SaveImage(image, target);
        }
    }

    private static void SaveImage(Tile image, string target)
    {
        using var stream = new ImageContext(image.ddnq(), image.ddnr());
        using var surface = new GraphicsSurface(stream);
        using var painter = new Painter(null);
        surface.deeq();
        // The graphics object must be configured before the tile is painted, so painting uses
        // high-quality bicubic interpolation.
        surface.deew().InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
        painter.bpqd(image, surface.deew(), stream.dcty());
        stream.dcuf(target, ImageFormat3.Jpeg);
    }
}
