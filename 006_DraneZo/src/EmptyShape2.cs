/*
 * Drawing shape that keeps its items in a list and also chains them into a doubly linked sequence
 * through SetPrevious and SetNext. AddItem links at the tail and RemoveItem links at the head, so
 * list order and link order match.
 */
using System.Collections.Generic;
using System.Text;

internal sealed class EmptyShape2 : DrawingShape, IElementList
{
    private readonly List<ILinkedNode> _items;

    public EmptyShape2()
    {
        _items = new List<ILinkedNode>();
    }

    public List<ILinkedNode> GetItems()
    {
        return _items;
    }

    public void AddItem(ILinkedNode item)
    {
        if (GetItems().Count != 0)
        {
            ILinkedNode last = GetItems()[GetItems().Count - 1];
            item.SetPrevious(last);
            last.SetNext(item);
        }
        GetItems().Add(item);
    }

    /// <summary>
    /// Puts the item at index 0 and links it in front of the old first item; nothing is taken out.
    /// </summary>
    public void RemoveItem(ILinkedNode item)
    {
        if (GetItems().Count != 0)
        {
            ILinkedNode first = GetItems()[0];
            first.SetPrevious(item);
            item.SetNext(first);
        }
        GetItems().Insert(0, item);
    }

    public void AcceptSink(IEventSink2 sink)
    {
        sink.Accept(this);
    }

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder();
        // Each item's text is followed by a newline, so an empty list gives an empty string.
        foreach (ILinkedNode item in GetItems())
        {
            builder.Append(item).Append('\n');
        }
        return builder.ToString();
    }
}
