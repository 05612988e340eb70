/// <summary>
/// An editor contract with a single step: attach to an EditorContext.
/// </summary>
internal interface IBaseEditor
{
    void Attach(EditorContext context);
}
