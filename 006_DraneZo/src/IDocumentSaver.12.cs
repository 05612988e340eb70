/*
 * Saves a form field through a stream writer, either synchronously or as a cancellable Task.
 */
using System.Threading.Tasks;
using DraneZo;

internal interface IDocumentSaver
{
    void Save(IStreamWriter3 writer, IFormField2 field, SaveOptions options);
    Task SaveAsync(IStreamWriter3 writer, IFormField2 field, SaveOptions options, System.Threading.CancellationToken cancellationToken);
}
