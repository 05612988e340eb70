/*
 * A plain mutable holder of descriptive text fields. Only Tags starts non-null, as an empty list.
 */
using System.Collections.Generic;

internal sealed class MetadataRecord
{
    public string Name;
    public List<string> Tags = new List<string>();
    public string Description;
    public string Category;
    public string Author;
    public string Version;
    public string Copyright;
    public string Url;
}
