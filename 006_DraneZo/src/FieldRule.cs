/*
 * Defines a name in the render context. The rule takes its own name from the context's identifier,
 * and that identifier's name picks the branch. The name being defined comes from an Identifier2 or
 * FontResource operand. One branch hands the value to an event sink as a notification. Another
 * normalises a numeric code on an element node and may resolve the node through local or shared
 * scopes. Most paths then look up a definition and a target, define the name there and push the
 * value back onto the context.
 */
using System;

[Serializable]
internal sealed class FieldRule : RuleBase
{
    public override string GetLabel()
    {
        return StringTable2.GetString(936618391);
    }

    public override bool ApplyField(RenderContext2 context)
    {
        // The identifier's name is stored as this rule's name and is compared against fixed names
        // below. The name being defined comes separately from the operand checks.
        Identifier2 identifier = context.GetIdentifier();
        SetName(identifier.GetName());
        FontSource2 current = context.GetOperand();
        string name;
        // An Identifier2 operand is preferred over a FontResource. With neither, a FallbackRule is
        // reported and the method returns true without defining anything.
        if (context.HasOperandOfType(typeof(Identifier2)))
        {
            name = context.GetIdentifier().GetName();
        }
        else if (context.HasOperandOfType(typeof(FontResource)))
        {
            name = context.GetFontResource().GetName();
        }
        else
        {
            FontSource2.Report(context, new FallbackRule());
            return true;
        }
        if (identifier.GetName().Equals(RuleBase.DeferredName))
        {
            // This branch needs an executable current value. It is the only path that returns
            // false, and it defines nothing.
            if (current == null || (!current.IsExecutable()))
            {
                FontSource2.Report(context, new FallbackRule());
                return true;
            }
            context.GetSink().Flush();
            ((EventSink)context.GetSink()).Push(new Notification(current.GetValue(), new Identifier2(name)));
            return false;
        }
        if (identifier.GetName().Equals(StringTable2.GetString(936616936)))
        {
            // Here the current value must be an ElementNode2, or the cast throws.
            ElementNode2 node = (ElementNode2)current;
            if (node.GetEntry(StringTable2.GetString(936888099)) == null)
            {
                if (node.GetEntry(StringTable2.GetString(936789371)) == null)
                {
                    throw new ArgumentException(StringTable2.GetString(936618308) + name);
                }
                int num = node.GetInt(StringTable2.GetString(936789371));
                // Codes 0, 1 and 2 are written back as 9, 10 and 11, so a code of 1 stores 10.
                // Code 4 resolves the node by key. Any other code, for example 3, throws an
                // ArgumentException with the number appended.
                switch (num)
                {
                    case 0:
                        node.SetEntry(StringTable2.GetString(936888099), 9);
                        break;
                    case 1:
                        node.SetEntry(StringTable2.GetString(936888099), 10);
                        break;
                    case 2:
                        node.SetEntry(StringTable2.GetString(936888099), 11);
                        break;
                    case 4:
                        {
                            FontSource2 key = node.GetEntry(StringTable2.GetString(936789050));
                            FontSource2 existing = node.GetEntry(StringTable2.GetString(936625392));
                            // With no stored key, the defined name becomes the key and is also
                            // stored on the node, so later passes find it.
                            if (key == null)
                            {
                                key = new Identifier2(name);
                                node.SetEntry(StringTable2.GetString(936789050), name);
                            }
                            ElementNode2 resolved = ScopeResolver.Resolve(key, node, context.GetLocalScope());
                            // On a local-scope hit, a clone of the resolved node replaces the
                            // current value. Everything defined and pushed below then uses the
                            // clone, not the original node.
                            if (resolved != null)
                            {
                                current = (ElementNode2)resolved.Clone(false, false);
                            }
                            else
                            {
                                // On a miss, the code becomes 32 and a child node is made if it is
                                // not already present.
                                node.SetEntry(StringTable2.GetString(936888099), 32);
                                if (node.GetEntry(StringTable2.GetString(936789425)) == null)
                                {
                                    node.SetEntry(StringTable2.GetString(936789425), new ElementNode2(context.GetDocument()));
                                }
                                if (context.UsesSharedScope())
                                {
                                    resolved = ScopeResolver.Resolve(key, node, context.GetSharedScope());
                                    // The node is registered in the shared scope under the key
                                    // only when the other entry read above was absent.
                                    if (existing == null)
                                    {
                                        context.GetSharedScope()[key] = node;
                                        if (node.GetEntry(StringTable2.GetString(936625316)) == null)
                                        {
                                            node.SetEntry(StringTable2.GetString(936625316), new ElementNode2(context.GetDocument()));
                                        }
                                    }
                                }
                            }
                            break;
                        }
                    default:
                        throw new ArgumentException(StringTable2.GetString(936618426) + num);
                }
            }
        }
        FontSource2 definition = FindDefinition(context, identifier.GetName());
        // Without a definition for the identifier's name, a DecodeError is reported and nothing is
        // defined or pushed.
        if (definition == null)
        {
            FontSource2.Report(context, new DecodeError());
            return true;
        }
        ElementNode2 target = FindTarget(context, identifier.GetName(), context.GetDocument());
        if (target == null)
        {
            // A missing target is replaced by a fresh node, so Define always receives one.
            target = new ElementNode2(context.GetDocument());
        }
        // The current value must cast to Value2.
        Define(context, target, new Identifier2(name), (Value2)current);
        // One fixed identifier name also defines the same value at the resources' root node.
        if (identifier.GetName().Equals(StringTable2.GetString(936618250)))
        {
            Define(context, context.GetResources().GetRootNode(), new Identifier2(name), (Value2)current);
        }
        // The value that was defined, possibly the clone, goes back onto the context.
        context.Push(current);
        return true;
    }
}
