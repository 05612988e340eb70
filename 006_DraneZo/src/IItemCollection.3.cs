/// <summary>
/// Gives first and last items as objects and gets or sets an ITaggable list; SetItems accepts null.
/// </summary>
internal interface IItemCollection
{
    object GetFirstItem();

    object GetLastItem();

    global::System.Collections.Generic.IList<ITaggable> GetItems();

    void SetItems(global::System.Collections.Generic.IList<ITaggable>? p0);
}
