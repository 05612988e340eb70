/// <summary>
/// Abstract base of overridable hooks, each with a neutral default, so a subclass overrides only
/// the steps it cares about. Predicates default to false, except CanContinue and VisitItem, which
/// return true. Counts and indices default to 0, GetEntry to null, and FilterItems returns the same
/// list unchanged. Combine returns its first argument, and void hooks do nothing.
/// </summary>
internal abstract class HookBase : PreprocessorBase {
    protected virtual void OnInitialize() {
    }

    protected virtual bool ShouldStop() {
        return false;
    }

    protected virtual bool CanSkip(int index) {
        return false;
    }

    /// <summary>
    /// Defaults to true, unlike the other predicates, so with no override processing is allowed to
    /// go on at every index.
    /// </summary>
    protected virtual bool CanContinue(int index) {
        return true;
    }

    protected virtual bool IsPending() {
        return false;
    }

    protected virtual void OnEnterBlock() {
    }

    protected virtual void OnExitBlock() {
    }

    /// <summary>
    /// Leaves handled as the caller set it and returns true.
    /// </summary>
    protected virtual bool VisitItem(SpanInfo3 span, int index, ref bool handled) {
        return true;
    }

    protected virtual void OnFlag(bool flag) {
    }

    protected virtual void OnBegin() {
    }

    protected virtual void OnEnd() {
    }

    protected virtual bool HasMore() {
        return false;
    }

    protected virtual void OnReset() {
    }

    protected virtual int GetCount() {
        return 0;
    }

    /// <summary>
    /// The default returns the given list itself and leaves start, count and changed untouched.
    /// </summary>
    protected virtual System.Collections.Generic.List<ResourceBase2> FilterItems(
        System.Collections.Generic.List<ResourceBase2> items, ref int start, ref int count, ref bool changed) {
        return items;
    }

    protected virtual int GetIndex(ResourceHolder4 holder) {
        return 0;
    }

    protected virtual int GetItemIndex(ResourceBase2 item) {
        return 0;
    }

    protected virtual void AdjustIndex(ref int index) {
    }

    /// <summary>
    /// The default ignores second, so Combine(4, 9) yields 4.
    /// </summary>
    protected virtual int Combine(int first, int second) {
        return first;
    }

    protected virtual void SetEntry(int index, BaseNode node) {
    }

    protected virtual BaseNode GetEntry(int index) {
        return null;
    }

    protected virtual void UpdateEntry(BaseNode node, BaseNode.NodeState state) {
    }

    protected virtual void OnClear() {
    }

    protected virtual void OnAttach(ing target) {
    }

    protected virtual bool AcceptsByte(byte value) {
        return false;
    }

    protected virtual void OnFinish() {
    }

    protected virtual void OnByte(byte value) {
    }
}
