/// <summary>
/// Adds oiz items but returns its items as a List of INumericNode.
/// </summary>
internal interface INumericList
{
    void Add(global::oiz item);

    global::System.Collections.Generic.List<global::INumericNode> GetItems();
}
