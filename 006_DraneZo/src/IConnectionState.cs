/// <summary>
/// Read-only boolean exposed through DOM binding under the name onLine.
/// </summary>
[DomMethod]
internal interface IConnectionState {
    [DomName("onLine")]
    bool OnLine {
        get;
    }

}
