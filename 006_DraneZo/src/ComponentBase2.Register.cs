internal sealed partial class ComponentBase2 {
    /// <summary>
    /// Dictionary.Add throws if the key is already present, so registering into the same dictionary
    /// twice fails.
    /// </summary>
    internal override void Register(System.Collections.Generic.Dictionary<string, ComponentBase4> a) {
        a.Add(StringTable.Get(-1036683275), this);
    }
}
