/// <summary>
/// Builds a kwi from an fde in a single Create call.
/// </summary>
interface IItemFactory
{
    kwi Create(fde p0);
}
