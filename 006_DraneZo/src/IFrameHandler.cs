/// <summary>
/// Two parameterless void operations make up this handler contract.
/// </summary>
internal interface IFrameHandler
{
    void BeginDrawing();

    void SetMessageAppender();
}
