/*
 * Reads every item of the wrapped stream into an ArchiveIndex the first time Open or Split is
 * called, then answers both from that index. The root path and looked-up paths are normalised the
 * same way: spaces and both separator kinds are trimmed from the ends, and backslashes become
 * StreamTreeNode.PathSeparator. Dispose disposes the wrapped stream.
 */
using System;
using System.IO;
using System.Linq;

internal sealed class ArchiveReader2 : IConnectionFactory, IDisposable, ISplitter
{
    private Stream stream;

    private StreamItemReader reader;

    private string rootPath;

    private ArchiveIndex index;

    public ArchiveReader2(Stream stream, string rootPath)
    {
        this.stream = stream;
        reader = new StreamItemReader(stream);
        // For example, " a\b\ " becomes "a", then the separator, then "b".
        this.rootPath = rootPath.Trim(' ', '\\', StreamTreeNode.PathSeparator).Replace('\\', StreamTreeNode.PathSeparator);
    }

    public StreamEntry Open(string path, bool ignoreCase = false)
    {
        EnsureIndex();
        Stream found = index.FindStream(path.Trim(' ', '\\', StreamTreeNode.PathSeparator).Replace('\\', StreamTreeNode.PathSeparator), ignoreCase);
        if (found == null)
        {
            // A missing path gives an entry with a null stream, not an exception.
            return new StreamEntry(null, path);
        }
        return new StreamEntry(StreamUtil.CopyStream(found, false), path);
    }

    public string[] Split(string path, string pattern = null)
    {
        EnsureIndex();
        return index.GetPaths(path, pattern).ToArray();
    }

    private void EnsureIndex()
    {
        if (index == null)
        {
            index = new ArchiveIndex(rootPath);
            while (reader.MoveNext())
            {
                // C# evaluates arguments left to right, so each item is read as text, then stream,
                // then text.
                index.AddEntry(reader.ReadText(), reader.ToMemoryStream(), reader.ReadText());
            }
        }
    }

    public void Dispose()
    {
        stream.Dispose();
    }
}
