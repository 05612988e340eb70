/// <summary>
/// Style sheet and panel item that is initialized from a source string and carries a settable ready
/// flag.
/// </summary>
internal interface IReadyNotifier : ICssStyleSheet, IPanelItem
{
    void Initialize(string source);
    bool IsReady { get; set; }
}
