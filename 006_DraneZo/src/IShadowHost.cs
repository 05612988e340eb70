/// <summary>
/// Attaches a context and a session to produce a root transform, and also detaches, refreshes,
/// resets and sets the root.
/// </summary>
internal interface IShadowHost {
    IMatrixTransform Attach(IRenderContext2 context, IStreamSession session, ivv options, bool force);
    void Detach();
    void Refresh();
    void Reset();
    void SetRoot(IMatrixTransform root);
}
