/*
 * Filter that decides for each node whether to keep, modify or remove it. For a SwitchElement, it
 * finds descendants that have a priority attribute or are named strike, removes every other direct
 * child, and moves the found ones to the end as direct children. A switch with none of them is
 * removed outright. Any other element without priority whose local name is in a fixed list is
 * removed.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class ElementCleaner : NodeRemovalVisitor
{
    private static readonly string[] ignoredNames = new string[]
    {
        "Hyphen",
        "SoftHyphen",
        "Italic",
        "FontStyle-Italic",
        "HyphenForeignLanguage",
        "NoHyphen",
        "NoBreak",
        "UnbreakableHyphen",
        "ItalicUl"
    };

    /// <summary>
    /// The search stops descending at a match, so a marked element inside another marked element is
    /// not collected on its own.
    /// </summary>
    private void CollectPreferred(Element6 parent, List<Node4> found)
    {
        foreach(var child in parent.Children)
        {
            if(child.HasAttribute("priority") || child.LocalName == "strike") found.Add((Node4)child);
            else CollectPreferred(child, found);
        }
    }

    public override FilterResult Resolve(Node4 node)
    {
        var element = node as Element6;
        var switchElement = element as SwitchElement;
        var result = FilterResult.Continue;
        if(switchElement != null)
        {
            var selected = new List<Node4>();
            CollectPreferred(switchElement, selected);
            if(selected.Count == 0) return FilterResult.Remove;

            // Children are copied to an array first because the loop removes them from the
            // collection it would otherwise be enumerating.
            var array = Enumerable.ToArray<Element6>(switchElement.Children);
            for(var i = 0; i < array.Length; i++)
            {
                var child = array[i];
                if(!Enumerable.Any(selected,
                                   delegate (Node4 candidate)
                                   {
                                       var matches = candidate == child;
                                       return matches;
                                   }))
                    switchElement.RemoveChild(child);
            }

            foreach(var item in selected)
            {
                // Each selected node is detached from its current parent, which may be a deeper
                // element or the switch itself, and appended at the end in the order it was found.
                item.ParentElement.RemoveChild(item);
                switchElement.AppendChild(item);
                result = FilterResult.Modified;
            }
        }
        else if(element != null && !element.HasAttribute("priority") &&
                Enumerable.Any(ignoredNames, delegate (string name) { return name == node.LocalName; }))
            return FilterResult.Remove;

        return result;
    }
}
