/// <summary>
/// Walks a document tree and emits output through a chain of EmitContext objects. Each visit
/// creates a child context, resolves a handler for it from a NodeCache, lets the handler open the
/// node, visits the children, then steps on with move. Block-level handlers are linked to the
/// neighbours that opened or closed just before them, tracked in _lastOpened and _lastClosed, and
/// the returned values raise the context's level. Text written between handler visits gets its own
/// context with a TextHandler, while text written during a visit goes straight into the current
/// context's pool.
/// </summary>
internal sealed class OutputFormatter : BaseVisitor
{
    private EmitContext _context;
    private EmitContext _lastOpened;
    private EmitContext _lastClosed;
    private readonly NodeCache _handlers;
    private EmitContext _lastTopLevel;
    /// <summary>
    /// True while a handler's children are being visited; WriteText then writes into the current
    /// pool instead of creating a text context.
    /// </summary>
    private bool internalWriteCall;

    public OutputFormatter(DocumentSource source, System.IO.TextWriter textWriter)
    {
        _handlers = new NodeCache();
        _context = new EmitContext(source, textWriter);
    }

    public override void VisitBlock(TextNode6 block, SourceInfo source)
    {
        CommandBase5 handler = Enter(block, source);
        if (handler != null)
        {
            // Children are visited and the context popped only when Open returns true; a null
            // handler or a false Open skips the subtree.
            if (handler.Open(block, _context))
            {
                internalWriteCall = true;
                base.VisitBlock(block, source);
                internalWriteCall = false;
                _context.PopAndRelease();
            }
        }
        // Closing link: when a non-inline target finishes, the previous closed block is joined to
        // this one through LinkNext and LinkPrevious, and this context becomes the new
        // _lastClosed.
        if (_context.GetTarget() != null && !_context.GetTarget().IsInline())
        {
            _lastOpened = null;
            if (_lastClosed != null && _lastClosed.GetTarget() != null)
            {
                _context.RaiseLevel(_lastClosed.GetTarget().LinkNext(_lastClosed, _context));
                _context.RaiseLevel(_context.GetTarget().LinkPrevious(_context, _lastClosed));
            }
            _lastClosed = _context;
        }
        // move is called whether or not a handler was found, so every Enter is matched by a step
        // to the next context.
        move();
    }

    public override void VisitInline(InlineElement inline, SourceInfo source)
    {
        CommandBase5 handler = Enter(inline, source);
        if (handler != null)
        {
            if (handler.Open(inline, _context))
            {
                internalWriteCall = true;
                base.VisitInline(inline, source);
                internalWriteCall = false;
                _context.PopAndRelease();
            }
        }
        move();
    }

    public override void VisitLink(LinkElement link, SourceInfo source)
    {
        CommandBase5 handler = Enter(link, source);
        if (handler != null)
        {
            if (handler.Open(link, _context))
            {
                internalWriteCall = true;
                base.VisitLink(link, source);
                internalWriteCall = false;
                _context.PopAndRelease();
            }
        }
        move();
    }

    public override void VisitImage(ImageElement image, SourceInfo source)
    {
        CommandBase5 handler = Enter(image, source);
        if (handler != null)
        {
            if (handler.Open(image, _context))
            {
                internalWriteCall = true;
                base.VisitImage(image, source);
                internalWriteCall = false;
                _context.PopAndRelease();
            }
        }
        move();
    }

    public override void VisitList(ListElement list, SourceInfo source)
    {
        CommandBase5 handler = Enter(list, source);
        if (handler != null)
        {
            if (handler.Open(list, _context))
            {
                internalWriteCall = true;
                base.VisitList(list, source);
                internalWriteCall = false;
                _context.PopAndRelease();
            }
        }
        move();
    }

    public override void VisitTable(TableElement table, SourceInfo source)
    {
        CommandBase5 handler = Enter(table, source);
        if (handler != null)
        {
            if (handler.Open(table, _context))
            {
                internalWriteCall = true;
                base.VisitTable(table, source);
                internalWriteCall = false;
                _context.PopAndRelease();
            }
        }
        move();
    }

    public override void VisitQuote(ResolveOptions quote, SourceInfo source)
    {
        CommandBase5 handler = Enter(quote, source);
        if (handler != null)
        {
            if (handler.Open(quote, _context))
            {
                internalWriteCall = true;
                base.VisitQuote(quote, source);
                internalWriteCall = false;
                _context.PopAndRelease();
            }
        }
        move();
    }

    public override void VisitHeading(CDATASection heading, SourceInfo source)
    {
        CommandBase5 handler = Enter(heading, source);
        if (handler != null)
        {
            if (handler.Open(heading, _context))
            {
                internalWriteCall = true;
                base.VisitHeading(heading, source);
                internalWriteCall = false;
                _context.PopAndRelease();
            }
        }
        move();
    }

    public override void VisitLineBreak(Element6 element, SourceInfo source)
    {
        CommandBase5 handler = Enter(element, source);
        if (handler != null)
        {
            // Line breaks use OpenEmpty and, unlike the other visits, neither pop the context nor
            // call move; the target is set to the resolved handler again afterwards.
            if (handler.OpenEmpty(element, _context))
            {
                internalWriteCall = true;
                base.VisitLineBreak(element, source);
                internalWriteCall = false;
            }
        }
        _context.SetTarget(handler);
    }

