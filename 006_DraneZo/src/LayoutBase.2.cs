/// <summary>
/// Base type whose hooks are empty virtual methods and whose value-returning members have
/// pass-through defaults, for subclasses to override. BuildIndexPair returns a new two-element
/// array holding first and second, ignoring cell and flag. ShouldContinue always returns true.
/// AdjustStyle hands the element back unchanged.
/// </summary>
internal abstract class LayoutBase {
    protected virtual void OnStart() {
    }
    protected virtual void OnFinish() {
    }
    protected virtual int[] BuildIndexPair(CharCell cell, int first, int second, Flag flag) {
        int[] pair = new int[2];
        pair[0] = first;
        pair[1] = second;
        return pair;
    }
    protected virtual void OnEnterNode(ElementBase14 element) {
    }
    protected virtual void OnLeaveNode(ElementBase14 element) {
    }
    protected virtual void OnVisitDocument(Gap gap) {
    }
    protected virtual void OnRangeChanged(System.Collections.Generic.List<Node2> nodes, int index) {
    }
    protected virtual void OnItemAdded(Node2 node, Flag flag) {
    }
    protected virtual void OnItemRemoved(Node2 node, Flag flag) {
    }
    protected virtual bool ShouldContinue(System.Collections.Generic.List<Node2> nodes) {
        return true;
    }
    protected virtual IndentedElement AdjustStyle(IndentedElement element, int level, Flag flag) {
        return element;
    }
}
