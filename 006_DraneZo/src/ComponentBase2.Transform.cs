internal sealed partial class ComponentBase2 : ComponentBase4 {
    /// <summary>
    /// a is ignored and b is returned unchanged, so the call matters only for its effects on state
    /// and view.
    /// </summary>
    internal override string Transform(string a, string b) {
        GetState().SetActive(true);
        GetView().Refresh();
        GetState().Commit();
        return b;
    }
}
