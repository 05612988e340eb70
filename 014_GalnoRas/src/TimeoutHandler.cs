/*
 * Network message handler that sets a fixed timeout on each request and then passes the context to
 * the next handler.
 */
using System;
using Aspose.Html.Net;

internal sealed class TimeoutHandler : MessageHandler
{
    private readonly TimeSpan timeout;

    public TimeoutHandler(TimeSpan timeout)
    {
        this.timeout = timeout;
    }

    public override void Invoke(INetworkOperationContext context)
    {
        context.Request.Timeout = timeout;
        Next(context);
    }
}
