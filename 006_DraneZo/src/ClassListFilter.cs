/*
 * Filters DOM nodes by a space-separated class list: ResolveKind answers 1 for element nodes (type
 * 1) that carry every listed class and 3 for all others.
 */
using System;

internal sealed class ClassListFilter : NodeFlagSource
{
    #region Fields
    private readonly string[] classNames;
    #endregion

    #region Constructors
    public ClassListFilter(string classes)
    {
        // Runs of spaces produce no empty names, so "a  b" becomes two names.
        classNames = classes.Split(new char[] { ' ' }, global::System.StringSplitOptions.RemoveEmptyEntries);
    }
    #endregion

    #region External Methods
    public override short ResolveKind(Node4 node)
    {
        if (node.NodeType == 1 && HasAllClasses(node))
        {
            return 1;
        }
        return 3;
    }
    #endregion

    #region Methods
    private bool HasAllClasses(Node4 node)
    {
        int index;
        ItemSet5 attributes = ((Element6)(object)node).GetAttributeList();
        if (attributes == null || !attributes.IsSourceActive())
        {
            return false;
        }
        bool matched;
        ItemList8 classList = attributes.GetSource();
        matched = false;
        int count = classNames.Length;
        for (index = 0; index < count; index++)
        {
            if (classList.Contains(classNames[index], StringComparison.OrdinalIgnoreCase))
            {
                matched = true;
            }
            else
            {
                return false;
            }
        }
        // Each name is matched case-insensitively. A missing attribute list, an inactive source or
        // an empty name list all give false, since matched starts false.
        return matched;
    }
    #endregion
}
