/*
 * Reads page elements from a stream through DocumentReader.ExtractPageElements, always passing
 * true as the third argument.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class StreamLoader2 : IStreamReader4
{
    public List<SizedItem> ReadEntries(Stream a, int b)
    {
        return DocumentReader.ExtractPageElements(a, b, true);
    }
}
