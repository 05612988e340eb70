/*
 * Clears the target, then stores under each key the result of the value's
 * __n3b422d4a69dc9a762d3b842a call.
 */
using System.Collections.Generic;

internal sealed class DeepCloneDictionary : Dictionary<string, NodeValue>
{
    public void CopyTo(DeepCloneDictionary target) {
        target.Clear();
        foreach (string key in Keys)
        {
            NodeValue value = this[key];
            target.Add(key, (NodeValue)value.__n3b422d4a69dc9a762d3b842a());
        }
    }
}
