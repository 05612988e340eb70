/*
 * Keeps an ordered list of children, each identified by its GetDescription text, and writes them
 * into an XML element. The constructor, InsertChild and AddChildren pass new children through
 * ValidateNames, which throws ArgumentException on a repeated description. The copy constructor
 * instead clones each child and adds it directly. AppendChildrenTo writes the children named by
 * the overridable GetRequiredNames first, then the rest in list order.
 */
using System;
using System.Collections.Generic;
using System.Xml;

internal abstract class ContainerNode : CloneResult
{
    private List<IDescribable> children = new List<IDescribable>();

    /// <summary>
    /// ValidateNames gets an empty array so it checks the initial children. Any override it calls
    /// runs before a derived constructor's body.
    /// </summary>
    public ContainerNode(string description, params IDescribable[] items)
        : base(description)
    {
        if (items != null && items.Length != 0)
        {
            children = new List<IDescribable>(items);
        }

        ValidateNames(new IDescribable[0]);
    }

    /// <summary>
    /// Each child of other must be a CloneResult or the foreach cast throws. Its
    /// __nacba94ad74e147fdddc62b38 result is appended with no name check.
    /// </summary>
    public ContainerNode(ContainerNode other)
        : this(other.GetDescription())
    {
        foreach (CloneResult item in other.children)
        {
            children.Add((IDescribable)item.__nacba94ad74e147fdddc62b38());
        }
    }

    internal virtual string[] GetRequiredNames()
    {
        return null;
    }

    internal virtual bool AllowsDuplicates()
    {
        return false;
    }

    internal void InsertChild(int index, IDescribable child)
    {
        ValidateNames(new IDescribable[1] { child });
        children.Insert(index, child);
    }

    internal void AddChildren(IDescribable[] items)
    {
        ValidateNames(items);
        children.AddRange(items);
    }

    internal void AppendChildrenTo(XmlDocument document, XmlElement element)
    {
        List<IDescribable> list = new List<IDescribable>();
        // Example: children b, a, c with required names a and x write a, then b and c. The name x
        // is skipped because FindChild returns null for it.
        string[] array = GetRequiredNames() ?? new string[0];
        foreach (string name in array)
        {
            IDescribable child = FindChild(name);
            if (child != null)
            {
                element.AppendChild(((CloneResult)(object)child).__n5c273cee886207084dd63111(document));
                list.Add(child);
            }
        }

        // Reference containment keeps a child already written by name from being written again.
        foreach (IDescribable item in children)
        {
            if (!list.Contains(item))
            {
                element.AppendChild(((CloneResult)(object)item).__n5c273cee886207084dd63111(document));
            }
        }
    }

    /// <summary>
    /// Returns the first child whose description equals name by ordinal string comparison, or null
    /// if none does.
    /// </summary>
    internal IDescribable FindChild(string name)
    {
        foreach (IDescribable item in children)
        {
            if (item.GetDescription() == name)
            {
                IDescribable found = item;
                return found;
            }
        }

        return null;
    }

    private void ValidateNames(IDescribable[] items)
    {
        if (!AllowsDuplicates())
        {
            return;
        }

        if (items.Length == 0)
        {
            EnsureUnique(children);
            return;
        }

        // When items are given, they must be unique among themselves, and none may share a
        // description with an existing child.
        EnsureUnique(new List<IDescribable>(items));
        List<string> list = new List<string>();
        foreach (IDescribable item in children)
        {
            list.Add(item.GetDescription());
        }

        IDescribable[] array = items;
        foreach (IDescribable candidate in array)
        {
            if (list.Contains(candidate.GetDescription()))
            {
                throw new ArgumentException(string.Format(StringTable5.Lookup(-844219202), candidate.GetDescription()));
            }
        }
    }

    /// <summary>
    /// Throws on the first description seen twice. Lists of zero or one item pass.
    /// </summary>
    private static void EnsureUnique(List<IDescribable> items)
    {
        if (items.Count <= 1)
        {
            return;
        }

        List<string> list = new List<string>();
        foreach (IDescribable item in items)
        {
            if (list.Contains(item.GetDescription()))
            {
                throw new ArgumentException(string.Format(StringTable5.Lookup(-844219202), item.GetDescription()));
            }

            list.Add(item.GetDescription());
        }
    }

    internal IDescribable this[int index]
    {
        get
        {
            return children[index];
        }
    }

    internal int ChildCount()
    {
        return children.Count;
    }
}
