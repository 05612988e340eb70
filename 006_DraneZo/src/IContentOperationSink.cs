/*
 * Receives mapping batches under a policy and single map entries, then takes flush and end calls.
 */
using System.Collections.Generic;

interface IContentOperationSink
{

    void Apply(List<UnicodeMapping> mappings, MappingPolicy policy);

    void Append(MapEntry entry);

    void Flush();

    void End();
}
