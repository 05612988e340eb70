/*
 * Wraps another handler and passes every Visit overload straight to it with the same target and
 * host. Subclasses override only the overloads they need to change and inherit plain forwarding
 * for the rest.
 */
using System;
internal abstract class ForwardingVisitor : IHandler2
{
  protected readonly IHandler2 innerVisitor;
  /// <summary>
  /// A null inner handler is rejected here, so no Visit call can reach a null reference later.
  /// </summary>
  protected ForwardingVisitor(IHandler2 visitor)
  {
    if (visitor == null)
    {
      throw new System.ArgumentNullException(StringDecoder2.GetString(1579432235));
    }

    innerVisitor = visitor;
  }
  public virtual void Visit(ConfigBinding target, IVisitorHost host)
  {
    this.innerVisitor.Visit(target, host);
  }
  public virtual void Visit(FormFieldState target, IVisitorHost host)
  {
    this.innerVisitor.Visit(target, host);
  }
  public virtual void Visit(FlagWithTarget target, IVisitorHost host)
  {
    this.innerVisitor.Visit(target, host);
  }
  public virtual void Visit(ShapeVisitorTarget target, IVisitorHost host)
  {
    this.innerVisitor.Visit(target, host);
  }
  public virtual void Visit(ToggleStateHolder target, IVisitorHost host)
  {
    this.innerVisitor.Visit(target, host);
  }
  public virtual void Visit(NoteVisitorTarget target, IVisitorHost host)
  {
    this.innerVisitor.Visit(target, host);
  }
}
