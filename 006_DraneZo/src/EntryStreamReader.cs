/*
 * Image-size reader whose frame records come from an IPackageReader. The constructor stores the
 * parser and then loads frames from the given stream and page count, and ReadFrames passes
 * straight through to the parser.
 */
using DraneZo;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;

internal sealed partial class EntryStreamReader : ImageSizeReader
{
    private IPackageReader parser;
    internal EntryStreamReader(string filename, string tmpfilename, Stream fileStream, IPackageReader tParser, int numOfPages) : base(filename, tmpfilename)
    {
        // The parser is assigned before LoadFrames, so any ReadFrames call made during loading
        // finds it.
        parser = tParser;
        LoadFrames(fileStream, numOfPages);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override string GetFormatName()
    {
        return StringTable5.Lookup(-843643019);
    }

    internal override List<ResizableBox> ReadFrames(Stream stream, int fileSize)
    {
        return parser.ReadRecords(stream, fileSize);
    }

    internal EntryStreamReader CreateCopy()
    {
        string f = bxek();
        string t = GetSourceName();
        // The copy reuses bxek(), the source name, and the current frames and frame sizes.
        return new EntryStreamReader(f, t, GetFrames(), GetFrameSizes());
    }
}
