/*
 * Writes a page element to an IStreamWriter with save options, either synchronously or as a
 * cancellable Task.
 */
using System.Threading;
using System.Threading.Tasks;

internal interface ISaver
{
    void Save(IStreamWriter writer, IPageElement element, DraneZo.SaveOptions options);
    System.Threading.Tasks.Task SaveAsync(IStreamWriter writer, IPageElement element, DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);
}
