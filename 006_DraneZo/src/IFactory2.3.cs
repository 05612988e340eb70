/// <summary>
/// Factory contract creating an ITaskExecutor from a name and a GraphicsStateValue.
/// </summary>
internal interface IFactory2
{
    ITaskExecutor Create(string name, GraphicsStateValue state);
}
