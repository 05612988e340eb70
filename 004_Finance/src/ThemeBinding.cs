/// <summary>
/// Wraps one ItemDescriptor2 and forwards three property pairs to it under different names: source
/// maps to the owner, label to the title, and title to the subtitle. The parameterless constructor
/// builds the descriptor with no arguments, and the other passes its three arguments straight
/// through. CreateView wraps the current descriptor in a new ApiClient inside an ItemClient.
/// </summary>
internal sealed class ThemeBinding {
    private ItemDescriptor2 inner;
    public ThemeBinding() : base() {
        this.SetInner(new ItemDescriptor2());
    }
    public ThemeBinding(Container int32Unit, string tabId, string contourId) : base() {
        this.SetInner(new ItemDescriptor2(int32Unit, tabId, contourId));
    }
    public Container GetSource() {
        return this.GetInner().GetOwner();
    }
    public void SetSource(Container value) {
        this.GetInner().SetOwner(value);
    }
    public string GetLabel() {
        return this.GetInner().GetTitle();
    }
    public void SetLabel(string value) {
        this.GetInner().SetTitle(value);
    }
    public string GetTitle() {
        return this.GetInner().GetSubtitle();
    }
    public void SetTitle(string value) {
        this.GetInner().SetSubtitle(value);
    }
    public ItemDescriptor2 GetInner() {
        return this.inner;
    }
    public void SetInner(ItemDescriptor2 setting) {
        this.inner = setting;
    }
    public ItemClient CreateView() {
        return new ItemClient(new ApiClient(this.GetInner()));
    }
}
