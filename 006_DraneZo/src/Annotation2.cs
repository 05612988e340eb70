/*
 * Abstract base for annotations placed by a bounding rectangle and a row/column pair, with a style
 * and an optional text fragment, linked into a chain through the parent and next references of
 * ILinkedNode. Subclasses supply Attach, which hands the annotation to a ContentVisitorBase.
 */
using System.Runtime.CompilerServices;
using DraneZo;
using DraneZo.Text;

internal abstract partial class Annotation2 : ILinkedNode
{
    private AnnotationMode style;

    private TextFragment fragment;

    private int row;

    private int column;

    private Rectangle bounds;

    /// <summary>
    /// The parent and next links are plain references, and setting one never updates the other
    /// node, so callers must keep the chain consistent themselves.
    /// </summary>
    private ILinkedNode parent;

    private ILinkedNode next;

    public abstract void Attach(ContentVisitorBase visitor);

    internal Annotation2(Rectangle bounds, int row, int column)
    {
        this.SetBounds(bounds);
        this.SetRow(row);
        this.SetColumn(column);
        // The fragment is not set here and stays null until SetFragment is called, while the style
        // starts at the enum's default value.
        this.SetStyle(default(AnnotationMode));
    }

    internal AnnotationMode GetStyle()
    {
        return this.style;
    }

    internal void SetStyle(AnnotationMode value)
    {
        this.style = value;
    }

    internal TextFragment GetFragment()
    {
        return this.fragment;
    }

    internal void SetFragment(TextFragment value)
    {
        this.fragment = value;
    }

    internal int GetRow()
    {
        return this.row;
    }

    internal void SetRow(int value)
    {
        this.row = value;
    }

    internal int GetColumn()
    {
        return this.column;
    }

    internal void SetColumn(int value)
    {
        this.column = value;
    }

    internal Rectangle GetBounds()
    {
        return this.bounds;
    }

    internal void SetBounds(Rectangle value)
    {
        this.bounds = value;
    }

    [SpecialName]
    public ILinkedNode GetParent()
    {
        return this.parent;
    }

    [SpecialName]
    public void SetParent(ILinkedNode value)
    {
        this.parent = value;
    }

    [SpecialName]
    public ILinkedNode GetNext()
    {
        return this.next;
    }

    [SpecialName]
    public void SetNext(ILinkedNode value)
    {
        this.next = value;
    }
}
