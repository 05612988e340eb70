/*
 * Defines an abstract tree node that is identified by a path and carries a title and a
 * description. Subclasses supply the children, and FindNode searches the subtree by path, ignoring
 * case.
 */
using System.Collections.Generic;

[System.Runtime.InteropServices.ComVisible(true)]
[ScopeAttribute(ElementKind.Type)]
internal abstract class TreeNode6 : IIdentityProvider
{
    private string key;
    private string namespaceUri;
    private string title;
    private string description;

    internal abstract IList<TreeNode6> GetChildren();

    internal TreeNode6(string path)
    {
        SetNamespaceUri(path);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public string GetNamespaceUri()
    {
        return namespaceUri;
    }

    /// <summary>
    /// Stores a lowercased copy of the path as the lookup key, so a null path fails here at
    /// ToLower.
    /// </summary>
    private void SetNamespaceUri(string path)
    {
        namespaceUri = path;
        key = namespaceUri.ToLower();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public string GetLocalName()
    {
        return title;
    }

    internal void SetTitle(string value)
    {
        title = value;
    }

    internal string GetDescription()
    {
        return description;
    }

    internal void SetDescription(string value)
    {
        description = value;
    }

    internal string GetKey()
    {
        return key;
    }

    /// <summary>
    /// Searches depth-first in pre-order: this node is compared first, then each child subtree in
    /// list order, and the first match wins. For example, the name "A/B" matches a node with the
    /// path "a/b". Returns null when nothing matches.
    /// </summary>
    internal IIdentityProvider FindNode(string name)
    {
        if (GetKey().Equals(name.ToLower()))
        {
            return this;
        }
        foreach (TreeNode6 child in GetChildren())
        {
            IIdentityProvider found = child.FindNode(name);
            if (found == null)
            {
                continue;
            }

            return found;
        }

        return null;
    }
}
