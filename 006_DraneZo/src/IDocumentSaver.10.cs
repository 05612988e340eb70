/// <summary>
/// Saves to an IEffect output with the given options, either synchronously or as a cancellable
/// Task.
/// </summary>
internal interface IDocumentSaver
{
    void Save(global::IEffect output, global::IElementInfo info, global::DraneZo.SaveOptions options);
    System.Threading.Tasks.Task SaveAsync(global::IEffect output, global::IElementInfo info, global::DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);
}
