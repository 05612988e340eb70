/*
 * Gathers image, form, shading and font resources keyed by id and writes them out as one
 * dictionary object, followed by each collected resource as its own object. The public AddResource
 * overloads wrap their sources in entries that go through one private AddResource; AddFont and
 * SetAlias feed the font list and the alias. WriteTo reads all of this state, so additions made
 * after it runs are not in that output.
 */
using System;
using System.Collections.Generic;
using System.Text;

///<summary>
/// Collects resources and writes them to the output
///</summary>
internal sealed class ResourceDictionary : ResourceBase
{
    private bool hasAlias;
    private string alias;

    /// <summary>
    /// Both lists are keyed by resource id or font key, so output order follows the list's key
    /// ordering rather than the order of addition.
    /// </summary>
    private readonly SortedList<string, ResourceEntry> resources = new SortedEntryList<ResourceEntry>();
    private readonly SortedList<string, FontResource> fonts = new SortedEntryList<FontResource>();

    ///<summary>
    /// ResourceDictionary constructor
    ///</summary>
    internal ResourceDictionary(ResourceContext context)
        : base(context)
    {
    }

    ///<summary>
    /// Outputs the resource dictionary
    ///</summary>
    public override void WriteTo(PdfWriter writer)
    {
        writer.BeginObject(this);
        writer.BeginDictionary();

        if (hasAlias)
            writer.WriteEntry("class", 2);

        // The defs entry is a single string naming every resource plus the alias, built by
        // ListResourceNames.
        writer.WriteEntry("defs", ListResourceNames());

        WriteResourceList(writer, "styles");

        writer.EndDictionary();
        writer.EndObject();

        // Resource objects are written only after the dictionary object has been closed.
        foreach (ResourceEntry entry in resources.Values)
            entry.WriteTo(writer);
    }

    internal void WriteResourceList(ContentWriter writer, string name)
    {
        // With no fonts the whole styles entry is left out, not written empty.
        if (fonts.Count == 0)
            return;

        writer.WriteName(name);
        writer.BeginDictionary();
        writer.WriteName(StringTable.GetString(391175121));
        writer.BeginDictionary();

        foreach (FontResource font in fonts.Values)
            writer.WriteEntry(string.Format(StringTable.GetString(391174668), font.GetKey()), font.GetName());

        writer.EndDictionary();
        writer.EndDictionary();
    }

    ///<summary>
    /// Adds resource to the collection to include it to the output
    ///</summary>
    public void AddResource(ImageSource image, ResourceOwner owner)
    {
        AddResource(new ImageResource(owner, image));
    }

    public void AddResource(FormSource form, ResourceOwner owner)
    {
        AddResource(new FormResource(owner, form));
    }

    public void AddResource(ShadingSource shading, ResourceOwner owner)
    {
        AddResource(new ShadingResource(owner, shading));
    }

    public void SetAlias(NamedObject namedObject)
    {
        hasAlias = true;
        alias = namedObject.GetName();
    }

    ///<summary>
    /// Adds resource to the collection to include it to the output
    ///</summary>
    private void AddResource(ResourceEntry entry)
    {
        // The entry is registered with its owner before the duplicate-id check.
        entry.GetOwner().Register(entry);

        if (resources.ContainsKey(entry.GetId()))
            throw new ArgumentException(StringTable.GetString(391175989));

        resources.Add(entry.GetId(), entry);
    }

    private string ListResourceNames()
    {
        StringBuilder builder = new StringBuilder(StringTable.GetString(391176017));

        // Each name is followed by a space; for entries named A and B with alias C, the middle
        // part reads "A B C ".
        foreach (ResourceEntry entry in resources.Values)
        {
            builder.Append(entry.GetName());
            builder.Append(' ');
        }

        if (hasAlias)
        {
            builder.Append(alias);
            builder.Append(' ');
        }

        builder.Append(StringTable.GetString(391176046));
        return builder.ToString();
    }

    internal FontResource AddFont(FontSource font)
    {
        FontResource resource = ResourceFactory.GetInstance().CreateFontResource(font, true, GetContext().GetDocument().GetSettings());
        // A font with an existing key replaces the earlier one, whereas a repeated resource id
        // throws.
        fonts[resource.GetKey()] = resource;
        return resource;
    }
}
