internal sealed partial class ComponentBase2 {
    /// <summary>
    /// State is reset before it is deactivated, and the method always returns null whatever a
    /// holds.
    /// </summary>
    internal override string ClearValue(string a) {
        GetState().Reset();
        GetState().SetActive(false);
        return null;
    }
}
