using System.Collections.Generic;

/// <summary>
/// Gets and replaces a List of Node2 items.
/// </summary>
internal interface IListHolder2
{
    List<Node2> GetItems();
    void SetItems(List<Node2> p0);
}
