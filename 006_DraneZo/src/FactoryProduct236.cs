internal sealed class FactoryProduct236 : FactoryProductBase {
    /// <summary>
    /// Only the key name differs. All other behaviour comes from the base class.
    /// </summary>
    protected override string GetKeyName() {
        return StringTable5.Lookup(-844703043);
    }
}
