/*
 * Base for traversals that yield RenderBase3 items from a render context. It holds one
 * DocumentContext, which it also owns.
 */
using System;
using System.Collections.Generic;

internal abstract class TraversalBase : IDisposable
{
    private DocumentContext _context;

    #region Contructors

    protected TraversalBase(DocumentContext theData)
    {
        this.SetContext(theData);
    }

    #endregion

    #region Properties

    public virtual DocumentContext GetContext()
    {
        return this._context;
    }

    #endregion

    #region Methods

    public virtual void OnEnter(IRenderContext a)
    {
    }

    public virtual void OnLeave(IRenderContext a)
    {
    }

    /// <summary>
    /// Passes the instance itself as the second argument, so subclasses implement only the
    /// two-argument form.
    /// </summary>
    public IEnumerable<RenderBase3> Traverse(IRenderContext a)
    {
        return this.Traverse(a, this);
    }

    public abstract IEnumerable<RenderBase3> Traverse(IRenderContext a, TraversalBase aEventWhichInvalidatesSink);

    #endregion

    private void SetContext(DocumentContext theData)
    {
        this._context = theData;
    }

    #region IDisposable Members

    /// <summary>
    /// Disposes the context received in the constructor. GetContext is virtual, so an override
    /// decides which context gets disposed.
    /// </summary>
    public void Dispose()
    {
        if (this.GetContext() != null)
            this.GetContext().Dispose();
    }

    #endregion
}
