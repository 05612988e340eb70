/*
 * Catalog of named color tables, with lookup by name and zuq entries, including a default entry.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IResourceCatalog
{
    string[] GetResourceNames();
    IEnumerable<IColorTable> GetResources();
    IColorTable FindResource(string p0);
    zuq GetDefaultEntry();
    List<zuq> FindEntries(string p0);
}
