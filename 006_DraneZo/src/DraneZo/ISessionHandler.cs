/*
 * Contract to reset a session, ask whether it is ready or closed, and fetch its context.
 */
#pragma warning disable 1591

namespace DraneZo;

internal interface ISessionHandler
{
    void Reset();

    bool IsReady();

    bool IsClosed();

    ISessionContext GetSession();
}
