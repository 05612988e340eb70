/// <summary>
/// Declares creating a selection filter from an OpenType table and an index.
/// </summary>
internal interface IFilterFactory {
    ISelectionFilter CreateFilter(OpenTypeTable table, int index);
}
