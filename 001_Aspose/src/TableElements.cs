/*
 * Holds a set of public lists, each created empty, that other code fills and reads directly; the
 * only logic looks up one entry by a fixed name.
 */
using System.Collections.Generic;

internal sealed class TableElements
{
    public List<string> Names = new List<string>();
    public List<string> Titles = new List<string>();
    public List<string> Labels = new List<string>();
    public List<string> Tags = new List<string>();
    public List<TableColumnInfo> Columns = new List<TableColumnInfo>();
    public List<ExternalReferenceNames> Parameters = new List<ExternalReferenceNames>();
    public List<ExternalReferenceNames> ExternalNames = new List<ExternalReferenceNames>();
    public List<string> Comments = new List<string>();
    public List<string> Paths = new List<string>();
    public List<ParsedPair> Attributes = new List<ParsedPair>();
    public List<string> Types = new List<string>();
    public List<string> Identifiers = new List<string>();
    public List<string> Aliases = new List<string>();
    public List<string> Namespaces = new List<string>();
    public List<string> Descriptions = new List<string>();
    public List<TableDetailInfo> Entries = new List<TableDetailInfo>();
    internal TableDetailInfo FindMatchingEntry()
    {
        // Returns the first entry, in list order, whose aile exactly equals the literal, compared
        // ordinally and case-sensitively; an empty list or no match gives null.
        foreach (TableDetailInfo age in Entries)
            if (age.aile == "C01_DEFAULTDEFINITEDOMAIN")
                return age;
        return null;
    }
}
