/*
 * Wraps a node of type T and delegates the mail processor members to an inner processor given at
 * construction. ResolveFor adds a node into the wrapped node when that node is an Element3. The
 * constructor taking only a processor builds its node by passing a fresh T through that
 * processor's ResolveFor.
 */
using System;
using System.Collections.Generic;
using Aspose.Email;
using GalnoRas.Editor.Options;

/// <summary>
/// Base processor that renders a part of a mail message into an HTML node.
/// </summary>
internal abstract partial class MessageAdapter<T> : IMailMessageProcessor where T : HtmlNode, new()
{
    protected MessageAdapter()
    {
        _node = Activator.CreateInstance<T>();
    }

    protected MessageAdapter(IMailMessageProcessor inner)
    {
        _inner = inner;
        _node = (T)inner.ResolveFor(Activator.CreateInstance<T>());
    }

    protected MessageAdapter(T node)
    {
        _node = node;
        _processors = new List<IMailMessageProcessor>();
    }

    protected MessageAdapter(T node, IMailMessageProcessor inner) : this(node)
    {
        _inner = inner;
        _processors = new List<IMailMessageProcessor>();
    }

    internal virtual CssClassList CreateHandler()
    {
        return null;
    }

    public virtual CssTextCollection Styles
    {
        get { return _inner.Styles; }
    }

    public virtual MailMessageOutput Output
    {
        get { return _inner.Output; }
    }

    public virtual MailMessage Message
    {
        get { return _inner.Message; }
    }

    public virtual void Process(MailMessage message)
    {
        _inner.Process(message);
    }

    /// <summary>
    /// None matches only when Output equals None exactly; any other flag passes on a shared bit.
    /// With Output Body|Subject (3), Common (123) passes and Date (4) does not.
    /// </summary>
    protected bool HasOutputFlag(MailMessageOutput flag)
    {
        if (flag == MailMessageOutput.None)
        {
            return Output == flag;
        }
        return (Output & flag) != 0;
    }

    public HtmlNode ResolveFor(HtmlNode node)
    {
        Element3 container = _node as Element3;
        if (container == null)
        {
            return node;
        }
        return container.PrependElement<HtmlNode>(node);
    }
}
