/*
 * Holds descriptive metadata for a record: ten free-text fields and three timestamps, each with a
 * plain getter and setter, and no validation or rules between fields.
 */
using System;

internal sealed class RecordMetadata
{
    /// <summary>
    /// String fields start as null, and the setters store whatever is passed, including null or
    /// empty text, without trimming or checks.
    /// </summary>
    private string name;

    private string author;

    private string description;

    private string version;

    private string copyright;

    private string license;

    private string url;

    private string category;

    private string tags;

    private string comment;

    /// <summary>
    /// Timestamps default to DateTime.MinValue, so a timestamp that was never set reads back as
    /// that value rather than as null or the current time.
    /// </summary>
    private DateTime created = DateTime.MinValue;

    private DateTime modified = DateTime.MinValue;

    private DateTime accessed = DateTime.MinValue;

    public RecordMetadata()
    {
    }

    public string GetName()
    {
        return name;
    }

    public void SetName(string a)
    {
        name = a;
    }

    public string GetAuthor()
    {
        return author;
    }

    public void SetAuthor(string a)
    {
        author = a;
    }

    /// <summary>
    /// The version is kept as opaque text, and nothing here parses or compares it.
    /// </summary>
    public string GetVersion()
    {
        return version;
    }

    public void SetVersion(string a)
    {
        version = a;
    }

    public string GetDescription()
    {
        return description;
    }

    public void SetDescription(string a)
    {
        description = a;
    }

    public string GetCopyright()
    {
        return copyright;
    }

    public void SetCopyright(string a)
    {
        copyright = a;
    }

    public string GetLicense()
    {
        return license;
    }

    public void SetLicense(string a)
    {
        license = a;
    }

    public string GetUrl()
    {
        return url;
    }

    public void SetUrl(string a)
    {
        url = a;
    }

    public string GetCategory()
    {
        return category;
    }

    public void SetCategory(string a)
    {
        category = a;
    }

    /// <summary>
    /// Tags are held as one string, and nothing here splits it.
    /// </summary>
    public string GetTags()
    {
        return tags;
    }

    public void SetTags(string a)
    {
        tags = a;
    }

    public string GetComment()
    {
        return comment;
    }

    public void SetComment(string a)
    {
        comment = a;
    }

    public DateTime GetCreated()
    {
        return created;
    }

    /// <summary>
    /// Stored exactly as given; the DateTime kind is not converted, so local and UTC values can end
    /// up side by side.
    /// </summary>
    public void SetCreated(DateTime a)
    {
        created = a;
    }

    public DateTime GetModified()
    {
        return modified;
    }

    public void SetModified(DateTime a)
    {
        modified = a;
    }

    public DateTime GetAccessed()
    {
        return accessed;
    }

    public void SetAccessed(DateTime a)
    {
        accessed = a;
    }
}
