/*
 * Loaded item forming a tree: each has a parent and a child list that can be added to, replaced or
 * pruned, plus depth, index and root or leaf tests. It carries visibility, style, size and dirty,
 * locked, selected, focused and hovered states, attaches to deferred state within a load context,
 * and collects document contexts down to a depth.
 */
using System.Collections.Generic;

internal interface LoadedItem : ILoadable
{
    void AddChild(LoadedItem child);

    LoadedItem GetParent();

    void Invalidate();

    DocumentNode GetBounds();

    bool IsVisible();

    void SetVisible(bool visible);

    StyleValue GetStyle(StyleValue style);

    void SetStyle(StyleValue style);

    int GetWidth();

    int GetHeight();

    bool IsDirty();

    bool IsLocked();

    void Attach(IDeferredValue<ItemState> state, LoadContext context);

    bool HasChildAt(int index);

    List<LoadedItem> GetChildren();

    bool HasChildren();

    void RemoveChild(LoadedItem child);

    void SetChildren(List<LoadedItem> children);

    List<IDocumentContext3> CollectContexts(LoadContext context, int depth);

    List<IDocumentContext3> FilterNodes(List<IDocumentContext3> nodes, int depth);

    int GetDepth();

    int GetIndex();

    bool IsRoot();

    bool IsLeaf();

    bool IsEmpty();

    SettingsBase GetCursor();

    ItemState Clone(ItemState state);

    void Clear();

    bool IsSelected();

    bool IsFocused();

    bool IsHovered();

    /// <summary>
    /// Overload that also takes the current item path as a stack, the item state and the origin
    /// item.
    /// </summary>
    List<IDocumentContext3> CollectContexts(LoadContext context, int depth, Stack<LoadedItem> path, ItemState state, LoadedItem origin);
}
