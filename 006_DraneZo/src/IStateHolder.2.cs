/// <summary>
/// Document properties that also carry a get/set csc state.
/// </summary>
internal interface IStateHolder : IDocumentProperties
{
    csc GetState();
    void SetState(csc state);
}
