/*
 * Points the inherited sink at the annotation registered under the stored name. If that key is
 * missing, it tries the same name with a fixed prefix. When neither key exists, sink keeps its
 * earlier value.
 */
using System.Collections.Generic;

internal sealed class ResourceReference6 : ResourceEmitterBase
{
    private readonly string name;
    public ResourceReference6(string name)
    {
        this.name = name;
    }

    internal override void RegisterTargets(IDictionary<string, TextAnnotation2> atl)
    {
        if (atl.ContainsKey(name))
        {
            sink = atl[name];
            return;
        }

        if (atl.ContainsKey(StringDecoder2.GetString(1580711850) + name))
        {
            sink = atl[StringDecoder2.GetString(1580711850) + name];
        }
    }
}
