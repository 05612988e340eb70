/*
 * Session object holding a print session source, an orientation value and a stack of layout boxes.
 * Callers use the stack through Scopes(); Dispose releases the source and empties and drops the
 * stack.
 */
#nullable disable
using System;
using System.Collections.Generic;

#nullable disable

internal sealed class ScopeTracker : IResourceSession, IDisposable
{
  private Stack<ILayoutBox> scopes = new Stack<ILayoutBox>();
  private IPrintSession source;
  private OrientKind context;

  public ScopeTracker(IPrintSession session) => this.SetSource(session);

  public IPrintSession Source()
  {
    return this.source;
  }

  private void SetSource(IPrintSession session) => this.source = session;

  public OrientKind Context()
  {
    return this.context;
  }

  public void Context(OrientKind value)
  {
    this.context = value;
  }

  /// <summary>
  /// Reports readiness unconditionally; no state is checked.
  /// </summary>
  public bool IsReady() => true;

  public Stack<ILayoutBox> Scopes()
  {
    return this.scopes;
  }

  public void Dispose()
  {
    this.DisposeCore(true);
    GC.SuppressFinalize((object) this);
  }

  /// <summary>
  /// The null checks make a second dispose do nothing; after the first one, Scopes() returns null.
  /// </summary>
  protected void DisposeCore(bool disposing)
  {
    if (this.Source() != null)
      this.SetSource((IPrintSession) null);
    if (this.scopes != null)
    {
      this.scopes.Clear();
      this.scopes = (Stack<ILayoutBox>) null;
    }
  }
}
