internal interface ISessionState
{
    /// <summary>
    /// Holds a session, with Begin and End calls and a setter for an active flag.
    /// </summary>
    ISession GetSession();
    void Begin();
    void End();
    void SetActive(bool active);
}
