/*
 * Serves streams from the package parts given through SetStreams. InitStream stores the stream of
 * the first part whose name ends with the default path, rewound to 0, or null when none matches.
 * CloseStream does nothing, so the part streams stay open until CloseStreams closes them all.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Aspose.Cells;

internal sealed class ResourceStreamProvider : IStreamProvider
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private List<PackagePart> parts = null;
    public ResourceStreamProvider()
    {
    }

    public void InitStream(StreamProviderOptions options)
    {
        options.chxq = FindStream(options.DefaultPath);
    }

    public void CloseStream(StreamProviderOptions options)
    {
    }

    public void SetStreams(List<PackagePart> streams)
    {
        parts = streams;
    }

    public List<PackagePart> GetStreams()
    {
        return parts;
    }

    /// <summary>
    /// SetStreams must have run first; the returned stream is the part's own instance, not a copy.
    /// </summary>
    private Stream FindStream(String path)
    {
        foreach (PackagePart part in parts)
        {
            if (part.partName != null && part.partName.EndsWith(path))
            {
                part.afge.Seek(0, SeekOrigin.Begin);
                return part.afge;
            }
        }

        return null;
    }

    internal void CloseStreams()
    {
        foreach (PackagePart part in parts)
        {
            if (part.afge != null)
            {
                part.afge.Close();
            }
        }
    }
}
