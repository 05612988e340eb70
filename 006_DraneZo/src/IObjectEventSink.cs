/// <summary>
/// Receives an event as a sender object plus an sdq argument.
/// </summary>
internal interface IObjectEventSink
{
    void OnEvent(object arg0, sdq arg1);
}
