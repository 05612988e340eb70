/*
 * Collects fills in three ordered lists (path and brush, region and brush, command and fill) and
 * replays them onto a target. The Graphics overload of Render clips each stored region or path to
 * a given path and fills it, using the region list whenever it has entries and the path list
 * otherwise. The frc overloads apply each stored command's fill and emit the commands. CreatePen
 * and CreateImage rasterize only the path fills into a bitmap padded by a margin. Clear releases
 * the GDI objects that were handed in and empties all lists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

internal sealed class FillCanvas {
    private List<Pair<GraphicsPath, Brush>> pathFills = new List<Pair<GraphicsPath, Brush>>();
    private List<Pair<Command, Fill>> commandFills = new List<Pair<Command, Fill>>();
    private List<Pair<Region, Brush>> regionFills = new List<Pair<Region, Brush>>();

    /// <summary>
    /// Inserting at c shifts later entries back, and c must be between 0 and Count or List.Insert
    /// throws. Order matters because fills are painted in list order, with later ones over earlier
    /// ones.
    /// </summary>
    public void Insert(GraphicsPath a, Brush b, int c)
    {
        this.pathFills.Insert(c, new Pair<GraphicsPath, Brush>(a, b));
    }

    public void Insert(Command a, Fill b, int c)
    {
        this.commandFills.Insert(c, new Pair<Command, Fill>(a, b));
    }

    public void Add(Command a, Fill b)
    {
        this.commandFills.Add(new Pair<Command, Fill>(a, b));
    }

    public void Add(GraphicsPath a, Brush b)
    {
        this.pathFills.Add(new Pair<GraphicsPath, Brush>(a, b));
    }

    public void Add(Region a, Brush b)
    {
        this.regionFills.Add(new Pair<Region, Brush>(a, b));
    }

    public void Render(frc a, Command b)
    {
        for (int c = 0; c < this.commandFills.Count; c++)
        {
            Command d = this.commandFills[c].First.cpul();
            Fill e = this.commandFills[c].Second;
            d.__n51eb14b2284619ca30c6d148(b.cpul());
            d.__nbe3d27978fcb08f2306a3ec0(e);
            a.__n5771c6a38c2051f38a9720b2(d);
        }
    }

    public void Render(Graphics a, GraphicsPath b)
    {
        // Region fills take precedence: if there is at least one, the path fills are skipped
        // entirely in this overload.
        if (this.regionFills.Count != 0)
        {
            for (int c = 0; c < this.regionFills.Count; c++)
            {
                // The stored region is cloned so that intersecting with b doesn't shrink it. Only
                // the clone is disposed, and the stored region stays usable for later renders.
                Region d = this.regionFills[c].First.Clone();
                Brush e = this.regionFills[c].Second;
                d.Intersect(b);
                a.FillRegion(e, d);
                d.Dispose();
            }
        }
        else
        {
            for (int c = 0; c < this.pathFills.Count; c++)
            {
                GraphicsPath d = this.pathFills[c].First;
                Brush e = this.pathFills[c].Second;
                // A temporary region is made from each path so it can be intersected with b, which
                // clips the fill to b's area.
                Region f = new Region(d);
                f.Intersect(b);
                a.FillRegion(e, f);
                f.Dispose();
            }
        }
    }

    public void Render(frc a, float b, int c)
    {
        RenderContext d = new RenderContext();

        for (int e = 0; e < this.commandFills.Count; e++)
        {
            Command f = this.commandFills[e].First.cpul();
            f.__nbe3d27978fcb08f2306a3ec0(this.commandFills[e].Second);
            uuw g = f.__nea52291954ed85bf3b4f1801() as uuw;
            // An opacity below 1 becomes an alpha byte, so b = 0.5 gives (int)127.5 = 127. Each
            // color is rebuilt with h as its first component and the other three read back from j.
            // When b is 1 or more, colors are left as they are.
            if (b < 1.0)
            {
                int h = (int)(b * 255);
                // When the command's result isn't a uuw, the command is added without any color
                // change.
                if (g != null)
                {
                    foreach (var i in g.clev())
                    {
                        ArgbColor j = i.glvp();
                        i.glvq(ArgbColor.bujg(h, j.bujj(), j.bujk(), j.bujl()));
                    }
                }
            }
            d.__n5771c6a38c2051f38a9720b2(f);
        }
        // All the commands are gathered into one RenderContext and emitted to a as a single item.
        a.__n5771c6a38c2051f38a9720b2(d);
    }

    public Pen CreatePen(RectangleF a, float b)
    {
        Pen m;
        using (Bitmap h = CreateBitmap(a, b, out float f, out float g))
        using (TextureBrush e = new TextureBrush(h))
        {
            // The texture is shifted by the bitmap's offset so its pixels line up with the
            // coordinates that were used to draw it.
            e.Transform = new Matrix(1, 0, 0, 1, f, g);
            m = new Pen(e);
        }
        return m;
    }

    private Bitmap CreateBitmap(RectangleF a, float b, out float c, out float d)
    {
        // Example: bounds at (10, 20), 100×50, with margin 2 give c = 8, d = 18 and a 104×54
        // bitmap. Translating by (-8, -18) puts point (8, 18) at the bitmap's origin.
        c = a.Left - b;
        d = a.Top - b;
        Bitmap e = new Bitmap(Convert.ToInt32(a.Width + b * 2),
            Convert.ToInt32(a.Height + b * 2));
        Graphics f = Graphics.FromImage(e);
        Matrix g = new Matrix(1, 0, 0, 1, -c, -d);
        f.Transform = g;
        for (int h = 0; h < pathFills.Count; h++)
        {
            var i = pathFills[h].First;
            Brush j = pathFills[h].Second;
            f.FillPath(j, i);
        }
        // Only the Graphics is disposed here. The bitmap is returned and belongs to the caller.
        f.Dispose();

        return e;
    }

    public Event CreateImage(RectangleF a, float b)
    {
        float c;
        float d;
        Event i = new Event(CreateBitmap(a, b, out c, out d));
        i.emar(ImageFormat.Png);
        // The image carries the same (c, d) translation that CreatePen uses, so it can be placed
        // back at the padded top-left corner.
        i.cpuz(new PathStyle(1, 0, 0, 1, c, d));

        return i;
    }

    public void Clear()
    {
        // Paths, regions and brushes given to Add or Insert are disposed here, so callers must not
        // use them after Clear. Command entries are only removed from the list.
        if (this.pathFills != null)
        {
            foreach (Pair<GraphicsPath, Brush> entry in this.pathFills)
            {
                if (entry.First != null)
                {
                    entry.First.Dispose();
                }
                if (entry.Second != null)
                {
                    entry.Second.Dispose();
                }
            }
            this.pathFills.Clear();
        }
        if (this.regionFills != null)
        {
            foreach (Pair<Region, Brush> entry in this.regionFills)
            {
                if (entry.First != null)
                {
                    entry.First.Dispose();
                }
                if (entry.Second != null)
                {
                    entry.Second.Dispose();
                }
            }
            this.regionFills.Clear();
        }
        if (this.commandFills != null)
        {
            this.commandFills.Clear();
        }
    }

    private struct Pair<T0, T1>
    {
        public readonly T0 First;
        public readonly T1 Second;

        public Pair(T0 a, T1 b)
        {
            this.First = a;
            this.Second = b;
        }
    }
}
