internal interface IFilterTransform
{
    /// <summary>
    /// Transforms filter data at an index using the given parameters and reader state.
    /// </summary>
    FilterData Transform(int index, FilterData data, FilterParams parameters, ReaderState state);
}
