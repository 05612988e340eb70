/// <summary>
/// Writes a document to a byte writer using drawing state and save options, either blocking or
/// async with a cancellation token.
/// </summary>
internal interface IDocumentWriter2
{
void Save(IByteWriter document, IDrawingState pageSettings, DraneZo.SaveOptions options);
System.Threading.Tasks.Task SaveAsync(IByteWriter document, IDrawingState pageSettings, DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);
} // END interface
