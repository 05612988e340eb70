/// <summary>
/// Receives open, close and change notifications, each with an etm and an xsf argument.
/// </summary>
internal interface IEventSink3
{
    void OnOpen(etm p0, xsf p1);
    void OnClose(etm p0, xsf p1);
    void OnChange(etm p0, xsf p1);
}
