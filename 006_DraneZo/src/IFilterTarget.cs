/// <summary>
/// Target that adds, removes or applies filters, each passed as an ErrorInfoException instance.
/// </summary>
internal interface IFilterTarget {
    void AddFilter(ErrorInfoException filter);
    void RemoveFilter(ErrorInfoException filter);
    void ApplyFilter(ErrorInfoException filter);
}
