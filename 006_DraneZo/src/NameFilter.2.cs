/*
 * Section holding author, subject and keywords, exposed by GetTables as name/value pairs;
 * GetGlyphs has no children.
 */
using System.Collections.Generic;

sealed class NameFilter : Section, IBlockProvider
{
    private string author;

    private string subject;

    private string keywords;

    private bool hasTitlePage;

    internal string GetAuthor() => author;

    internal void SetAuthor(string value)
    {
        author = value;
    }

    internal string GetSubject() => subject;

    internal void SetSubject(string value)
    {
        subject = value;
    }

    internal string GetKeywords() => keywords;

    internal void SetKeywords(string value)
    {
        keywords = value;
    }

    public bool HasTitlePage() => hasTitlePage;

    public QualifiedName2[] GetTables()
    {
        // Always three pairs, in author, subject, keywords order. A value never set is passed on
        // as null.
        List<QualifiedName2> list = new List<QualifiedName2>();
        list.Add(new QualifiedName2(StringTable5.Lookup(-844727135), author));
        list.Add(new QualifiedName2(StringTable5.Lookup(-844726804), subject));
        list.Add(new QualifiedName2(StringTable5.Lookup(-844727922), keywords));
        return list.ToArray();
    }

    /// <summary>
    /// A new empty array on each call.
    /// </summary>
    public ChildNode[] GetGlyphs() => new ChildNode[0];
}
