/*
 * Keeps a package's descriptive strings and a metadata source behind getters and setters, and
 * turns some of them into display entries: BuildEntries gives three labelled rows and
 * BuildLinkEntries a single link to the source. Every field starts null, so set the ones you need
 * before building.
 */
using System.Collections.Generic;

internal sealed class PackageInfo2 : IResources
{
    private string name;
    private string title;
    private string author;
    private string version;
    private string description;
    /// <summary>
    /// Read only by BuildLinkEntries, which casts it to IResources for the link entry.
    /// </summary>
    private MetadataProvider2 source;

    public MetadataProvider2 GetSource() => this.source;

    public void SetSource(MetadataProvider2 a) => this.source = a;

    public string GetName() => this.name;

    public void SetName(string a) => this.name = a;

    public string GetTitle() => this.title;

    public void SetTitle(string a) => this.title = a;

    public string GetAuthor() => this.author;

    public void SetAuthor(string a) => this.author = a;

    public string GetVersion() => this.version;

    public void SetVersion(string a) => this.version = a;

    public string GetDescription() => this.description;

    public void SetDescription(string a) => this.description = a;

    public ItemDescriptor2[] BuildEntries()
    {
        List<ItemDescriptor2> entryList = new List<ItemDescriptor2>();
        // The name and title rows carry the field values as they are, null included; the third row
        // uses a decoded label and a decoded value rather than a field.
        entryList.Add(new ItemDescriptor2(string.Empty, StringDecoder2.GetString(1580718051), this.name, string.Empty));
        entryList.Add(new ItemDescriptor2(string.Empty, StringDecoder2.GetString(1580698838), this.title, string.Empty));
        entryList.Add(new ItemDescriptor2(string.Empty, StringDecoder2.GetString(1580698809), StringDecoder2.GetString(1580717674), string.Empty));
        return entryList.ToArray();
    }

    public ItemDescriptor4[] BuildLinkEntries() => new ItemDescriptor4[1]
    {
    new ItemDescriptor4(StringDecoder2.GetString(1580717684), StringDecoder2.GetString(1580717580), (IResources) this.source, StringDecoder2.GetString(1580717596))
    };
}
