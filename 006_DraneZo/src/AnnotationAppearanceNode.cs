/*
 * Keeps a record's end position and hands the reader on, and checks index pairs against a count;
 * both throw InvalidOperationException on bad input.
 */
using System;
using System.Collections.Generic;

abstract class AnnotationAppearanceNode : RecordBase
{
    internal void Initialize(long offset, long length, BinaryStreamReader reader)
    {
        if (length == 0L)
            throw new InvalidOperationException(StringDecoder2.GetString(1580478752));
        // Stores where the data ends, not its length: offset 100 and length 20 give 120, truncated
        // by the uint cast.
        dataLength = (uint)(offset + length);
        __n4deed728285d7e8fddd012cd(reader);
    }
    
    internal static void ValidateIndices(List<IndexPair> pairs, int count)
    {
        foreach (IndexPair pair in pairs)
        {
            // Valid first indices are 0 to count-1: with count 5, a first of 4 passes and 5
            // throws.
            if (pair.GetFirst() > count - 1)
                throw new InvalidOperationException(StringDecoder2.GetString(1580478979));
        }
    }
}
