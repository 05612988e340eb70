/*
 * Parses a list of objects from a stream, given a count.
 */
using System.Collections.Generic;
using System.IO;

internal interface IStreamParser
{
    List<ParsedObject> ParseObjects(Stream stream, int count);
}
