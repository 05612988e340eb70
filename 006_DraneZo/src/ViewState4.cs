/// <summary>
/// Holds one view's settings: an owner, a handler, an active flag, optional minimum and maximum
/// widths, and a float pair range. The constructor stores every value through private setters, and
/// only getters are visible outside, so the fields do not change after construction. Nothing is
/// checked: null references and a minWidth above maxWidth are kept as given.
/// </summary>
internal sealed class ViewState4 {
    private IPropertySet owner;
    private TreeNode7 handler;
    private bool isActive;
    private System.Nullable<int> minWidth;
    private System.Nullable<int> maxWidth;
    private System.Tuple<float, float> range;
    /// <summary>
    /// Both widths are Nullable&lt;int&gt;, so either one may be absent independently of the other.
    /// </summary>
    public ViewState4(IPropertySet owner, TreeNode7 handler, bool isActive, System.Nullable<int> minWidth, System.Nullable<int> maxWidth, System.Tuple<float, float> range) {
        SetOwner(owner);
        SetHandler(handler);
        SetIsActive(isActive);
        SetMinWidth(minWidth);
        SetMaxWidth(maxWidth);
        SetRange(range);
    }
    internal IPropertySet GetOwner() {
        return owner;
    }
    private void SetOwner(IPropertySet value) {
        owner = value;
    }
    internal TreeNode7 GetHandler() {
        return handler;
    }
    private void SetHandler(TreeNode7 value) {
        handler = value;
    }
    internal bool GetIsActive() {
        return isActive;
    }
    private void SetIsActive(bool value) {
        isActive = value;
    }
    internal System.Nullable<int> GetMinWidth() {
        return minWidth;
    }
    private void SetMinWidth(System.Nullable<int> value) {
        minWidth = value;
    }
    internal System.Nullable<int> GetMaxWidth() {
        return maxWidth;
    }
    private void SetMaxWidth(System.Nullable<int> value) {
        maxWidth = value;
    }
    internal System.Tuple<float, float> GetRange() {
        return range;
    }
    private void SetRange(System.Tuple<float, float> value) {
        range = value;
    }
}
