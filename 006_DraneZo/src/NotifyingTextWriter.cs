/*
 * Wraps a text writer, passing every character through to it and calling WriteTo on each
 * subscribed serializer at each line end. A '\n' ends a line at once. A '\r' sets a pending flag,
 * and the line is reported after whichever character comes next, so "\r\n" notifies only once.
 * Subscribe returns a handle whose Dispose removes the subscriber again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

[ComVisible(true)]
[Scope(ElementKind.Class)]
internal sealed class NotifyingTextWriter : TextWriter
{
    private readonly TextWriter inner;

    /// <summary>
    /// This is set after a '\r' and cleared by the next character, so a following '\n' does not
    /// notify a second time.
    /// </summary>
    private bool pendingCarriageReturn;

    private List<TextSerializerBase> subscribers = new List<TextSerializerBase>();

    public NotifyingTextWriter(TextWriter inner)
    {
        this.inner = inner;
    }

    public override Encoding Encoding
    {
        get { return this.inner.Encoding; }
    }

    public override void Flush()
    {
        base.Flush();
        this.inner.Flush();
    }

    /// <summary>
    /// The base TextWriter's string and array Write overloads feed into this method, so every
    /// character written here is checked for line ends.
    /// </summary>
    public override void Write(char value)
    {
        this.inner.Write(value);
        // This is checked before the '\n' test. With "\r\n", the '\n' ends up here and the pair
        // notifies only once.
        if (this.pendingCarriageReturn)
        {
            this.pendingCarriageReturn = false;
            this.subscribers.ForEach(this.NotifySubscriber);
            return;
        }

        if (value == '\n')
        {
            this.subscribers.ForEach(this.NotifySubscriber);
            return;
        }

        if (value == '\r')
        {
            this.pendingCarriageReturn = true;
        }
    }

    internal IDisposable Subscribe(TextSerializerBase subscriber)
    {
        // A duplicate subscription is ignored, so a subscriber is called once per line. Any of its
        // returned handles removes it.
        if (!this.subscribers.Contains(subscriber))
        {
            this.subscribers.Add(subscriber);
        }

        return new Subscription(this.subscribers, subscriber);
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        if (disposing)
        {
            this.subscribers.Clear();
        }
    }

    private void NotifySubscriber(TextSerializerBase subscriber)
    {
        // The subscriber gets this writer, not the inner one, so what it writes is forwarded and
        // checked for line ends as well.
        subscriber.WriteTo(this);
    }

    private sealed class Subscription : IDisposable
    {
        private readonly List<TextSerializerBase> subscribers;

        private readonly TextSerializerBase subscriber;

        public Subscription(List<TextSerializerBase> subscribers, TextSerializerBase subscriber)
        {
            this.subscribers = subscribers;
            this.subscriber = subscriber;
        }

        public void Dispose()
        {
            if (this.subscribers.Contains(this.subscriber))
            {
                this.subscribers.Remove(this.subscriber);
            }
        }
    }
}
