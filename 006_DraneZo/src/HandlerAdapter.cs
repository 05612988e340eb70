/*
 * A section node that holds an Initializer2 alongside the Exporter passed to its base. Apply
 * writes the command lines first, then the handler's output, then the children's output, all while
 * the line writer is subscribed to the target writer. IsEnabled returns true unless the parent is
 * a ParentChainChecker, in which case it returns that checker's HasBlockingParent.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Element)]
internal class HandlerAdapter : CommandHostBase
{
    private readonly Initializer2 handler;

    protected HandlerAdapter(Exporter exporter, Initializer2 initializer)
        : base(exporter)
    {
        handler = initializer;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override string GetKind()
    {
        return StringDecoder2.GetString(1580269456);
    }

    internal static HandlerAdapter Create(Exporter exporter, Initializer2 initializer)
    {
        return new HandlerAdapter(exporter, initializer);
    }

    public override void __n8434553e4cedd6c23429b2a2(NodeVisitor7 visitor)
    {
        visitor.VisitSection(this);
    }

    protected override void Apply(NotifyingTextWriter writer)
    {
        // The nested usings end the subscription before the line writer itself is disposed.
        using (var lineWriter = new TextLineWriter2(Commands()))
        {
            using (writer.Subscribe(lineWriter))
            {
                lineWriter.WriteTo(writer);
                handler.__na0468dedb8280cfd70f362e5(writer);
                GetChildren().__na0468dedb8280cfd70f362e5(writer);
            }
        }
    }

    public bool IsEnabled()
    {
        ParentChainChecker checker = Parent() as ParentChainChecker;
        if (checker == null)
        {
            return true;
        }
        return checker.HasBlockingParent();
    }

    public Initializer2 GetHandler()
    {
        return handler;
    }
}
