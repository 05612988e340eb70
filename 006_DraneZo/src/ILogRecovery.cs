/// <summary>
/// Holds a string log with recovery and trimming from either end.
/// </summary>
internal interface ILogRecovery {
    System.Collections.Generic.List<string> Log {
        get;
    }
    void Recover();
    void TrimTop();
    void TrimBottom();
}
