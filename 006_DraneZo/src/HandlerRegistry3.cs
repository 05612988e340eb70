/*
 * Answers render-context requests. Shapes and descriptors are built directly, while paths and pens
 * are asked of the resolvers, in the order Initialize added them. The first resolver whose Try
 * method returns true supplies the result, and if none does an ArgumentException is thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class HandlerRegistry3 : BuilderBase, IRenderContext
{
    private readonly List<IStyleResolver3> resolvers = new List<IStyleResolver3>();

    public HandlerRegistry3()
    {
    }

    public void Initialize(IStyleResolver3 resolver)
    {
        resolvers.Add(resolver);
    }

    public HostElement GetShape(Element6 element)
    {
        return new NodeWrapper4(element);
    }

    public HostElement GetPath(Element6 element)
    {
        HostElement result = null;
        // Any stops at the first resolver that returns true, so earlier-registered resolvers take
        // precedence; with no resolvers registered, this always falls through to the throw.
        if (resolvers.Any(resolver => resolver.TryResolveLayout(element, ref result)))
        {
            return result;
        }
        throw new ArgumentException(StringDecoder2.GetString(1580265223));
    }

    public Node4.NodeMutationEvents GetState()
    {
        // Each call returns a new flag set with only AllowedFlag set here, so callers never share
        // state.
        ScriptRunner.ScriptFlags flags = new ScriptRunner.ScriptFlags();
        flags.SetFlag(ScriptRunner.ScriptFlags.AllowedFlag);
        return flags;
    }

    public ResolvedDescriptor CreateDescriptor()
    {
        return new ReferenceHolder2();
    }

    public ResolvedDescriptor GetPen(Element6 element)
    {
        ResolvedDescriptor result = null;
        if (resolvers.Any(resolver => resolver.TryResolveStyle(element, ref result)))
        {
            return result;
        }
        throw new ArgumentException(StringDecoder2.GetString(1580265223));
    }
}
