/// <summary>
/// Finds a filter rule by OpenType table and index.
/// </summary>
internal interface IStoreLookup {
    IFilterRule Find(OpenTypeTable table, int index);
}
