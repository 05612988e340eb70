/// <summary>
/// Exposes a list of log strings, with recovery and with trimming at the top or the bottom.
/// </summary>
internal interface IRecoveryLog
{
    System.Collections.Generic.List<string> Log { get; }
    void Recover();
    void TrimTop();
    void TrimBottom();
}
