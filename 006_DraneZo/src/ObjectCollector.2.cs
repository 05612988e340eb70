/*
 * Walks depth-first from the document's current shape and collects every descendant whose target
 * is of type T, with BindingFactory as the default. Matches are added in pre-order. The children
 * of every child are searched whether or not that child matched, and the root itself is never
 * tested.
 */
using System.Collections.Generic;

internal static class ObjectCollector
{
    public static ICollection<BoundElement> CollectElements(Document6 document)
    {
        return CollectElements<BindingFactory>(document);
    }

    public static ICollection<BoundElement> CollectElements<T>(Document6 document) where T : BindingFactory
    {
        List<BoundElement> list = new List<BoundElement>();
        CollectRecursive<T>(document.GetCurrentShape(), list);
        return list;
    }

    private static void CollectRecursive<T>(BuildItem item, ICollection<BoundElement> result) where T : BindingFactory
    {
        for (int i = 0; i < item.GetChildCount(); i++)
        {
            BindingFactory target = item[i].GetTarget();
            if (target != null)
            {
                if (target is T)
                {
                    // Each matching child is cast to BoundElement, so a matching child of any
                    // other type throws InvalidCastException.
                    result.Add((BoundElement)item[i]);
                }
            }

            if (item[i].GetChildCount() > 0)
            {
                CollectRecursive<T>(item[i], result);
            }
        }
    }
}
