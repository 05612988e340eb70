/// <summary>
/// A mutable holder for a server's port, host, user and timeout. The constructor sets port and host
/// through their setters, and user and timeout stay null and 0 until set.
/// </summary>
sealed class ServerEntry
{
    int port;
    string host;
    string user;
    int timeout;

    public ServerEntry(int port, string host)
    {
        SetPort(port);
        SetHost(host);
    }

    public int GetPort()
    {
        return port;
    }

    public void SetPort(int value)
    {
        port = value;
    }

    public string GetHost()
    {
        return host;
    }

    public void SetHost(string value)
    {
        host = value;
    }

    public string GetUser()
    {
        return user;
    }

    public void SetUser(string value)
    {
        user = value;
    }

    public int GetTimeout()
    {
        return timeout;
    }

    public void SetTimeout(int value)
    {
        timeout = value;
    }
}
