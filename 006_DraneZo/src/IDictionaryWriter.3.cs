/*
 * Writes a dictionary keyed by int whose values are either pair providers or index tables.
 */
using System.Collections.Generic;

internal interface IDictionaryWriter
{
    void Write(Dictionary<int, IPairProvider> entries);

    void Write(Dictionary<int, IIndexTable> entries);
}
