/*
 * Walks a tree of lists and dictionaries, resolving each object to a target and writing changed
 * results back into the container that holds it. ResolveAnchor recurses through ResolveList and
 * ResolveDictionary. The visited set is shared by all recursion on one instance and stops any flow
 * node depth from being descended twice. Subclasses can redirect nodes through GetTarget, redefine
 * change through IsChanged and skip dictionary entries through ShouldResolveEntry.
 */
using System.Collections.Generic;

internal class AnchorResolver {
    /// <summary>
    /// Depths already descended. The set is never cleared, so a reused instance also skips depths
    /// seen in earlier calls.
    /// </summary>
    private readonly HashSet<int> visited = new HashSet<int>();

    public AnchorResolver() {
    }

    protected PdfObject ResolveAnchor(PdfObject source) {
        PdfObject target = source;
        IFlowNode node = source.GetFlowNode();
        bool useTarget;
        if (node != null) {
            target = GetTarget(node);
            // A depth seen before returns the target at once, which ends recursion on repeated
            // references at the same depth.
            if (!visited.Add(node.GetDepth())) {
                return target;
            }
            useTarget = IsDifferentTarget(node, target.GetFlowNode());
        } else {
            useTarget = false;
        }
        // Children come from the target only when IsDifferentTarget holds, and from the source
        // otherwise, including when there is no flow node.
        IItemList3 list = useTarget ? target.AsList() : source.AsList();
        if (list != null) {
            ResolveList(list);
        }
        INamedNodeCollection dictionary = useTarget ? target.AsDictionary() : source.AsDictionary();
        if (dictionary != null) {
            ResolveDictionary(dictionary);
        }
        return target;
    }

    private bool IsDifferentTarget(IFlowNode source, IFlowNode target) {
        if (source == target) {
            return false;
        }
        if (!IsChanged(source, target)) {
            return false;
        }
        // The target is used only when the source's style has no node at its depth and index and
        // the target's style has one.
        if (source.GetStyle().FindNode(source.GetDepth(), source.GetIndex()) == null) {
            return target.GetStyle().FindNode(target.GetDepth(), target.GetIndex()) != null;
        }
        return false;
    }

    protected virtual bool IsChanged(PdfObject resolved, PdfObject original) {
        if (original.GetFlowNode() == null) {
            return false;
        }
        if (resolved.GetFlowNode() == null) {
            return false;
        }
        // Change means both objects have flow nodes and their depths differ. A missing node on
        // either side counts as unchanged.
        return !(original.GetFlowNode().GetDepth() == resolved.GetFlowNode().GetDepth());
    }

    private void ResolveList(IItemList3 list) {
        ResourceMap<int, PdfObject> replacements = new ResourceMap<int, PdfObject>();
        for (int i = 0; i < list.Count(); i++) {
            PdfObject item = list[i];
            PdfObject resolved = ResolveAnchor(item);
            if (IsChanged(resolved, item)) {
                replacements[i] = resolved;
            }
        }
        // Replacements are applied after the scan, so every item is resolved while the list is
        // still unmodified.
        foreach (int i in replacements.Keys) {
            list[i] = replacements[i];
        }
    }

    protected virtual bool ShouldResolveEntry(INamedNodeCollection dictionary, string key) {
        // An entry is skipped only when its key is one looked-up key and the dictionary also holds
        // a second looked-up key whose name value equals one looked-up name.
        if (key != StringTable5.Lookup(-845035902) || !dictionary.Contains(StringTable5.Lookup(-844737472))) {
            return true;
        }
        INamedValue name = dictionary[StringTable5.Lookup(-844737472)].AsName();
        return name == null || name.ToString() != StringTable5.Lookup(-844767457);
    }

    private void ResolveDictionary(INamedNodeCollection dictionary) {
        ResourceMap<string, PdfObject> replacements = new ResourceMap<string, PdfObject>();
        foreach (string key in dictionary.Keys()) {
            if (!ShouldResolveEntry(dictionary, key)) {
                continue;
            }
            PdfObject item = dictionary[key];
            PdfObject resolved = ResolveAnchor(item);
            if (IsChanged(resolved, item)) {
                replacements[key] = resolved;
            }
        }
        // Values are set after the key enumeration has finished, so the enumeration is not
        // modified while it runs.
        foreach (string key in replacements.Keys) {
            dictionary.Set(key, replacements[key]);
        }
    }

    protected virtual IFlowNode GetTarget(IFlowNode node) {
        return node;
    }
}
