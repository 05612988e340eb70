/*
 * Gives resolvers access to a parse context, its owning ResolverNode, a root node captured once,
 * and a stack of filter-chain frames. ResolveCurrent returns the entries of the innermost frame.
 * When no frame exists, or the top frame is null, it falls back to the resolver's ordered view of
 * the context. PushFrame and PopFrame must be paired. PopFrame does nothing before the first push,
 * but on an emptied stack it throws InvalidOperationException.
 */
using System.Collections.Generic;

internal sealed class ScopeContext
{
    private ResolverNode resolver;

    private ParseContext context;

    private TreeNodeBase rootNode;

    private Stack<IFilterChain> frames;

    public ScopeContext(ResolverNode pfp, ParseContext asx)
    {
        resolver = pfp;
        context = asx;
        // The root node is read once here; GetCursor returns this stored node rather than calling
        // alaq() again.
        rootNode = asx.alaq();
    }

    public IMeasurable2 ResolveCurrent()
    {
        IMeasurable2 current = PeekFrame();
        if (current == null)
        {
            return resolver.CreateOrderedView(context);
        }
        return current;
    }

    public BlockValue GetRootEntry()
    {
        return context.alau(103).__na0ba9654c4432c8d4b8ad9cf();
    }

    public TreeNodeBase GetCursor()
    {
        return rootNode;
    }

    public ParseContext GetSource()
    {
        return context;
    }

    public ResolverNode GetOwner()
    {
        return resolver;
    }

    public void PushFrame(IFilterChain ptu)
    {
        if (frames == null)
        {
            // The frame stack is created on first use, so contexts that never push a frame
            // allocate nothing.
            frames = new Stack<IFilterChain>();
        }
        frames.Push(ptu);
    }

    public void PopFrame()
    {
        if (frames != null)
        {
            frames.Pop();
        }
    }

    internal DocumentContext2 GetActiveScope()
    {
        // Returns null when the context's alap() is null; otherwise it returns the ajwn() result.
        if (context.alap() == null)
        {
            return null;
        }
        return context.alap().ajwn();
    }

    private IMeasurable2 PeekFrame()
    {
        if (frames != null && frames.Count > 0)
        {
            IFilterChain frame = frames.Peek();
            // A null frame on top counts as no frame, so ResolveCurrent falls back to the
            // resolver.
            if (frame != null)
            {
                return frame.GetEntries();
            }
        }
        return null;
    }
}
