/// <summary>
/// Dispatches content, image, path, state and marker events through typed overloads.
/// </summary>
internal interface IHandlerCollection
{
    void Dispatch(ContentEvent item);
    void Dispatch(ImageEvent item);
    void Dispatch(PathEvent item);
    void Dispatch(StateEvent item);
    void Dispatch(MarkerEvent item);
}
