/*
 * Forwards each of thirteen kinds of event argument to an inner IValueVisitor, and lets
 * subscribers observe each call on both sides of it. Each kind has a pair of delegate fields:
 * handlers in the first run before the inner call, and handlers in the second run after it
 * returns. The inner result is passed back unchanged. Subscriptions go through one lock-free add
 * helper and one lock-free remove helper, so threads can change a list while events fire. The
 * inner visitor is fixed once at construction and shared by every forwarding method.
 */
using System;
using System.Threading;

internal sealed class EventForwarder : EventSourceBase, IValueVisitor
{
    /// <summary>
    /// Each field holds a multicast delegate, or null when it has no subscribers. For every event
    /// kind below, the field without "Secondary" fires before the inner call and its "Secondary"
    /// twin fires after it.
    /// </summary>
    private EventHandler<SessionArgs> sessionHandlers;
    private EventHandler<SessionArgs> sessionSecondaryHandlers;
    private EventHandler<ConnectionArgs> connectionHandlers;
    private EventHandler<ConnectionArgs> connectionSecondaryHandlers;
    private EventHandler<RequestArgs> requestHandlers;
    private EventHandler<RequestArgs> requestSecondaryHandlers;
    private EventHandler<ResponseArgs> responseHandlers;
    private EventHandler<ResponseArgs> responseSecondaryHandlers;
    private EventHandler<MessageArgs> messageHandlers;
    private EventHandler<MessageArgs> messageSecondaryHandlers;
    private EventHandler<PacketArgs> packetHandlers;
    private EventHandler<PacketArgs> packetSecondaryHandlers;
    private EventHandler<FrameArgs> frameHandlers;
    private EventHandler<FrameArgs> frameSecondaryHandlers;
    private EventHandler<UpdateArgs> updateHandlers;
    private EventHandler<UpdateArgs> updateSecondaryHandlers;
    private EventHandler<PaymentArgs> paymentHandlers;
    private EventHandler<PaymentArgs> paymentSecondaryHandlers;
    private EventHandler<StatusArgs> statusHandlers;
    private EventHandler<StatusArgs> statusSecondaryHandlers;
    private EventHandler<ErrorArgs> errorHandlers;
    private EventHandler<ErrorArgs> errorSecondaryHandlers;
    private EventHandler<ProgressArgs> progressHandlers;
    private EventHandler<ProgressArgs> progressSecondaryHandlers;
    private EventHandler<CloseArgs> closeHandlers;
    private EventHandler<CloseArgs> closeSecondaryHandlers;
    /// <summary>
    /// Set only in the constructor and read by every forwarding method; each method's return value
    /// comes straight from this object.
    /// </summary>
    private readonly IValueVisitor inner;

    public EventForwarder()
    {
        // The proxy is built from this very instance and stored for all later forwarding calls.
        inner = ProxyFactory.CreateProxy<EventForwarder>(this);
    }

    /// <summary>
    /// Adds a handler without a lock: it reads the field, builds a new combined delegate and
    /// publishes it only if the field still holds the value that was read. Delegates are immutable,
    /// so a forwarding method that already read the old list keeps invoking it untouched. Example:
    /// thread A reads list X, then thread B stores X+b. A's CompareExchange finds X+b instead of X
    /// and returns it, so A retries by combining onto X+b and neither addition is lost.
    /// </summary>
    private static void AddHandler<T>(ref EventHandler<T> field, EventHandler<T> handler)
    {
        EventHandler<T> current = field;
        EventHandler<T> previous;
        do
        {
            previous = current;
            // Combining onto a null previous gives just the handler, and combining a null handler
            // gives previous back, so the first subscription and a null argument need no special
            // case.
            EventHandler<T> combined = (EventHandler<T>)Delegate.Combine(previous, handler);
            // CompareExchange returns what the field held before the call. If that equals
            // previous, the write happened; otherwise the returned value is the fresh list for the
            // next try.
            current = Interlocked.CompareExchange(ref field, combined, previous);
        } while (current != previous);
    }

