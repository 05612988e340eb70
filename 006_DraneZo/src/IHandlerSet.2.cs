/// <summary>
/// Holds a settable PolicyContext handler and supplies a default HandlerInfo.
/// </summary>
internal interface IHandlerSet
{
    void SetHandler(PolicyContext handler);

    PolicyContext GetHandler();

    HandlerInfo GetDefaultHandler();
}
