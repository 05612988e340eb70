/*
 * Holds two ScoreValue handles read and written through accessor pairs and exposes them through
 * IResources. BuildEntries pairs each handle with a decoded name, primary first and secondary
 * second, using the field values at the time of the call.
 */
using System.Collections.Generic;

internal sealed class ItemSource3 : IResources
{
    private ScoreValue primaryHandle;

    private ScoreValue secondaryHandle;

    public ScoreValue GetPrimaryHandle()
    {
        return primaryHandle;
    }

    public void SetPrimaryHandle(ScoreValue value)
    {
        primaryHandle = value;
    }

    public ScoreValue GetSecondaryHandle()
    {
        return secondaryHandle;
    }

    public void SetSecondaryHandle(ScoreValue value)
    {
        secondaryHandle = value;
    }

    public ItemDescriptor2[] BuildEntries()
    {
        List<ItemDescriptor2> list = new List<ItemDescriptor2>();
        list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580719115), primaryHandle));
        list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580719199), secondaryHandle));
        return list.ToArray();
    }

    /// <summary>
    /// Allocates a new zero-length array on every call.
    /// </summary>
    public ItemDescriptor4[] BuildLinkEntries()
    {
        return new ItemDescriptor4[0];
    }
}
