/// <summary>
/// Single accessor that returns a tzk value.
/// </summary>
internal interface ISpecProvider
{
    tzk GetSpec();
}
