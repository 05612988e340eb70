/*
 * Turns the configured conversion source into a lazy sequence of ConversionItem values, one per
 * file path or one per stream, each carrying the source format and load options. When FilePaths()
 * returns an array, it is used and the stream factory is never consulted. Because Items is an
 * iterator, its checks and exceptions run on the first MoveNext, not when Items is called.
 * AllPossibleConversions likewise lazily yields every value of SourceFileTypeMap in the
 * dictionary's key order.
 */
using System.Runtime.Versioning;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Exceptions;
using System.IO;
using System.Collections.Generic;

internal sealed partial class ConversionItemSource
{
    public IEnumerable<ConversionItem> Items()
    {
        if (this.source.FilePaths() != null)
        {
            // More than one input needs a primary file. An empty or single-element array passes
            // this check; an empty array yields nothing.
            if (this.source.FilePaths().Length > 1 && this.source.PrimaryFile() == null)
            {
                throw new GalnoRasConversionException("If document is composed of multiple files, then primary file is required");
            }
            var paths = this.source.FilePaths();
            for (int i = 0; i < paths.Length; i++)
            {
                var path = paths[i];
                // Items are yielded in array order, so paths[0] comes first.
                yield return ConversionItem.Create(path, this.source.SourceFormat(), this.source.LoadOptions());
            }
        }
        else
        {
            // Reached only when FilePaths() is null, so a stream factory is then the only
            // remaining input.
            if (this.source.StreamsFactory() == null)
                throw new GalnoRasConversionException("Wrong conversion options");

            // The factory is invoked again on every enumeration of Items, so each pass gets a
            // fresh set of streams.
            var streams = this.source.StreamsFactory().Invoke();
            if (streams.Length > 1 && this.source.PrimaryFile() == null)
            {
                // The streams are disposed before throwing, since no caller will receive them; the
                // ?. tolerates null elements.
                for (int j = 0; j < streams.Length; j++)
                    streams[j]?.Dispose();
                throw new GalnoRasConversionException("If document is composed of multiple files, then primary file is required");
            }
            for (int i = 0; i < streams.Length; i++)
            {
                var stream = streams[i];
                yield return ConversionItem.Create(stream, this.source.SourceFormat(), this.source.LoadOptions());
            }
        }
    }
}

/// <summary>
/// Possible conversion class
/// </summary>
internal sealed partial class FileTypeConversionMap
{
    public static IEnumerable<PossibleConversions> AllPossibleConversions()
    {
        using (var enumerator = FileTypeConversionMap.SourceFileTypeMap.Keys.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                var key = enumerator.Current;
                // The value is looked up per key rather than enumerating Values directly, but the
                // output is the same sequence of map values.
                yield return FileTypeConversionMap.SourceFileTypeMap[key];
            }
        }
    }
}
