/// <summary>
/// Builds a ConvertedValue filter from a FilterSpec description.
/// </summary>
internal interface IFilterProvider
{
    ConvertedValue CreateFilter(FilterSpec spec);
}
