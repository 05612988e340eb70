/// <summary>
/// Supplies a canvas and settable pue settings, reports readiness and is disposable.
/// </summary>
internal interface IStreamSource3 : System.IDisposable
{
    IGraphicsCanvas2 GetCanvas();
    pue GetSettings();
    void SetSettings(pue value);
    bool IsReady();
}
