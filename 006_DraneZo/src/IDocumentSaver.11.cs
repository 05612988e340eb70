/*
 * Saves a target through an IByteWriter with options, either synchronously or as a cancellable
 * Task.
 */
using DraneZo;

interface IDocumentSaver
{
    void Save(IByteWriter writer, IScrollable target, SaveOptions options);
    System.Threading.Tasks.Task SaveAsync(IByteWriter writer, IScrollable target, SaveOptions options, System.Threading.CancellationToken cancellationToken);
}
