/*
 * Gives named access to annotation groups, exposes field entries, removes a group by name, and
 * enumerates the groups.
 */
using System.Collections.Generic;

interface IAnnotationCollection : IAnnotationGroup, IXmlNodeHolder, IEntryList, IEnumerable<IAnnotationGroup>
{
    /// <summary>
    /// IndexerName makes the compiled indexer property Annotation instead of the default Item.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Annotation")]
    IAnnotationGroup this[string name] { get; }

    FieldEntry[] GetFields();

    void Remove(string name);
}
