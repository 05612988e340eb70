/// <summary>
/// Returns a list of wrapped items and accepts new ones.
/// </summary>
internal interface IListProvider2 { System.Collections.Generic.List<IItemWrapper> GetList(); void Add(IItemWrapper item); }
