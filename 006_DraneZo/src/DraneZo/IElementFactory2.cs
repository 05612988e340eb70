/*
 * Factory contract that builds a fill element and a stroke attribute from fill settings for a
 * Document3, and brush listeners from a string or object value.
 */
#pragma warning disable 1591

namespace DraneZo;

internal interface IElementFactory2
{
    Element3 CreateFill(IFillSettings settings, Document3 document);

    Attr2 CreateStroke(IFillSettings settings, Document3 document);

    IEventListener CreateBrush(ElementBase element, string value);

    IEventListener CreateBrush(ElementBase element, object value);
}
