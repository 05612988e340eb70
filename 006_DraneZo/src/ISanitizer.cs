/// <summary>
/// Offers recover, trim-top and trim-bottom operations, plus a read-only list of log strings.
/// </summary>
internal interface ISanitizer {
    System.Collections.Generic.List<string> Log {
        get;
    }
    void Recover();
    void TrimTop();
    void TrimBottom();
}
