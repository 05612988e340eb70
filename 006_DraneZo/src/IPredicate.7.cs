/// <summary>
/// Boolean test evaluated over filter arguments.
/// </summary>
internal interface IPredicate
{
    bool Test(IFilterArgs args);
}
