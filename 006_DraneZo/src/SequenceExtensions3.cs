/*
 * Lazily yields the model's own PageElementHandler entries whose CanHandle accepts that model. The
 * cast fails when enumeration starts if the model is not such a sequence.
 */
using DraneZo.Operators;
using System.Collections.Generic;

internal static class SequenceExtensions3
{
    public static IEnumerable<PageElementHandler> EnumerateItems(this IDocumentModel2 model)
    {
        foreach (PageElementHandler handler in (IEnumerable<PageElementHandler>)model)
        {
            if (handler.CanHandle(model))
            {
                yield return handler;
            }
        }
    }
}
