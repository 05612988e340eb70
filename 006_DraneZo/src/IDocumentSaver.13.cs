/*
 * Saves a Document2 through an IPageBuilder with SaveOptions, either blocking or as a cancellable
 * task.
 */
using DraneZo;
using System.Threading;
using System.Threading.Tasks;
internal interface IDocumentSaver
{
    void Save(Document2 document, IPageBuilder builder, SaveOptions options);
    Task SaveAsync(Document2 document, IPageBuilder builder, SaveOptions options, CancellationToken cancellationToken);
}
