/// <summary>
/// Holds a session's search state, created fresh by the constructor, and an integer session id that
/// stays zero until set.
/// </summary>
internal sealed class SearchSession
{
    public SearchSession()
    {
        SetSessionState(new SearchState());
    }

    private SearchState sessionState;
    public SearchState GetSessionState() => sessionState;

    public void SetSessionState(SearchState a)
    {
        sessionState = a;
    }

    private int sessionId;
    internal int GetSessionId() => sessionId;
    internal void SetSessionId(int a) => sessionId = a;
}
