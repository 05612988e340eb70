/*
 * Base node of a label tree. Each label keeps its parent, an optional child list, a nesting level
 * and display state such as text, visibility, expansion, selection and kind. Derived classes use
 * CopyStateTo to carry display state over to another label.
 */
using System.Collections.Generic;

internal abstract class CategoryLabel
{
    protected List<CategoryLabel> children;
    [FieldFlag]
    protected CategoryLabel parent;
    protected int level;
    protected object value;
    protected bool visible;
    protected string text;
    protected bool expanded;
    protected bool selected;
    protected CellValueCode kind = CellValueCode.Default;
    internal bool enabled = true;

    /// <summary>
    /// A new label starts visible, collapsed and unselected, at level 0 with empty text. children
    /// is not assigned here, so GetChildren returns null until a derived class sets it.
    /// </summary>
    internal CategoryLabel(CategoryLabel parentLabel, object labelValue)
    {
        this.parent = parentLabel;
        this.value = labelValue;
        this.visible = true;
        this.text = string.Empty;
        this.SetExpanded(false);
        this.SetSelected(false);
        this.level = 0;
    }

    internal List<CategoryLabel> GetChildren()
    {
        return this.children;
    }

    internal CategoryLabel GetParent()
    {
        return this.parent;
    }

    public object GetValue()
    {
        return this.value;
    }

    public void SetValue(object labelValue)
    {
        this.value = labelValue;
    }

    public bool IsVisible()
    {
        return this.visible;
    }

    public void SetVisible(bool isVisible)
    {
        this.visible = isVisible;
    }

    public string GetText()
    {
        return this.text;
    }

    public void SetText(string labelText)
    {
        this.text = labelText;
    }

    public bool IsExpanded()
    {
        return this.expanded;
    }

    public void SetExpanded(bool isExpanded)
    {
        this.expanded = isExpanded;
    }

    public bool IsSelected()
    {
        return this.selected;
    }

    public void SetSelected(bool isSelected)
    {
        this.selected = isSelected;
    }

    public CellValueCode GetKind()
    {
        return this.kind;
    }

    public void SetKind(CellValueCode labelKind)
    {
        this.kind = labelKind;
    }

    internal int GetLevel()
    {
        return this.level;
    }

    internal void SetLevel(int labalraRex)
    {
        this.level = labalraRex;
    }

    /// <summary>
    /// Copies visibility, text, expansion, kind and level. Value, selection, enabled, parent and
    /// children stay as they are on the target.
    /// </summary>
    protected void CopyStateTo(CategoryLabel target)
    {
        target.SetVisible(this.IsVisible());
        target.SetText(this.GetText());
        target.SetExpanded(this.IsExpanded());
        target.SetKind(this.GetKind());
        target.level = this.level;
    }
}
