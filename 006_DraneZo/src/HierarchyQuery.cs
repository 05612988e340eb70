/// <summary>
/// Collects, depth-first from the document's current shape, every item whose target is a T, in
/// pre-order so a match comes before its own descendants. The non-generic form uses ReferenceBase,
/// so it gathers every item with a non-null target.
/// </summary>
internal static class HierarchyQuery
{
    public static System.Collections.Generic.ICollection<ElementWrapper> GetDescendants(PresentationDocument a)
    {
        System.Collections.Generic.ICollection<ElementWrapper> result = GetDescendants<ReferenceBase>(a);
        return result;
    }
    public static System.Collections.Generic.ICollection<ElementWrapper> GetDescendants<T>(PresentationDocument a) where T : ReferenceBase
    {
        System.Collections.Generic.List<ElementWrapper> result = new System.Collections.Generic.List<ElementWrapper>();
        CollectDescendants<T>(a.GetCurrentShape(), result);
        return result;
    }
    private static void CollectDescendants<T>(ItemContainer a, System.Collections.Generic.ICollection<ElementWrapper> b) where T : ReferenceBase
    {
        for (int i = 0; i < a.GetCount(); i++)
        {
            ReferenceBase target = a[i].GetTarget();
            // A matching item must also be an ElementWrapper or the cast throws. Children are
            // searched whether or not their parent matched.
            if (target != null && target is T)
                b.Add((ElementWrapper)a[i]);
            if (a[i].GetCount() > 0)
                CollectDescendants<T>(a[i], b);
        }
    }
}
