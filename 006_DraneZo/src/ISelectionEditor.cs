/*
 * Edits selections of nodes: selects ranges, deselects or removes nodes, and applies annotations.
 * Region editors can subscribe and receive a disposable handle.
 */
using System;

internal interface ISelectionEditor
{
    void Select(Node2 start, Node2 end);
    void Deselect(Node2 node);
    void Apply(Node2 start, Node2 end, Annotation3 annotation, bool replace);
    void ApplyStyle(Node2 node, Annotation3 annotation);
    void Remove(Node2 node);
    IDisposable Subscribe(IRegionEditor editor);
}
