/// <summary>
/// Single callback receiving an IComparerBase argument and returning nothing.
/// </summary>
internal interface IHandler
{
    void Handle(IComparerBase e);
}
