/*
 * Reads an image resource whose size can come from a text header. ValidateStream rewinds the
 * stream, looks for a required marker line and an optional bounding line near the top, and stores
 * the size parsed from the bounding line. When that line was found, SupportsDirectSizes is true
 * and GetFrameSize returns that one size for every frame. Otherwise frame sizes come from the base
 * class. Frames are read through PageSizeReader.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

internal sealed class ImageResource3 : ImageSizeReader
{
    /// <summary>
    /// Set only when the bounding line was found. Clone copies it to the new instance.
    /// </summary>
    private bool hasBoundingBox;

    internal ImageResource3(string name, string sourceName, Stream stream, int frameCount) : base(name, sourceName)
    {
        LoadFrames(stream, frameCount);
    }

    internal override void ValidateStream(Stream stream)
    {
        bool headerFound = false;
        // Rewinds first so the scan starts at the top, whatever was read before.
        stream.Position = 0L;
        StreamReader reader = new StreamReader(stream, Encoding.UTF8, true);
        // Reads at most eleven lines, 0 through 10. The marker must appear on or before the
        // bounding line, because the loop stops there.
        for (int lineIndex = 0; lineIndex <= 10; lineIndex++)
        {
            string line = reader.ReadLine();
            if (line == null)
            {
                break;
            }
            if (line.Contains(StringTable5.Lookup(-843640686)))
            {
                headerFound = true;
            }
            if (line.StartsWith(StringTable5.Lookup(-843640672)))
            {
                // Skips the first 13 characters and trims the rest. A line with fewer than four
                // integers still sets the flag, with an empty size.
                SetSize(ParseRectangle(line.Substring(13).Trim()).Size);
                hasBoundingBox = true;
                break;
            }
        }
        if (!headerFound)
        {
            // Thrown with no message when the marker was not seen, including when the stream ends
            // early.
            throw new ArgumentException();
        }
    }

    internal override bool SupportsDirectSizes
    {
        get { return hasBoundingBox; }
    }

    private Rectangle ParseRectangle(string text)
    {
        // For example, "0 0 612 792" gives left 0, top 0, right 612 and bottom 792, so the size is
        // 612 by 792. Tokens that aren't whole numbers are skipped, including empty tokens from
        // repeated spaces, so later numbers shift left. Numbers after the fourth are ignored.
        string[] parts = text.Split(new char[] { ' ' });
        List<int> values = new List<int>();
        foreach (string part in parts)
        {
            int value;
            if (int.TryParse(part, out value))
            {
                values.Add(value);
            }
        }
        if (values.Count < 4)
        {
            return default(Rectangle);
        }
        return Rectangle.FromLTRB(values[0], values[1], values[2], values[3]);
    }

    internal override string GetFormatName
    {
        get { return StringTable5.Lookup(-843643013); }
    }

    internal override List<ResizableBox> ReadFrames(Stream stream, int frameCount)
    {
        return PageSizeReader.ReadPageSizes(stream, frameCount);
    }

    internal override Size GetFrameSize(int index)
    {
        if (hasBoundingBox)
        {
            return GetSize();
        }
        return base.GetFrameSize(index);
    }

    internal ImageResource3 Clone()
    {
        ImageResource3 copy = new ImageResource3(GetName(), GetSourceName(), GetFrames(), GetFrameSizes());
        copy.hasBoundingBox = hasBoundingBox;
        copy.SetSize(GetSize());
        return copy;
    }
}
