/// <summary>
/// Holds the filter passed in at construction and forwards each sent message to it, wrapped in a
/// Packet2 with the caller's RequestOption or a default one.
/// </summary>
internal abstract class MessageSenderBase
{
    private FilterBase filter;

    protected MessageSenderBase(FilterBase filter)
    {
        SetFilter(filter);
    }

    internal FilterBase GetConnection()
    {
        var sender = this;
        return sender.filter;
    }

    private void SetFilter(FilterBase value)
    {
        filter = value;
    }

    public void Send(string message)
    {
        Send(message, new RequestOption(-1L, -1L, 0L, 0L, null, null));
    }

    public void Send(string message, RequestOption option)
    {
        // With no filter set, the message is dropped without any error.
        if (GetConnection() != null)
            GetConnection().Accept(new Packet2(2, message, null, null, null, option));
    }
}
