/*
 * Abstract base that pairs a list of text elements with a bounding rectangle and exposes both to
 * subclasses through get/set accessors. Each subclass must supply a kind string and an operand
 * parser.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DraneZo.Operators;

internal abstract class BoundedItemsBase
{
    #region Private fields

    private List<TextElement2> _items = null;
    private DraneZo.Rectangle _rectangle = null;
    #endregion

    /// <summary>
    /// Both references are stored as given, with no null check and no copy of the list.
    /// </summary>
    public BoundedItemsBase(List<TextElement2> items, DraneZo.Rectangle rectangle)
    {
        _items = items;
        _rectangle = rectangle;
    }

    public abstract String GetKind();
    /// <summary>
    /// lastItemIndex is passed by ref, so an implementation can move the caller's position in the
    /// item list while returning the buffer, page index and layout slots through out parameters.
    /// </summary>
    public abstract TextElement2[] ParseOperands(ref int lastItemIndex, String additionalSetting, bool isQuite, out TextBuffer buffer, out int pageIndex, out LayoutSlot[] slots);
    protected internal List<TextElement2> GetItems() { return _items; }
    protected internal void SetItems(List<TextElement2> collection) { _items = collection; }
    protected internal DraneZo.Rectangle GetBounds() { return _rectangle; }
    protected internal void SetBounds(DraneZo.Rectangle rect) { _rectangle = rect; }
}
