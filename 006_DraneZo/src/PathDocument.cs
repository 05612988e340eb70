/*
 * Loads a record list from a stream or a file and derives summary facts from it. Each Load resets
 * the summary, reads records with a RecordReader and then runs ComputeBounds, so the getters
 * describe the latest load. HasPath and StartsWithLine return false for a null or empty list.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;

internal sealed class PathDocument
{
    private RecordList records;
    private RectangleF bounds;
    private int itemCount;
    private bool increasesX;
    private bool increasesY;
    private bool hasData;

    public PathDocument(Stream stream)
    {
        Guard2.NotNull(stream, StringTable5.Lookup(-844735320));
        Load(stream);
    }

    public void Load(string path)
    {
        using (FileStream fileStream = File.OpenRead(path))
        {
            Load(fileStream);
        }
    }

    public void Load(Stream stream)
    {
        // Reset puts -1 in itemCount, and that value remains as the "no count" marker when the new
        // records carry no count record.
        Reset();
        IStreamReader2 reader = new RecordReader();
        records = reader.Read(stream);
        ComputeBounds();
    }

    internal bool HasPath()
    {
        if (records != null)
        {
            return records.Count != 0;
        }
        return false;
    }

    internal RecordList GetPath()
    {
        return records;
    }

    public RectangleF GetBounds()
    {
        return bounds;
    }

    internal bool GetIncreasesX()
    {
        return increasesX;
    }

    internal bool GetIncreasesY()
    {
        return increasesY;
    }

    internal bool GetHasData()
    {
        return hasData;
    }

    public int GetItemCount()
    {
        return itemCount;
    }

    public bool StartsWithLine()
    {
        if (!HasPath())
        {
            return false;
        }
        return GetPath()[0] is LineRecord;
    }

    private void ComputeBounds()
    {
        if (records.GetBoundsRecord() != null)
        {
            hasData = true;
            // Width and height keep their sign so the direction can be recorded, while the bounds
            // use the smaller coordinates as origin and absolute sizes. For example, start (10,5)
            // and end (2,9) give width -8 and height 4. That sets increasesX false and increasesY
            // true, with bounds at (2,5) sized 8 by 4.
            float width = records.GetBoundsRecord().GetEnd().X - records.GetBoundsRecord().GetStart().X;
            float height = records.GetBoundsRecord().GetEnd().Y - records.GetBoundsRecord().GetStart().Y;
            increasesX = (width > 0f);
            increasesY = (height > 0f);
            bounds = new RectangleF(new PointF(Math.Min(records.GetBoundsRecord().GetStart().X, records.GetBoundsRecord().GetEnd().X), Math.Min(records.GetBoundsRecord().GetStart().Y, records.GetBoundsRecord().GetEnd().Y)), new SizeF(Math.Abs(width), Math.Abs(height)));
        }
        if (records.GetCountRecord() != null)
        {
            itemCount = records.GetCountRecord().GetCount();
        }
    }

    private void Reset()
    {
        hasData = false;
        bounds = RectangleF.Empty;
        itemCount = -1;
    }
}
