/*
 * Keeps an ordered stack of PartitionSet scopes for a ContainerNode7 cell and renders them in push
 * order. PushScope sizes each new scope to the cell's width minus its start and end spacing.
 * AreAllClosed remembers a false result once any scope is found to hold content.
 */
using System.Collections.Generic;

internal sealed class LayerStack : LayoutBox7 {
    private ContainerNode7 container;
    private List<PartitionSet> scopes = new List<PartitionSet>();
    private bool allEmpty = true;

    public LayerStack(ContainerNode7 cell) {
        container = cell;
        SetProperty(TypeRegistry5.Slot31, true);
    }

    public PartitionSet PushScope(bool isFirstPage) {
        // An empty top scope is dropped before the push, so repeated pushes with no content in
        // between leave only one empty scope on top.
        if (scopes.Count > 0 && Top().AllSegmentsEmpty()) {
            scopes.RemoveAt(scopes.Count - 1);
        }

        var margins = container.GetContent();
        var num = container.GetWidth() - margins.GetStartSpacing() - margins.GetEndSpacing();
        // On the first page the X offset is fixed at 1; otherwise the container's end offset is
        // used. A width of 100 with spacings of 10 and 5 gives a scope width of 85.
        var scope = new PartitionSet(isFirstPage ? 1 : GetOffsetX(), GetOffsetY(), num);
        scopes.Add(scope);
        return Top();
    }

    public List<PartitionSet> GetScopes() {
        return scopes;
    }

    public void SetScopes(List<PartitionSet> lines) {
        scopes = new List<PartitionSet>(lines);
    }

    /// <summary>
    /// With no scopes this indexes -1, and List throws ArgumentOutOfRangeException.
    /// </summary>
    public PartitionSet Top() {
        return scopes[scopes.Count - 1];
    }

    public bool AreAllClosed() {
        // allEmpty only ever changes from true to false, so once content has been seen later calls
        // return false without rescanning.
        if (allEmpty && scopes != null) {
            foreach (var scope in scopes) {
                if (!scope.AllSegmentsEmpty()) {
                    allEmpty = false;
                    break;
                }
            }
        }

        return allEmpty;
    }

    public int GetOffsetX() {
        return container.GetEndOffset();
    }

    public int GetOffsetY() {
        return container.GetStartOffset();
    }

    public override void OnRender(ILayoutSource barCode) {
        foreach (var scope in GetScopes()) {
            scope.OnRender(barCode);
        }
    }
}
