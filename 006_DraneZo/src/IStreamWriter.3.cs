/// <summary>
/// Disposable writer with a target, Begin and End bracketing and flush modes.
/// </summary>
internal interface IStreamWriter : gxw, System.IDisposable {
    void SetTarget(crx target);
    IStyleDeclaration GetWriter();
    void Flush();
    void Flush(mhm mode);
    void Begin();
    void End();
}
