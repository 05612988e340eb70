internal static class DomTreeCleaner
{
    /// <summary>
    /// Resets the document's environment state, then every element below it, depth first.
    /// </summary>
    public static void ClearTree(DomDocument document)
    {
        DomDocument.DocumentAccessors.GetEnvironment(document).__nff7af0833b8564bed7f678e5();
        for (Element6 child = document.FirstElementChild; child != null; child = child.NextElementSibling)
        {
            ClearTree(child);
        }
    }

    /// <summary>
    /// Resets this element's state before its children.
    /// </summary>
    public static void ClearTree(Element6 element)
    {
        Accessors.GetState(element).__nff7af0833b8564bed7f678e5();
        for (Element6 child = element.FirstElementChild; child != null; child = child.NextElementSibling)
        {
            ClearTree(child);
        }
    }
}
