/*
 * Reads up to a requested number of items from a stream into a list.
 */
using System.Collections.Generic;
using System.IO;

internal interface IItemReader
{
    List<zxq> ReadItems(Stream stream, int count);
}
