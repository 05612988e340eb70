/// <summary>
/// Single accessor returning an rmi container.
/// </summary>
internal interface IContainerSource
{
    rmi GetContainer();
}
