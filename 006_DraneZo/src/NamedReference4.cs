/*
 * Holds a name and a boolean flag source and publishes them as resources. BuildEntries returns two
 * descriptors, name first and source second, and BuildLinkEntries is always empty.
 */
using System.Collections.Generic;

internal sealed class NamedReference4 : IResources
{
    private string name;

    private BoolFlagValue source;

    public string GetName()
    {
        return name;
    }

    public void SetName(string value)
    {
        name = value;
    }

    public BoolFlagValue GetSource()
    {
        return source;
    }

    public void SetSource(BoolFlagValue value)
    {
        source = value;
    }

    public ItemDescriptor2[] BuildEntries()
    {
        List<ItemDescriptor2> list = new List<ItemDescriptor2>();
        list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580696750), name));
        list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580718831), source));
        return list.ToArray();
    }

    public ItemDescriptor4[] BuildLinkEntries()
    {
        return new ItemDescriptor4[0];
    }
}
