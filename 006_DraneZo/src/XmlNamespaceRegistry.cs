/*
 * Keeps an XmlNamespaceManager, groups of ItemContainer items keyed by ElementKind5 flags, and a
 * name-to-item registry. Update adds an enabled FlagHolder4's context item to its group once,
 * removes it when disabled and drops groups that empty out; Register keeps the first item per
 * name; Clear empties the groups and registry once.
 */
using System;
using System.Collections.Generic;
using System.Xml;

internal sealed class XmlNamespaceRegistry
{

    private readonly XmlNamespaceManager namespaceManager;

    private readonly IDictionary<ElementKind5, IList<ItemContainer>> bindings;

    private readonly IDictionary<string, ItemContainer> registered;

    private bool cleared = false;

    internal XmlNamespaceRegistry()
    {
        namespaceManager = new XmlNamespaceManager(new NameTable());
        bindings = new Dictionary<ElementKind5, IList<ItemContainer>>();
        registered = new Dictionary<string, ItemContainer>();
    }

    internal XmlNamespaceManager GetNamespaces()
    {
        return namespaceManager;
    }

    internal void Update(ContextBase aNSNode)
    {
        if (aNSNode is FlagHolder4 aField)
        {
            bool found = bindings.TryGetValue(aField.GetFlags(), out IList<ItemContainer> groupsByNum);
            if (aField.IsEnabled5() && found == false)
            {
                groupsByNum = new List<ItemContainer>();
                bindings.Add(aField.GetFlags(), groupsByNum);
            }
            else if (aField.IsEnabled5() == false && groupsByNum == null)
            {
                // Disabled with no group: nothing to remove.
                return;
            }

            var radioButton = aField.GetContext() as ItemContainer;
            if (aField.IsEnabled5() && groupsByNum.Contains(radioButton) == false)
            {
                groupsByNum.Add(radioButton);
            }
            else if (aField.IsEnabled5() == false)
            {
                groupsByNum.Remove(radioButton);
            }

            if (aField.IsEnabled5() == false && groupsByNum.Count == 0)
            {
                // Empty groups are removed so GetBindings lists only kinds with members.
                bindings.Remove(aField.GetFlags());
            }
        }
    }

    internal IDictionary<ElementKind5, IList<ItemContainer>> GetBindings()
    {
        return bindings;
    }

    internal void Register(ItemContainer aRadioButton)
    {
        // Duplicate names are ignored, so the first registration wins.
        if (registered.ContainsKey(aRadioButton.name) == false)
        {
            registered.Add(aRadioButton.name, aRadioButton);
        }
    }

    internal void Clear()
    {
        // Later calls do nothing; the namespace manager is not cleared here.
        if (cleared) return;

        foreach (var item in bindings.Values)
        {
            // Lists are emptied before the map so a caller holding one from GetBindings sees it
            // empty too.
            item.Clear();
        }
        bindings.Clear();

        registered.Clear();

        cleared = true;
    }

}
