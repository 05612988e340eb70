/*
 * Lists two named entries, score first and counter second, and no link entries.
 */
using System.Collections.Generic;

internal sealed class ResourceProvider4 : IResources
{
    private ScoreValue score;

    private CounterValue2 counter;

    public ItemDescriptor2[] BuildEntries()
    {
        // Builds a new array on each call from the current field values.
        List<ItemDescriptor2> list = new List<ItemDescriptor2>();
        list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580719538), score));
        list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580718051), counter));
        return list.ToArray();
    }

    public ItemDescriptor4[] BuildLinkEntries()
    {
        return new ItemDescriptor4[0];
    }
}
