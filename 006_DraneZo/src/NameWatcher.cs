/*
 * Watches for one name: when Notify sees that key with a non-null node it marks the name found,
 * writes a pair of the node's element name and the watched name into the target's property slot,
 * and forwards the node to every dependent through Collect. Collect passes on only the first node
 * of its list. HasItems reports whether a match has been seen.
 */
using System;
using System.Collections.Generic;

internal sealed class NameWatcher : ISymbolProvider
{
    private bool found;

    private string name;

    private LayoutBox7 target;

    private List<ISymbolProvider> dependents;

    public NameWatcher(string name, LayoutBox7 target)
    {
        this.name = name;
        this.target = target;
    }

    public bool HasItems()
    {
        return found;
    }

    public string[] Names()
    {
        string[] names = new string[1];
        names[0] = name;
        return names;
    }

    public void Collect(string key, List<LayoutNode9> nodes)
    {
        // Only the first node is used; an empty list throws ArgumentOutOfRangeException.
        Notify(key, nodes[0]);
    }

    public void Notify(string key, LayoutNode9 node)
    {
        if (name.Equals(key) && node != null)
        {
            found = true;
            if (target != null)
            {
                TypeRegistry5.NamePair pair = new TypeRegistry5.NamePair(node.GetElementName(), name);
                target.SetProperty(TypeRegistry5.Slot1, pair);
                // Clearing the target means the property is set on the first match only, while
                // later matches still reach the dependents.
                target = null;
            }
            NotifyDependents(key, node);
        }
    }

    public void AddDependent(ISymbolProvider dependent)
    {
        if (dependents == null)
        {
            dependents = new List<ISymbolProvider>();
        }
        dependents.Add(dependent);
    }

    private void NotifyDependents(string key, LayoutNode9 node)
    {
        if (dependents != null)
        {
            // A fresh one-node list is built for each notification and shared by all dependents.
            List<LayoutNode9> list = new List<LayoutNode9>();
            list.Add(node);
            foreach (ISymbolProvider item in dependents)
            {
                item.Collect(key, list);
            }
        }
    }
}
