using System.Collections.Generic;
using System.IO;

#pragma warning disable
internal sealed class UnsupportedMergeHandler : IDiagramMerger
{
    public UnsupportedMergeHandler()
    {
    }

    public Stream Merge(List<DocumentSource> sources, FileFormat2 format)
    {
        throw new GalnoRas.Merger.Exceptions.FileTypeNotSupportedException(string.Format(MessageStrings.GetInstance().secondText, (object) format));
    }
}
