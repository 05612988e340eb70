/// <summary>
/// Disposable content writer and item source that adds get/set depth and level and a setter for its
/// IExtendedWriter items.
/// </summary>
internal interface ILayout : IContentWriter, IPropertySet, System.IDisposable, IIrxSource {
    int GetDepth();
    void SetDepth(int depth);
    int GetLevel();
    void SetLevel(int level);
    void SetItems(System.Collections.Generic.IEnumerable<IExtendedWriter> items);
}
