/// <summary>
/// Takes a qn owner through SetOwner and exposes oqr items as a List.
/// </summary>
internal interface IItemHolder2
{
    void SetOwner(qn p0);

    System.Collections.Generic.List<oqr> GetItems();
}
