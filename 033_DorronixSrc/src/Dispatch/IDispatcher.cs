namespace Dorronix.Src
{
    /// <summary>
    /// Sends a task's messages to the host. A false return means the host did not accept the
    /// message; workers read it as a request to cancel.
    /// </summary>
    interface IDispatcher
    {
        bool SendNotify(int nTaskId, object objContent, string strInfo);

        bool SendProgress(int nTaskId, object objContent, string strInfo);

        bool SendResult(int nTaskId, object objContent, string strInfo);

        bool SendExit(int nTaskId, string strInfo);
    }
}
