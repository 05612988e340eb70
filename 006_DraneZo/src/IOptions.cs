/// <summary>
/// Stack of IMetadataNode entries with push, pop, peek, indexed access, a count and clearing, plus
/// nested and sealed flags, a PdfObjectKind state, cloning and copying from another IOptions.
/// </summary>
internal interface IOptions {
    int get_Count();
    bool get_IsNested();
    void set_IsNested(bool value);
    bool get_IsSealed();
    void set_IsSealed(bool value);
    PdfObjectKind get_CurrentState();
    void set_CurrentState(PdfObjectKind value);
    void Push(IMetadataNode node);
    IMetadataNode Pop();
    IMetadataNode Peek();
    IMetadataNode GetAt(int index);
    void Clear();
    IOptions Clone();
    void CopyFrom(IOptions source);
}
