/*
 * Lists descriptors for three statistic properties as a lazy sequence, building new descriptor
 * objects in a fixed order on each enumeration.
 */
namespace GalnoRas.Metadata.Formats.Document;

using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

/// <summary>
/// Class representing concrete custom package for document statiistics metadata.
/// </summary>
public class DocumentStatistics : CustomPackage
{
    public IEnumerable<PropertyDescriptor> GetEnumerator()
    {
        // All three entries share the Measure property type and the statistic tag, differing only
        // in the name taken from the string table.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510285827), Tags.PropertyType.Measure, Tags.Document.Statistic);
        yield return new PropertyDescriptor(StringTable.GetTagName(-510285872), Tags.PropertyType.Measure, Tags.Document.Statistic);
        yield return new PropertyDescriptor(StringTable.GetTagName(-510285920), Tags.PropertyType.Measure, Tags.Document.Statistic);
    }
}
