/*
 * Turns Markdown text into an Exporter document in two phases: a line-by-line block phase driven
 * by the registered PageElementHandler instances, and an inline phase that runs RenderNode
 * scanners over a block's text and then resolves emphasis delimiters. A ParserBuilder fills four
 * ordered lists from a configuration delegate, and list order is the order parsers are tried.
 * ParseContext keeps the stack of open block nodes and the current handler and status during the
 * block phase. InlineContext keeps the cursor, the produced results and a linked list of
 * delimiters during the inline phase. When input is exhausted, every open node is closed, and each
 * closed node's handler gets a final AddGroups pass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

/// <summary>
/// Parser instances are configured once in the constructor; the handler and parser lists are then
/// read by every Parse call.
/// </summary>
[ComVisible(true)]
[Scope(ElementKind.Class)]
internal sealed class MarkdownParser
{
    /// <summary>
    /// Block handlers, in registration order; ProcessLine tries them in the order given by the
    /// context's enumeration.
    /// </summary>
    private readonly List<PageElementHandler> handlers = new List<PageElementHandler>();
    private readonly List<IParserHook> hooks = new List<IParserHook>();
    /// <summary>
    /// Every inline parser added with Add15, in registration order; the two lists below only hold
    /// those that also implement IBlockParser or IParserHook.
    /// </summary>
    private readonly List<RenderNode> inlineParsers = new List<RenderNode>();
    /// <summary>
    /// Inline parsers that are also IBlockParser; they get the first chance at each ']' character.
    /// </summary>
    private readonly List<IBlockParser> bracketParsers = new List<IBlockParser>();

    /// <summary>
    /// The delegate runs against a builder bound to this instance, so the lists are filled before
    /// any Parse call.
    /// </summary>
    public MarkdownParser(Action<IFluentBuilder> configure)
    {
        configure(new ParserBuilder(this));
    }

    /// <summary>
    /// Predicate that accepts every node; used at end of input so CloseBlocks closes the whole open
    /// stack.
    /// </summary>
    private static readonly Func<HostObject, bool> AcceptAll = node => true;

    /// <summary>
    /// Add15 registers inline parsers and With registers block handlers, so this order is also the
    /// order they are tried.
    /// </summary>
    public static readonly Action<IFluentBuilder> CoreConfiguration = builder => builder
        .Add15<TypeLookupHandler>()
        .Add15<EscapeSequenceScanner>()
        .Add15<EmphasisDelimiterParser>()
        .Add15<CodeSpanRule>()
        .Add15<BracketTagHandler>()
        .Add15<BracketTagParser>()
        .Add15<BracketGroupParser>()
        .Add15<ListItemParser>()
        .Add15<AutolinkRecognizer>()
        .Add15<EntityReferenceParser>()
        .Add15<NewLineScanner>()
        .Add15<LineContinuationParser>()
        .Add15<EmphasisParser>()
        .Add15<CharacterFilter>()
        .With<TextRunHandler>()
        .With<ContextualResolver>()
        .With<CodeFenceBlockParser>()
        .With<BracketOpenRule>()
        .With<HardBreakParser>()
        .With<FencedCodeBlockParser>()
        .With<AtxHeadingParser>()
        .With<DelimitedRangeParser>()
        .With<OperatorRule>()
        .With<OrderedListBlockParser>()
        .With<InlineMarkupParser>()
        .With<TypeCheckHandler>()
        .With<ActionHandler>();

    /// <summary>
    /// Extensions are registered before the core set, so anything they add lands ahead of the core
    /// parsers in each list.
    /// </summary>
    public static readonly Action<IFluentBuilder> ExtraConfiguration = builder =>
    {
        builder.Use<ChainVisitor>().Use<ElementVisitor2>();
        CoreConfiguration(builder);
    };

    /// <summary>
    /// Fixed inline parser sets; each is a static array whose instances are shared by every user of
    /// the field, and each larger profile contains the parser types of the smaller ones.
    /// </summary>
    internal static readonly RenderNode[] BasicProfile = new RenderNode[]
    {
        new EmphasisParser(), new NewLineScanner(), new CharacterFilter()
    };

    internal static readonly RenderNode[] StandardProfile = new RenderNode[]
    {
        new EscapeSequenceScanner(), new EmphasisParser(), new NewLineScanner(), new LineContinuationParser(), new CharacterFilter()
    };

    internal static readonly RenderNode[] FullProfile = new RenderNode[]
    {
        new EscapeSequenceScanner(), new EntityReferenceParser(), new EmphasisParser(), new NewLineScanner(), new LineContinuationParser(), new CharacterFilter()
    };

    /// <summary>
    /// The file stream and reader are disposed once parsing returns, because Parse(TextReader)
    /// reads everything up front.
    /// </summary>
    public Exporter ParseFile(string path)
    {
        using (FileStream stream = File.OpenRead(path))
        using (StreamReader reader = new StreamReader(stream))
        {
            return Parse(reader);
        }
    }

    public Exporter Parse(TextReader reader)
    {
        return Parse(reader.ReadToEnd());
    }

    /// <summary>
    /// The StreamReader is not disposed here, so the stream stays open and remains the caller's to
    /// close.
    /// </summary>
    public Exporter Parse(Stream stream)
    {
        return Parse(new StreamReader(stream));
    }

    /// <summary>
    /// The whole text is parsed before the usings end; they are disposed in reverse order:
    /// subscription, context, then buffer.
    /// </summary>
    public Exporter Parse(string text)
    {
        using (TextBuffer buffer = TextBuffer.Create(text))
        using (ParseContext context = new ParseContext(this, buffer))
        using (IDisposable subscription = SubscriptionFactory2.SubscriptionHelpers.SubscribeByName(this, this, text))
        {
            // Each ProcessLine call must move the cursor forward; the loop ends only when the
            // cursor reports character 0.
            while (context.GetCursor().PeekChar() != 0)
            {
                ProcessLine(context);
            }

            // Whatever is still open at end of input is closed, innermost first, and attached to
            // its parent frame or the document.
            CloseBlocks(AcceptAll, context);

            Exporter document = context.GetDocument();
            // Closed nodes are visited in the order CloseBlocks added them to the children list,
            // so the innermost block gets its AddGroups call first.
            foreach (HostObject node in context.GetChildren())
            {
                node.GetContext().AddGroups(node, context);
            }

            document.ApplyPendingChanges();
            return document;
        }
    }

    private void ProcessLine(ParseContext context)
    {
        ProcessLine(context, true);
    }

    /// <summary>
    /// Handles one step of the block phase. It first checks whether each open node continues, then
    /// offers the text to the handlers for new or reopened blocks; matchOpenNodes is false only for
    /// the recursive call after a KindThree result.
    /// </summary>
    private void ProcessLine(ParseContext context, bool matchOpenNodes)
    {
        if (matchOpenNodes)
        {
            // The stack enumerates top-first; reversing it gives outermost-first, so continuation
            // is checked from the document root inward.
            HostObject[] openNodes = context.GetNodes().Reverse().ToArray();
            for (int i = 0; i < openNodes.Length; i++)
            {
                HostObject node = openNodes[i];
                int position = context.GetCursor().GetPosition();
                // A node whose frame is a TargetWrapper stops the continuation pass; the handler
                // pass below may reopen it.
                if (node.GetFrame() is TargetWrapper)
                {
                    break;
                }

                SlotKey result = node.GetContext().GetDefaultStyle(node, context);
                // KindZero means the node does not continue. It is released, and the remaining
                // nested nodes are left unchecked for this line.
                if (result == SlotKey.KindZero)
                {
                    PageElementHandler first = SequenceExtensions3.EnumerateItems(context).FirstOrDefault();
                    // Exception: when the first enumerated handler is absent or a
                    // TypeCheckHandler, and the innermost open node also belongs to a
                    // TypeCheckHandler, nothing is released.
                    if ((first == null || first is TypeCheckHandler) && openNodes.Last().GetContext() is TypeCheckHandler)
                    {
                        break;
                    }

                    node.Release();
                    break;
                }

                context.SetStatus(result);
                // KindFive ends the line here; ResetPosition is told whether the handler left the
                // cursor where it started.
                if (result == SlotKey.KindFive)
                {
                    ReaderExtensions.ResetPosition(context.GetCursor(), position == context.GetCursor().GetPosition());
                    return;
                }
            }
        }

        // An open TargetWrapper node on top of the stack is given back to its own handler through
        // GetDefaultStyle instead of starting a new block.
        HostObject reopened = null;
        HostObject top = context.PeekNode();
        if (top != null && top.GetFrame() is TargetWrapper)
        {
            reopened = top;
        }

        foreach (PageElementHandler handler in SequenceExtensions3.EnumerateItems(context))
        {
            // The handler is recorded as current before it runs, so any node it pushes through
            // PushNode is owned by it.
            context.Attach(handler);
            int position = context.GetCursor().GetPosition();
            SlotKey result;
            if (reopened != null && ReferenceEquals(reopened.GetContext(), handler))
            {
                result = handler.GetDefaultStyle(reopened, context);
            }
            else
            {
                result = handler.BuildStyle(context);
            }

            // KindZero means this handler does not apply; the next one is tried from the same
            // cursor position.
            if (result == SlotKey.KindZero)
            {
                continue;
            }

            // Results other than KindZero, KindFive and KindThree leave the loop running, so later
            // handlers still see the line.
            context.SetStatus(result);
            if (result == SlotKey.KindFive)
            {
                ReaderExtensions.ResetPosition(context.GetCursor(), position == context.GetCursor().GetPosition());
                return;
            }

            // KindThree restarts handler matching without the continuation pass, for example after
            // a handler has opened a container that can hold further blocks on the same line.
            if (result == SlotKey.KindThree)
            {
                ProcessLine(context, false);
                return;
            }
        }
    }

    private void CloseBlocks(IDelimiterRule rule, ParseContext context)
    {
        CloseBlocks(context.GetNodes().LastOrDefault(), rule, context);
    }

    private void CloseBlocks(Func<HostObject, bool> predicate, ParseContext context)
    {
        CloseBlocks(context.GetNodes().LastOrDefault(), predicate, context);
    }

    /// <summary>
    /// Turns a delimiter rule into a predicate by asking each node's handler, through HasFlag,
    /// whether the rule closes that node.
    /// </summary>
    private void CloseBlocks(HostObject last, IDelimiterRule rule, ParseContext context)
    {
        CloseBlocks(last, node => node.GetContext().HasFlag(node, rule, context), context);
    }

    /// <summary>
    /// Closes a run of open nodes from the innermost outward and stops at the first node the
    /// predicate rejects or after reaching last. Nodes are only closed as an unbroken run from the
    /// top of the stack. Example: stack list, item, paragraph with a predicate true only for
    /// paragraph closes just the paragraph.
    /// </summary>
    private void CloseBlocks(HostObject last, Func<HostObject, bool> predicate, ParseContext context)
    {
        if (context.GetNodes().Count() == 0)
        {
            return;
        }

        HostObject lastClosed = null;
        // The cursor snapshots the stack top-first, so NextSource gives each node's enclosing
        // frame.
        ChildCursor cursor = new ChildCursor(context, last);
        while (cursor.TryAdvance())
        {
            HostObject node = cursor.CurrentNode();
            if (!predicate(node))
            {
                break;
            }

            // Each closed node is recorded for the AddGroups pass at the end of Parse, then handed
            // its parent frame, or the document if it is outermost.
            context.GetChildren().Add(node);
            node.GetContext().ApplyToTarget(node, cursor.NextSource(), context);
            lastClosed = node;
        }

        // Attach is called once, on the outermost node of the closed run.
        if (lastClosed != null)
        {
            lastClosed.Attach();
        }
    }

    internal static void ParseInlines(IDocumentModel2 model, TextBuffer text, TreeNode18 target)
    {
        ParseInlines(model, model.GetInlineParsers(), text, target);
    }

    /// <summary>
    /// The model is cast to ParseContext, so this overload only works with the context the block
    /// phase itself passes out.
    /// </summary>
    internal static void ParseInlines(IDocumentModel2 model, IEnumerable<RenderNode> parsers, TextBuffer text, TreeNode18 target)
    {
        ParseContext context = (ParseContext)model;
        ParseInlines(context.GetParser(), parsers, text, target, context.GetDocument());
    }

    /// <summary>
    /// Same as above for nested inline parsing; the caller's context must be an InlineContext.
    /// </summary>
    internal static void ParseInlines(ParseContext2 inline, IEnumerable<RenderNode> parsers, TextBuffer text, TreeNode18 target)
    {
        InlineContext context = (InlineContext)inline;
        ParseInlines(context.GetParser(), parsers, text, target, context.GetDocument());
    }

    /// <summary>
    /// Scans the text with the given inline parsers into a fresh InlineContext, resolves emphasis,
    /// then appends the normalized results to target in order.
    /// </summary>
    private static void ParseInlines(MarkdownParser parser, IEnumerable<RenderNode> parsers, TextBuffer text, TreeNode18 target, Exporter document)
    {
        using (InlineContext context = new InlineContext(parser, text, parsers, document, target))
        {
            char current;
            while ((current = context.GetCursor().PeekChar()) != 0)
            {
                // ']' is offered to the bracket parsers first; if one handles it, the loop
                // restarts at the new cursor position.
                if (current == ']')
                {
                    bool handled = false;
                    foreach (IBlockParser bracketParser in context.GetParser().bracketParsers)
                    {
                        if (bracketParser.ParseBlock(context) == StatusKey.Handled)
                        {
                            handled = true;
                            break;
                        }
                    }

                    if (handled)
                    {
                        continue;
                    }

                    // When no bracket parser matched, the pending head delimiter is dropped from
                    // the history and cleared, so it can no longer pair with a later ']'.
                    if (context.GetHead() != null)
                    {
                        context.GetHistory().Remove(context.GetHead());
                        context.SetHead(null);
                    }
                }

                // Only parsers whose IsNewLine check passes for the current position are tried,
                // and the first one that reports Handled ends this step.
                foreach (RenderNode inlineParser in context.EnumerateParsers())
                {
                    if (inlineParser.ScanNewLine(context) == StatusKey.Handled)
                    {
                        break;
                    }
                }
            }

            // Emphasis is resolved over the whole delimiter list only after all text has been
            // scanned.
            ProcessEmphasis(context);

            foreach (RenderProcessorBase result in context.GetChildren())
            {
                target.AppendChild(TextExtensions.Normalize(result));
            }
        }
    }

    internal static void ProcessEmphasis(ILinkedStyleSet styles)
    {
        ProcessEmphasis(styles, null);
    }

    internal static void ProcessEmphasis(ILinkedStyleSet styles, DiagnosticContext bottom)
    {
        ProcessEmphasis((InlineContext)styles, bottom);
    }

    /// <summary>
    /// Pairs closer delimiters with earlier openers above the stack bottom. For each closer it
    /// looks back for the nearest opener with the same first character that passes the length
    /// check. A match is offered to the hooks; an unmatched closer that cannot also open is
    /// removed.
    /// </summary>
    private static void ProcessEmphasis(InlineContext context, DiagnosticContext bottom)
    {
        LinkedList<DiagnosticContext> delimiters = context.GetHistory();
        // If bottom is given but not in the list, Find returns null and the whole list is
        // processed as if no bottom were given.
        LinkedListNode<DiagnosticContext> stackBottom = bottom != null ? delimiters.Find(bottom) : null;
        LinkedListNode<DiagnosticContext> current = stackBottom == null ? delimiters.First : stackBottom.Next;

        while (current != null)
        {
            if ((current.Value.GetContext() & PortStatus.Closer) != PortStatus.Closer)
            {
                current = current.Next;
                continue;
            }

            DiagnosticContext closer = current.Value;
            DiagnosticContext opener = null;
            LinkedListNode<DiagnosticContext> candidate = current;
            // The backward search stops at stackBottom, or at the list start when there is none,
            // so delimiters at or below the bottom are never used as openers.
            while ((candidate = candidate.Previous) != stackBottom)
            {
                if ((candidate.Value.GetContext() & PortStatus.Opener) == PortStatus.Opener
                    && TextExtensions.FirstChar(candidate.Value) == TextExtensions.FirstChar(current.Value))
                {
                    DiagnosticContext potential = candidate.Value;
                    bool oddMatch = false;
                    // Length rule, applied only when one side can both open and close. Lengths 1
                    // and 2 sum to 3 and differ, so the pair is rejected. Lengths 3 and 6 sum to
                    // 9, but both are multiples of 3, so they may pair. Equal lengths are never
                    // rejected.
                    if ((closer.GetContext() & PortStatus.Opener) != 0 || (potential.GetContext() & PortStatus.Closer) != 0)
                    {
                        if (potential.GetLength() != closer.GetLength() && (potential.GetLength() + closer.GetLength()) % 3 == 0)
                        {
                            oddMatch = potential.GetLength() % 3 != 0 || closer.GetLength() % 3 != 0;
                        }
                    }

                    if ((potential.GetContext() & PortStatus.Opener) != 0 && !oddMatch)
                    {
                        opener = potential;
                        break;
                    }
                }
            }

            if (opener != null)
            {
                context.SetHead(opener);
                context.SetTail(closer);
                bool handled = false;
                // The first hook that reports Handled resumes the scan at whatever tail it leaves;
                // if that tail is gone from the list, Find returns null and the loop ends.
                foreach (IParserHook hook in context.GetParser().hooks)
                {
                    if (hook.ParseBlock(context) == StatusKey.Handled)
                    {
                        handled = true;
                        current = delimiters.Find(context.GetTail());
                        break;
                    }
                }

                // With no hook handling the pair, the opener is removed unless it can also close,
                // and the scan moves to the next delimiter.
                if (!handled)
                {
                    if ((opener.GetContext() & PortStatus.Closer) != PortStatus.Closer)
                    {
                        delimiters.Remove(opener);
                    }

                    current = current.Next;
                }
            }
            else
            {
                // The successor is read before any removal, because removing the closer would
                // detach it from the list.
                LinkedListNode<DiagnosticContext> next = current.Next;
                if ((closer.GetContext() & PortStatus.Opener) != PortStatus.Opener)
                {
                    delimiters.Remove(closer);
                }

                current = next;
            }
        }

        // Delimiters above the bottom are cleared only when a bottom was given and found; a call
        // without a bottom leaves the list as it is.
        LinkedListNode<DiagnosticContext> leftover = stackBottom != null ? stackBottom.Next : null;
        while (leftover != null)
        {
            LinkedListNode<DiagnosticContext> next = leftover.Next;
            delimiters.Remove(leftover);
            leftover = next;
        }
    }

    /// <summary>
    /// Walks a top-first snapshot of the open stack, ending after the node equal to last, or at the
    /// end of the snapshot if last is absent.
    /// </summary>
    private sealed class ChildCursor
    {
        private readonly HostObject[] nodes;
        private readonly Exporter document;
        private readonly HostObject last;
        private bool reachedLast;
        private int index = -1;

        public ChildCursor(ParseContext context, HostObject last)
        {
            this.last = last;
            nodes = context.GetNodes().ToArray();
            document = context.GetDocument();
        }

        /// <summary>
        /// Returns false for an empty snapshot, after last has been returned, or past the end;
        /// otherwise it moves one step toward the outer nodes.
        /// </summary>
        public bool TryAdvance()
        {
            if (nodes.Length == 0)
            {
                return false;
            }

            if (reachedLast)
            {
                return false;
            }

            index++;
            if (index == nodes.Length)
            {
                return false;
            }

            if (ReferenceEquals(nodes[index], last))
            {
                reachedLast = true;
            }

            return true;
        }

        public HostObject CurrentNode()
        {
            return nodes[index];
        }

        /// <summary>
        /// The next entry in the snapshot is the enclosing node; past the end, the document is the
        /// parent.
        /// </summary>
        public TreeNode18 NextSource()
        {
            if (index + 1 >= nodes.Length)
            {
                return document;
            }

            return nodes[index + 1].GetFrame();
        }
    }

    /// <summary>
    /// Block-phase state for one Parse call: the cursor, the open node stack, the handler currently
    /// being tried, the last status set, and the closed nodes.
    /// </summary>
    private sealed class ParseContext : IDocumentModel2, IAttachable, IEnumerable<PageElementHandler>, IDisposable
    {
        private readonly Exporter document;
        private PageElementHandler currentHandler;
        private MarkdownParser parser;
        private List<HostObject> children;
        private TextBuffer input;
        private TextCursor cursor;
        private readonly Stack<HostObject> openNodes = new Stack<HostObject>();
        /// <summary>
        /// Starts as KindZero and holds the most recent non-KindZero result set during ProcessLine.
        /// </summary>
        private SlotKey status = SlotKey.KindZero;

        public ParseContext(MarkdownParser parser, TextBuffer input)
        {
            this.parser = parser;
            this.input = input;
            cursor = new TextCursor(input);
            document = new Exporter(parser);
            children = new List<HostObject>();
        }

        public MarkdownParser GetParser()
        {
            return parser;
        }

        public List<HostObject> GetChildren()
        {
            return children;
        }

        public TextBuffer GetInput()
        {
            return input;
        }

        public TextCursor GetCursor()
        {
            return cursor;
        }

        public SlotKey GetStatus()
        {
            return status;
        }

        public ObjectFactory9 GetRenderer()
        {
            return document.GetHeader();
        }

        /// <summary>
        /// The new node is owned by the handler set through Attach, which is told about it through
        /// RefreshPage before it goes on the stack.
        /// </summary>
        public HostObject PushNode(VisitableNode2 frame)
        {
            HostObject node = HostObject.Create(frame, this, currentHandler);
            node.GetContext().RefreshPage(node, this);
            openNodes.Push(node);
            return node;
        }

        public HostObject PeekNode()
        {
            if (openNodes.Count == 0)
            {
                return null;
            }

            return openNodes.Peek();
        }

        /// <summary>
        /// Pops the given node and every node above it; a node not on the stack leaves the stack
        /// unchanged.
        /// </summary>
        public void PopNode(HostObject node)
        {
            if (!openNodes.Contains(node))
            {
                return;
            }

            while (!ReferenceEquals(openNodes.Pop(), node))
            {
            }
        }

        public void Process(IDelimiterRule rule)
        {
            GetParser().CloseBlocks(rule, this);
        }

        public void Process(HostObject node, IDelimiterRule rule)
        {
            GetParser().CloseBlocks(node, rule, this);
        }

        public IEnumerable<HostObject> GetNodes()
        {
            return openNodes;
        }

        public IEnumerable<PageElementHandler> GetBlockParsers()
        {
            return GetParser().handlers;
        }

        public IEnumerable<RenderNode> GetInlineParsers()
        {
            return GetParser().inlineParsers;
        }

        /// <summary>
        /// Only the cursor is disposed here; the input buffer is disposed by the using in Parse.
        /// </summary>
        public void Dispose()
        {
            GetCursor().Dispose();
        }

        /// <summary>
        /// Enumerating the context yields the parser's block handlers in registration order.
        /// </summary>
        IEnumerator<PageElementHandler> IEnumerable<PageElementHandler>.GetEnumerator()
        {
            return GetParser().handlers.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable<PageElementHandler>)this).GetEnumerator();
        }

        public void Attach(PageElementHandler handler)
        {
            currentHandler = handler;
        }

        public void SetStatus(SlotKey value)
        {
            status = value;
        }

        public Exporter GetDocument()
        {
            return document;
        }
    }

    private sealed class ParserBuilder : IFluentBuilder
    {
        private readonly MarkdownParser owner;

        public ParserBuilder(MarkdownParser owner)
        {
            this.owner = owner;
        }

        public IFluentBuilder With<T>() where T : PageElementHandler, new()
        {
            owner.handlers.Add(new T());
            return this;
        }

        /// <summary>
        /// One instance is created per call and added to the inline list, and also to the bracket
        /// and hook lists if it implements those interfaces, so the same object serves every role.
        /// </summary>
        public IFluentBuilder Add15<T>() where T : RenderNode, new()
        {
            T inlineParser = new T();
            owner.inlineParsers.Add(inlineParser);

            IBlockParser bracketParser = inlineParser as IBlockParser;
            if (bracketParser != null)
            {
                owner.bracketParsers.Add(bracketParser);
            }

            IParserHook hook = inlineParser as IParserHook;
            if (hook != null)
            {
                owner.hooks.Add(hook);
            }

            return this;
        }

        /// <summary>
        /// The extension receives this builder and can register its own parsers through it before
        /// the call returns.
        /// </summary>
        public IFluentBuilder Use<T>() where T : ComponentBase2, new()
        {
            ComponentBase2 extension = new T();
            extension.Register(this);
            return this;
        }
    }

    /// <summary>
    /// Inline-phase state for one block: cursor over the block text, produced results, delimiter
    /// list, and the head and tail pair that emphasis hooks read.
    /// </summary>
    private sealed class InlineContext : ILinkedStyleSet, ParseContext2, IDisposable
    {
        private readonly IEnumerable<RenderNode> parsers;
        private readonly TreeNode18 output;
        private MarkdownParser parser;
        private Exporter document;
        private TextBuffer input;
        private TextCursor cursor;
        private List<RenderProcessorBase> results;
        private DiagnosticContext head;
        private DiagnosticContext tail;
        private LinkedList<DiagnosticContext> delimiters;

        public InlineContext(MarkdownParser parser, TextBuffer input, IEnumerable<RenderNode> parsers, Exporter document, TreeNode18 output)
        {
            cursor = new TextCursor(input);
            this.input = input;
            this.parser = parser;
            results = new List<RenderProcessorBase>();
            this.parsers = parsers;
            this.document = document;
            this.output = output;
            delimiters = new LinkedList<DiagnosticContext>();
        }

        private static readonly TextNodeClassifier SectionClassifier = new TextNodeClassifier();

        public MarkdownParser GetParser()
        {
            return parser;
        }

        public Exporter GetDocument()
        {
            return document;
        }

        public void Dispose()
        {
            GetCursor().Dispose();
        }

        public TextBuffer GetInput()
        {
            return input;
        }

        public TextCursor GetCursor()
        {
            return cursor;
        }

        public ObjectFactory9 GetRenderer()
        {
            return GetDocument().GetHeader();
        }

        public TreeNode18 GetOutput()
        {
            return output;
        }

        public List<RenderProcessorBase> GetChildren()
        {
            return results;
        }

        public DiagnosticContext GetHead()
        {
            return head;
        }

        public void SetHead(DiagnosticContext value)
        {
            head = value;
        }

        public DiagnosticContext GetTail()
        {
            return tail;
        }

        public void SetTail(DiagnosticContext value)
        {
            tail = value;
        }

        public LinkedList<DiagnosticContext> GetHistory()
        {
            return delimiters;
        }

        public void AddResult(RenderProcessorBase result)
        {
            GetChildren().Add(result);
        }

        public void AddDelimiter(DiagnosticContext delimiter)
        {
            GetHistory().AddLast(delimiter);
            // A delimiter is recorded twice, in the history list for emphasis matching and as a
            // result node built by CreateZja, so the hooks can later work on its place in the
            // output.
            GetChildren().Add((RenderProcessorBase)GetRenderer().CreateZja(delimiter));
        }

        /// <summary>
        /// Steps backward through a document segment and compares the plain text of each
        /// DocumentSection2 body with the title, ignoring case; the walk ends at the first step
        /// that is not a DocumentSection2.
        /// </summary>
        public bool HasSectionTitled(string title)
        {
            using (StepEnumerator steps = GetDocument().CreateSegment(SectionClassifier))
            {
                DocumentSection2 section;
                while ((section = steps.MovePrevious() as DocumentSection2) != null)
                {
                    string text = TextExtensions3.ToPlainText(section.GetBody());
                    if (string.Equals(title, text, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// The filter is lazy, so IsNewLine is checked against the cursor position at the moment
        /// each candidate is reached.
        /// </summary>
        public IEnumerable<RenderNode> EnumerateParsers()
        {
            foreach (RenderNode candidate in parsers)
            {
                if (candidate.IsNewLine(this))
                {
                    yield return candidate;
                }
            }
        }

        internal sealed class TextNodeClassifier : ValueProvider
        {
            /// <summary>
            /// Gives DocumentSection2 nodes priority 1 and every other node 3 when HasSectionTitled
            /// builds its segment.
            /// </summary>
            public override short GetPriority(TreeNode18 node)
            {
                if (node is DocumentSection2)
                {
                    return 1;
                }

                return 3;
            }
        }
    }
}
