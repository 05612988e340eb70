/// <summary>
/// Saves through a binary writer, given graphics state and options, either synchronously or as a
/// cancellable task.
/// </summary>
internal interface IDocumentSaver {
    void Save(IBinaryWriter writer, IGraphicsState4 state, DraneZo.SaveOptions options);
    System.Threading.Tasks.Task SaveAsync(IBinaryWriter writer, IGraphicsState4 state, DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);
}
