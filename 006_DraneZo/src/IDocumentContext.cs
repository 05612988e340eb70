/// <summary>
/// Disposable document object holding a replaceable ItemEntry child list, a scheduler, and a
/// settable PathData2 context.
/// </summary>
internal interface IDocumentContext : IBindable, IDocumentObject, System.IDisposable {
    System.Collections.Generic.List<ItemEntry> GetChildren3();
    void SetChildren(System.Collections.Generic.List<ItemEntry> children);
    HostContext GetScheduler();
    PathData2 GetContext2();
    void SetContext2(PathData2 context);
}
