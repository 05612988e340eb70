/*
 * Groups a colour, an owner, a list of element layouts, a rectangle and a sequence of bounding
 * boxes for later reading. The items are copied into a new list when the object is built. The
 * children sequence is stored as given, so a deferred query is run again each time it is
 * enumerated.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class IOutlineNode
{
    private System.Drawing.Color color;
    private List<ElementLayout> items;
    private RenderOptions9 owner;
    private System.Drawing.RectangleF bounds;
    private IEnumerable<BoundingBox> children;

    public IOutlineNode(System.Drawing.Color color, RenderOptions9 owner, IEnumerable<ElementLayout> items, System.Drawing.RectangleF bounds, IEnumerable<BoundingBox> children)
    {
        SetColor(color);
        SetOwner(owner);
        // ToList copies the items, so later changes to the caller's sequence do not show up here.
        // A null items argument makes ToList throw ArgumentNullException.
        SetItems(items.ToList());
        SetBounds(bounds);
        SetChildren(children);
    }

    internal System.Drawing.Color GetColor() => color;
    private void SetColor(System.Drawing.Color value) => color = value;

    /// <summary>
    /// Returns the stored list itself, so changes made by callers are kept in this object.
    /// </summary>
    internal List<ElementLayout> GetItems() => items;
    private void SetItems(List<ElementLayout> value) => items = value;

    internal RenderOptions9 GetOwner() => owner;
    private void SetOwner(RenderOptions9 value) => owner = value;

    internal System.Drawing.RectangleF GetBounds() => bounds;
    private void SetBounds(System.Drawing.RectangleF value) => bounds = value;

    internal IEnumerable<BoundingBox> GetChildren() => children;
    private void SetChildren(IEnumerable<BoundingBox> value) => children = value;
}
