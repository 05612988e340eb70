/// <summary>
/// Holds one IReadyState handle that callers can read and replace.
/// </summary>
internal interface IHandleHolder {
    IReadyState GetHandle();
    void SetHandle(IReadyState handle);
}
