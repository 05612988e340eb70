/// <summary>
/// Receives emitted render events as a sender object plus an arguments value.
/// </summary>
internal interface IRenderSink
{
    void Emit(object sender, grr args);
}
