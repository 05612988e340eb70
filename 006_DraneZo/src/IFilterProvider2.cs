/// <summary>
/// Applies its filter by acting on the IHandlerRegistry it is given.
/// </summary>
internal interface IFilterProvider2
{
    void ApplyFilter(IHandlerRegistry registry);
}
