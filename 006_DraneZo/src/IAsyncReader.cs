/// <summary>
/// Pairs an awaitable ReadAsync with a blocking Read; both take the same IByteSink and IPdfElement
/// arguments and give an Int64.
/// </summary>
internal interface IAsyncReader
{
    global::System.Threading.Tasks.Task<global::System.Int64> ReadAsync(
        global::IByteSink p0,
        global::IPdfElement p1);

    global::System.Int64 Read(
        global::IByteSink p0,
        global::IPdfElement p1);

    /// <summary>
    /// The ref parameter lets ReadElement replace the caller's IPdfElement variable, not only read
    /// it.
    /// </summary>
    void ReadElement(
        global::IStreamReader p0,
        ref global::IPdfElement p1);
}