    public override void VisitStrong(Element6 element, SourceInfo source)
    {
        // No new context is entered here. The current target goes through the closing link first
        // and is then asked to Reopen the element.
        CommandBase5 handler = _context.GetTarget();
        if (_context.GetTarget() != null)
        {
            if (!_context.GetTarget().IsInline())
            {
                _lastOpened = null;
                if (_lastClosed != null)
                {
                    if (_lastClosed.GetTarget() != null)
                    {
                        _context.RaiseLevel(_lastClosed.GetTarget().LinkNext(_lastClosed, _context));
                        _context.RaiseLevel(_context.GetTarget().LinkPrevious(_context, _lastClosed));
                    }
                }
                _lastClosed = _context;
            }
        }
        if (handler != null && handler.Reopen(element, _context))
        {
            internalWriteCall = true;
            base.VisitStrong(element, source);
            internalWriteCall = false;
            _context.PopAndRelease();
        }
        move();
    }

    public override void Write(string value)
    {
        WriteText(value);
    }

    public override void Write(char value)
    {
        WriteText(value.ToString());
    }

    /// <summary>
    /// Steps to the context returned by GetNext. If that context has no owner, the finished one is
    /// recorded as its child and as the last top-level context, which later Enter calls use as
    /// parent. A context that owns itself ends its group, so the next context's owner is cleared
    /// and its level reset.
    /// </summary>
    private void move()
    {
        EmitContext closed = _context;
        _context = _context.GetNext();
        if (_context.GetOwner() == null)
        {
            _context.GetChildren().Add(closed);
            _lastTopLevel = closed;
        }
        if (ReferenceEquals(closed, closed.GetOwner()))
        {
            _context.SetOwner(null);
            _context.ResetLevel();
        }
    }

    /// <summary>
    /// Sets the handler as target, raises the mark, and keeps the root flag only if the handler
    /// allows root.
    /// </summary>
    private void Attach(CommandBase5 handler)
    {
        _context.SetTarget(handler);
        if (handler != null)
        {
            _context.RaiseMark(handler.GetMark());
            _context.SetIsRoot(_context.GetIsRoot() & handler.AllowsRoot());
            // Opening link, mirroring the closing one: the previous opened block is joined to this
            // one through LinkAfter and LinkBefore, and _lastClosed is cleared.
            if (!handler.IsInline())
            {
                _lastClosed = null;
                if (_lastOpened != null)
                {
                    if (_lastOpened.GetTarget() != null)
                    {
                        _context.RaiseLevel(_lastOpened.GetTarget().LinkAfter(_lastOpened, _context));
                        _context.RaiseLevel(handler.LinkBefore(_context, _lastOpened));
                    }
                }
                _lastOpened = _context;
            }
            // A top-level block that has collected finished children attaches each of them to
            // itself, becomes its own owner, captures state, resets the pool and begins; move
            // later ends this group.
            if (!handler.IsInline() && _context.GetOwner() == null && _context.GetChildren().Count != 0)
            {
                foreach (EmitContext child in _context.GetChildren())
                {
                    if (child.GetTarget() != null)
                    {
                        _context.RaiseLevel(child.GetTarget().AttachChild(_context, child));
                    }
                }
                _context.SetOwner(_context);
                _context.CaptureState();
                _context.GetPool().Reset();
                _context.SetHasOutput(_context.GetIsInline());
                _context.RaiseLevel(handler.Begin(_context));
            }
        }
    }

    private CommandBase5 Enter(Node3 node, SourceInfo source)
    {
        // The child context must exist before Resolve, because Resolve chooses the handler from
        // it.
        _context = _context.CreateChild(node, source);
        _context.SetParent(_lastTopLevel);
        CommandBase5 handler = _handlers.Resolve(_context);
        Attach(handler);
        return handler;
    }

    private void WriteText(string text)
    {
        // Outside a handler visit the text is wrapped in its own context, as a visited node would
        // be: enter with a TextHandler, push a Text group, write, pop, run the closing link and
        // move.
        if (!internalWriteCall)
        {
            _context = _context.CreateChild(null, _context.GetInfo());
            _context.SetParent(_lastTopLevel);
            CommandBase5 handler = new TextHandler();
            Attach(handler);
            _context.PushState(GroupKind.Text);
            _context.GetPool().Write(_context, text);
            _context.PopAndRelease();
            if (_context.GetTarget() != null)
            {
                if (!_context.GetTarget().IsInline())
                {
                    _lastOpened = null;
                    if (_lastClosed != null && _lastClosed.GetTarget() != null)
                    {
                        _context.RaiseLevel(_lastClosed.GetTarget().LinkNext(_lastClosed, _context));
                        _context.RaiseLevel(_context.GetTarget().LinkPrevious(_context, _lastClosed));
                    }
                    _lastClosed = _context;
                }
            }
            move();
            return;
        }
        // Inside a visit the text joins the output of the node being visited.
        _context.GetPool().Write(_context, text);
    }
}
