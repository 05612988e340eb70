/// <summary>
/// State is read back as a plain object but set through a typed IObjectSink.
/// </summary>
internal interface IStateHolder2
{
    object GetState();
    void SetState(IObjectSink state);
}
