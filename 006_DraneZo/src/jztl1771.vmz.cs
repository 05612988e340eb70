/// <summary>
/// Base for configuration nodes read from XML. LoadXml fills each named converter from the parent
/// element. When one of two keys holds a value, it queues the node in the load context's pending
/// list. It then reads the title and name attributes and registers named nodes in the root's
/// registry. AppendTo writes the node and its children recursively, and CopyStateFrom fills only
/// empty values from another node.
/// </summary>
internal abstract class ConfigNode2 : ChildNode5
{
    internal abstract ConfigNode2 CloneTyped();

    internal abstract string GetTypeName();

    [System.Runtime.CompilerServices.SpecialName]
    public override string DisplayName()
    {
        return GetTypeName();
    }

    internal virtual void LoadXml(LoadContext context, System.Xml.XmlNode parent)
    {
        // Nodes with either of these two type names load nothing at all.
        if (GetTypeName() != StringTable5.Lookup(-844356491) && GetTypeName() != StringTable5.Lookup(-844942654))
        {
            foreach (System.Collections.Generic.KeyValuePair<string, ConverterBase4> item in GetItems())
            {
                var kv = item;
                kv.Value.Load(parent, kv.Key);
                // Only these two keys reach the emptiness check. A node is added to the pending
                // list once for each such key that has a value.
                if (kv.Key != StringTable5.Lookup(-844939683))
                {
                    if (kv.Key != StringTable5.Lookup(-844424022))
                    {
                        continue;
                    }
                }

                if (!kv.Value.IsEmpty())
                {
                    context.GetPendingNodes().Add(this);
                }
            }

            SetTitle(ConverterBase4.ReadAttribute(parent, StringTable5.Lookup(-844749392)));
            SetName(ConverterBase4.ReadAttribute(parent, StringTable5.Lookup(-844728622)));

            // A node is registered under its name only if the name is not empty.
            if (!string.IsNullOrEmpty(GetName()))
            {
                GetRoot().GetRegistry()[GetName()] = this;
            }
        }
    }

    internal void AppendTo(System.Text.StringBuilder builder)
    {
        builder.AppendFormat(StringTable5.Lookup(-843619453), DisplayName(), GetTitle());
        // Every child is cast to ConfigNode2, so children must be of that type.
        foreach (ChildNode5 item in GetChildList().GetNodes())
        {
            ((ConfigNode2)item).AppendTo(builder);
        }

        builder.AppendFormat(StringTable5.Lookup(-843619429), DisplayName());
    }

    internal virtual void CopyStateFrom(ConfigNode2 component)
    {
        foreach (System.Collections.Generic.KeyValuePair<string, ConverterBase4> item in component.GetItems())
        {
            var kv = item;
            if (kv.Value.IsEmpty())
            {
                continue;
            }

            // A value is copied only when the source has one and this node's entry is empty, so
            // existing values are never overwritten. The source's keys must also exist on this
            // node.
            if (GetItems()[kv.Key].IsEmpty())
            {
                GetItems()[kv.Key].SetValue(kv.Value.GetValue());
            }
        }
    }

    public override ChildNode5 CreateInstance()
    {
        return CloneTyped();
    }

    internal virtual System.Drawing.SizeF AdjustSize(System.Drawing.SizeF output)
    {
        return output;
    }
}
