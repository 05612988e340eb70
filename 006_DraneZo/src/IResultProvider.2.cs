/// <summary>
/// Single method that returns the target ITypedResource.
/// </summary>
interface IResultProvider
{
    ITypedResource GetTarget();
}
