/// <summary>
/// Implements IDocumentContext by passing every call straight to a wrapped context and returning
/// its result unchanged. It adds no state or checks of its own, so subclasses can wrap a context
/// and change just the behaviour they override.
/// </summary>
internal class ForwardingProxy : IDocumentContext
{
    /// <summary>
    /// Protected so that subclasses can call the wrapped context directly. The constructor does not
    /// check it for null, so with a null inner every member throws NullReferenceException.
    /// </summary>
    protected IDocumentContext inner;

    public ForwardingProxy(IDocumentContext inner)
    {
        this.inner = inner;
    }

    public bool IsDirty()
    {
        return inner.IsDirty();
    }

    public string GetTitle()
    {
        return inner.GetTitle();
    }

    public void SetCursor(StateStore cursor)
    {
        inner.SetCursor(cursor);
    }

    public StateStore GetCursor()
    {
        return inner.GetCursor();
    }

    public FontRegistry3 GetSelection()
    {
        return inner.GetSelection();
    }

    public void SetSelection(FontRegistry3 selection)
    {
        inner.SetSelection(selection);
    }

    public void SetHighlight(FontRegistry3 highlight)
    {
        inner.SetHighlight(highlight);
    }

    public IEventSink3 GetSink()
    {
        return inner.GetSink();
    }

    public IOutputTarget GetStyle()
    {
        return inner.GetStyle();
    }

    public ILocalizer GetLocalizer()
    {
        return inner.GetLocalizer();
    }

    public void BeginEdit()
    {
        inner.BeginEdit();
    }

    public void SetCulture(System.Globalization.CultureInfo culture)
    {
        inner.SetCulture(culture);
    }

    public void Undo()
    {
        inner.Undo();
    }

    public void Redo()
    {
        inner.Redo();
    }

    public void SetStatus(string status)
    {
        inner.SetStatus(status);
    }

    public void AddItem(int index, string name, string text, System.Drawing.SizeF size)
    {
        inner.AddItem(index, name, text, size);
    }

    public void Select()
    {
        inner.Select();
    }

    public void Deselect()
    {
        inner.Deselect();
    }

    public IDrawingSurface GetRange()
    {
        return inner.GetRange();
    }

    public void Focus()
    {
        inner.Focus();
    }

    public void Blur()
    {
        inner.Blur();
    }

    public void Lock()
    {
        inner.Lock();
    }

    /// <summary>
    /// Clear is the only virtual member, so it is the only call a subclass can intercept; all other
    /// members always forward.
    /// </summary>
    public virtual void Clear()
    {
        inner.Clear();
    }

    public void Refresh()
    {
        inner.Refresh();
    }

    public void Save()
    {
        inner.Save();
    }

    public void Close()
    {
        inner.Close();
    }

    public void EndEdit()
    {
        inner.EndEdit();
    }

    public void Bind(object target)
    {
        inner.Bind(target);
    }
}
