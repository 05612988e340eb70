/*
 * Holds one level of a nested attribute context: a parent link, the current key, a depth, a list
 * of child keys per key and a text buffer. A new level copies the parent's key, depth and lists
 * but starts with an empty buffer.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;

internal sealed class ContextState
{
    public ContextState Parent;
    public AttributeKey3 CurrentKey;
    public int Depth;
    public Dictionary<AttributeKey3, List<AttributeKey3>> Children = new Dictionary<AttributeKey3, List<AttributeKey3>>();
    public System.Text.StringBuilder Buffer = new System.Text.StringBuilder();

    public ContextState()
    {
        this.CurrentKey = AttributeKey3.Root;
        this.Children.Add(AttributeNames.StandardKeys.RootKey, new List<AttributeKey3>() { AttributeNames.StandardKeys.RootValue });
        this.Depth = 1;
    }

    public ContextState(ContextState prompt)
    {
        this.Parent = prompt;
        this.CurrentKey = prompt.CurrentKey;

        foreach (KeyValuePair<AttributeKey3, List<AttributeKey3>> kv in prompt.Children)
        {
            // Each list is copied, so changes made at this level leave the parent's lists
            // untouched.
            this.Children.Add(kv.Key, new List<AttributeKey3>(kv.Value));
        }

        this.Depth = prompt.Depth;
    }
}