    /// <summary>
    /// Mirror of AddHandler with the same retry loop, so a removal racing with an addition on the
    /// same field cannot drop either change.
    /// </summary>
    private static void RemoveHandler<T>(ref EventHandler<T> field, EventHandler<T> handler)
    {
        EventHandler<T> current = field;
        EventHandler<T> previous;
        do
        {
            previous = current;
            // Delegate.Remove takes away the last occurrence of the handler's invocation list. If
            // the handler was never added, the same list comes back and the loop ends after one
            // pass. Removing the only subscriber leaves null.
            EventHandler<T> reduced = (EventHandler<T>)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref field, reduced, previous);
        } while (current != previous);
    }

    /// <summary>
    /// Each public pair only selects the field for one event kind and timing. Adding the same
    /// handler twice makes it run twice per event, and one removal then takes away just one copy.
    /// </summary>
    public void AddSessionHandler(EventHandler<SessionArgs> handler) { AddHandler(ref sessionHandlers, handler); }
    public void RemoveSessionHandler(EventHandler<SessionArgs> handler) { RemoveHandler(ref sessionHandlers, handler); }
    public void AddSessionSecondaryHandler(EventHandler<SessionArgs> handler) { AddHandler(ref sessionSecondaryHandlers, handler); }
    public void RemoveSessionSecondaryHandler(EventHandler<SessionArgs> handler) { RemoveHandler(ref sessionSecondaryHandlers, handler); }

    public void AddConnectionHandler(EventHandler<ConnectionArgs> handler) { AddHandler(ref connectionHandlers, handler); }
    public void RemoveConnectionHandler(EventHandler<ConnectionArgs> handler) { RemoveHandler(ref connectionHandlers, handler); }
    public void AddConnectionSecondaryHandler(EventHandler<ConnectionArgs> handler) { AddHandler(ref connectionSecondaryHandlers, handler); }
    public void RemoveConnectionSecondaryHandler(EventHandler<ConnectionArgs> handler) { RemoveHandler(ref connectionSecondaryHandlers, handler); }

    public void AddRequestHandler(EventHandler<RequestArgs> handler) { AddHandler(ref requestHandlers, handler); }
    public void RemoveRequestHandler(EventHandler<RequestArgs> handler) { RemoveHandler(ref requestHandlers, handler); }
    public void AddRequestSecondaryHandler(EventHandler<RequestArgs> handler) { AddHandler(ref requestSecondaryHandlers, handler); }
    public void RemoveRequestSecondaryHandler(EventHandler<RequestArgs> handler) { RemoveHandler(ref requestSecondaryHandlers, handler); }

    public void AddResponseHandler(EventHandler<ResponseArgs> handler) { AddHandler(ref responseHandlers, handler); }
    public void RemoveResponseHandler(EventHandler<ResponseArgs> handler) { RemoveHandler(ref responseHandlers, handler); }
    public void AddResponseSecondaryHandler(EventHandler<ResponseArgs> handler) { AddHandler(ref responseSecondaryHandlers, handler); }
    public void RemoveResponseSecondaryHandler(EventHandler<ResponseArgs> handler) { RemoveHandler(ref responseSecondaryHandlers, handler); }

    public void AddMessageHandler(EventHandler<MessageArgs> handler) { AddHandler(ref messageHandlers, handler); }
    public void RemoveMessageHandler(EventHandler<MessageArgs> handler) { RemoveHandler(ref messageHandlers, handler); }
    public void AddMessageSecondaryHandler(EventHandler<MessageArgs> handler) { AddHandler(ref messageSecondaryHandlers, handler); }
    public void RemoveMessageSecondaryHandler(EventHandler<MessageArgs> handler) { RemoveHandler(ref messageSecondaryHandlers, handler); }

    public void AddPacketHandler(EventHandler<PacketArgs> handler) { AddHandler(ref packetHandlers, handler); }
    public void RemovePacketHandler(EventHandler<PacketArgs> handler) { RemoveHandler(ref packetHandlers, handler); }
    public void AddPacketSecondaryHandler(EventHandler<PacketArgs> handler) { AddHandler(ref packetSecondaryHandlers, handler); }
    public void RemovePacketSecondaryHandler(EventHandler<PacketArgs> handler) { RemoveHandler(ref packetSecondaryHandlers, handler); }

    public void AddFrameHandler(EventHandler<FrameArgs> handler) { AddHandler(ref frameHandlers, handler); }
    public void RemoveFrameHandler(EventHandler<FrameArgs> handler) { RemoveHandler(ref frameHandlers, handler); }
    public void AddFrameSecondaryHandler(EventHandler<FrameArgs> handler) { AddHandler(ref frameSecondaryHandlers, handler); }
    public void RemoveFrameSecondaryHandler(EventHandler<FrameArgs> handler) { RemoveHandler(ref frameSecondaryHandlers, handler); }

    public void AddUpdateHandler(EventHandler<UpdateArgs> handler) { AddHandler(ref updateHandlers, handler); }
    public void RemoveUpdateHandler(EventHandler<UpdateArgs> handler) { RemoveHandler(ref updateHandlers, handler); }
    public void AddUpdateSecondaryHandler(EventHandler<UpdateArgs> handler) { AddHandler(ref updateSecondaryHandlers, handler); }
    public void RemoveUpdateSecondaryHandler(EventHandler<UpdateArgs> handler) { RemoveHandler(ref updateSecondaryHandlers, handler); }

    public void AddPaymentHandler(EventHandler<PaymentArgs> handler) { AddHandler(ref paymentHandlers, handler); }
    public void RemovePaymentHandler(EventHandler<PaymentArgs> handler) { RemoveHandler(ref paymentHandlers, handler); }
    public void AddPaymentSecondaryHandler(EventHandler<PaymentArgs> handler) { AddHandler(ref paymentSecondaryHandlers, handler); }
    public void RemovePaymentSecondaryHandler(EventHandler<PaymentArgs> handler) { RemoveHandler(ref paymentSecondaryHandlers, handler); }

    public void AddStatusHandler(EventHandler<StatusArgs> handler) { AddHandler(ref statusHandlers, handler); }
    public void RemoveStatusHandler(EventHandler<StatusArgs> handler) { RemoveHandler(ref statusHandlers, handler); }
    public void AddStatusSecondaryHandler(EventHandler<StatusArgs> handler) { AddHandler(ref statusSecondaryHandlers, handler); }
    public void RemoveStatusSecondaryHandler(EventHandler<StatusArgs> handler) { RemoveHandler(ref statusSecondaryHandlers, handler); }

    public void AddErrorHandler(EventHandler<ErrorArgs> handler) { AddHandler(ref errorHandlers, handler); }
    public void RemoveErrorHandler(EventHandler<ErrorArgs> handler) { RemoveHandler(ref errorHandlers, handler); }
    public void AddErrorSecondaryHandler(EventHandler<ErrorArgs> handler) { AddHandler(ref errorSecondaryHandlers, handler); }
    public void RemoveErrorSecondaryHandler(EventHandler<ErrorArgs> handler) { RemoveHandler(ref errorSecondaryHandlers, handler); }

    public void AddProgressHandler(EventHandler<ProgressArgs> handler) { AddHandler(ref progressHandlers, handler); }
    public void RemoveProgressHandler(EventHandler<ProgressArgs> handler) { RemoveHandler(ref progressHandlers, handler); }
    public void AddProgressSecondaryHandler(EventHandler<ProgressArgs> handler) { AddHandler(ref progressSecondaryHandlers, handler); }
    public void RemoveProgressSecondaryHandler(EventHandler<ProgressArgs> handler) { RemoveHandler(ref progressSecondaryHandlers, handler); }

    public void AddCloseHandler(EventHandler<CloseArgs> handler) { AddHandler(ref closeHandlers, handler); }
    public void RemoveCloseHandler(EventHandler<CloseArgs> handler) { RemoveHandler(ref closeHandlers, handler); }
    public void AddCloseSecondaryHandler(EventHandler<CloseArgs> handler) { AddHandler(ref closeSecondaryHandlers, handler); }
    public void RemoveCloseSecondaryHandler(EventHandler<CloseArgs> handler) { RemoveHandler(ref closeSecondaryHandlers, handler); }

    /// <summary>
    /// The order is fixed: primary subscribers, then the inner visitor, then secondary subscribers,
    /// each given this object as sender and the same args instance. An exception from a primary
    /// handler stops the call before the inner visitor runs. An exception from the inner visitor
    /// means the secondary handlers never see the event.
    /// </summary>
    public object Visit(SessionArgs args)
    {
        // The null-conditional call reads the field once, so a removal on another thread between
        // the check and the call cannot cause a null reference; the list that was read is the one
        // that runs.
        sessionHandlers?.Invoke(this, args);
        object result = inner.Visit(args);
        // Secondary handlers run after the inner result is computed but cannot change it, since
        // the captured result is returned as is.
        sessionSecondaryHandlers?.Invoke(this, args);
        return result;
    }

    /// <summary>
    /// Same before, inner, after sequence as Visit, routed to the connection fields and the inner
    /// NotifyConnection.
    /// </summary>
    public object NotifyConnection(ConnectionArgs args)
    {
        connectionHandlers?.Invoke(this, args);
        object result = inner.NotifyConnection(args);
        connectionSecondaryHandlers?.Invoke(this, args);
        return result;
    }

    /// <summary>
    /// No argument check is made, so a null args reaches the handlers and the inner visitor as it
    /// is.
    /// </summary>
    public object NotifyRequest(RequestArgs args)
    {
        requestHandlers?.Invoke(this, args);
        object result = inner.NotifyRequest(args);
        requestSecondaryHandlers?.Invoke(this, args);
        return result;
    }

    public object NotifyResponse(ResponseArgs args)
    {
        responseHandlers?.Invoke(this, args);
        object result = inner.NotifyResponse(args);
        responseSecondaryHandlers?.Invoke(this, args);
        return result;
    }

    /// <summary>
    /// Each field is read afresh at its own line, so a secondary handler added by a primary handler
    /// or by the inner call is already run by this same call.
    /// </summary>
    public object NotifyMessage(MessageArgs args)
    {
        messageHandlers?.Invoke(this, args);
        object result = inner.NotifyMessage(args);
        messageSecondaryHandlers?.Invoke(this, args);
        return result;
    }

    public object NotifyPacket(PacketArgs args)
    {
        packetHandlers?.Invoke(this, args);
        object result = inner.NotifyPacket(args);
        packetSecondaryHandlers?.Invoke(this, args);
        return result;
    }

    public object NotifyFrame(FrameArgs args)
    {
        frameHandlers?.Invoke(this, args);
        object result = inner.NotifyFrame(args);
        frameSecondaryHandlers?.Invoke(this, args);
        return result;
    }

    public object NotifyUpdate(UpdateArgs args)
    {
        updateHandlers?.Invoke(this, args);
        object result = inner.NotifyUpdate(args);
        updateSecondaryHandlers?.Invoke(this, args);
        return result;
    }

    public object NotifyPayment(PaymentArgs args)
    {
        paymentHandlers?.Invoke(this, args);
        object result = inner.NotifyPayment(args);
        paymentSecondaryHandlers?.Invoke(this, args);
        return result;
    }

    public object NotifyStatus(StatusArgs args)
    {
        statusHandlers?.Invoke(this, args);
        object result = inner.NotifyStatus(args);
        statusSecondaryHandlers?.Invoke(this, args);
        return result;
    }

    /// <summary>
    /// Error events get no special handling: a handler that throws here propagates out like any
    /// other, skipping the inner NotifyError and the secondary error handlers.
    /// </summary>
    public object NotifyError(ErrorArgs args)
    {
        errorHandlers?.Invoke(this, args);
        object result = inner.NotifyError(args);
        errorSecondaryHandlers?.Invoke(this, args);
        return result;
    }

    public object NotifyProgress(ProgressArgs args)
    {
        progressHandlers?.Invoke(this, args);
        object result = inner.NotifyProgress(args);
        progressSecondaryHandlers?.Invoke(this, args);
        return result;
    }

    /// <summary>
    /// Nothing here clears any subscriber list, so close subscribers stay attached and fire again
    /// on any later call.
    /// </summary>
    public object NotifyClose(CloseArgs args)
    {
        closeHandlers?.Invoke(this, args);
        object result = inner.NotifyClose(args);
        closeSecondaryHandlers?.Invoke(this, args);
        return result;
    }
}
