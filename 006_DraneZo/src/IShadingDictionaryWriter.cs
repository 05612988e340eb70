/*
 * Writes a shading into two string-keyed dictionaries, one for resources and one for entries.
 */
using System.Collections.Generic;

internal interface IShadingDictionaryWriter
{
    [Cached(true)]
    void Write(psj shading, IDictionary<string, wsd> resources, IDictionary<string, wsd> entries);
}
