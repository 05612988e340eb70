/// <summary>
/// Tests an xxi item and returns whether it passes.
/// </summary>
internal interface IPredicate
{
    bool Test(xxi item);
}
