/*
 * Holds the state of a render session: the source document given at construction, a replaceable
 * list of render items and the current view state, each read and written through plain methods,
 * while the session always reports its kind as Render.
 */
using System;
using System.Collections.Generic;

    internal sealed partial /*Class*/ class RenderSession : LayoutHostBase, IItemCursor, INodeCursor, IDataReader, System.IDisposable
        {
            private SourceDocument sourceDocument;
    /// <summary>
    /// The constructor does not set this; it holds whatever SetItems last stored.
    /// </summary>
    private List<RenderItem> items;
    private ViewState currentState;
    /// <summary>
    /// The base constructor runs before the document is stored.
    /// </summary>
    public RenderSession(SourceDocument document, HostOptions options) : base(options)
    {
      this.SetSourceDocument(document);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public SourceDocument GetContext()
    {
        return this.sourceDocument;
    }

     private void SetSourceDocument(SourceDocument document)
    {
      this.sourceDocument = document;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public List<RenderItem> GetItems()
    {
        return this.items;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetItems(List<RenderItem> items) {
      // Keeps the caller's list reference, so later changes to that list show through GetItems.
      this.items = items;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override SessionKind GetSessionKind()
    {
        return SessionKind.Render;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public ViewState GetCurrent()
    {
        return this.currentState;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetCurrent(ViewState state) {
        this.currentState = state;
    }
        }
