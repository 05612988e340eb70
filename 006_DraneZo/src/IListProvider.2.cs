/// <summary>
/// Produces the IMeasurable2 items for a given Handler as a List.
/// </summary>
internal interface IListProvider
{
    System.Collections.Generic.List<IMeasurable2>   GetItems(Handler handler);
}
