/*
 * Disposable writer over element child lists. Each Open overload returns an IContentWriter, so
 * writers can be opened over child lists, with optional append and tagged flags.
 */
using System.Collections.Generic;

internal interface IContentWriter : IPropertySet, System.IDisposable
{
    IContentWriter Open(ElementNode5.ChildList children);

    IContentWriter Open(ElementNode5.ChildList children, bool append);

    IContentWriter Open(ElementNode5.ChildList children, bool append, bool tagged);

    System.Collections.Generic.IEnumerable<IPropertySet> GetChildren();

    FlowContainer2 GetResources();

    void SetFlags(bool first, bool second);

    void Write(Direction3 direction);

    /// <summary>
    /// Yields TreeNode7 and IPropertySet pairs as tuples for the given node.
    /// </summary>
    System.Collections.Generic.IEnumerable<System.Tuple<TreeNode7, IPropertySet>> GetTaggedTargets(TreeNode7 node);
}
