/*
 * Disposable save contract. It offers both Save and SaveCopy in a synchronous form and in a
 * cancellable asynchronous form, and each takes SaveOptions.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

internal interface ISaveable : System.IDisposable
{
    void Save(DraneZo.SaveOptions options);
    void SaveCopy(DraneZo.SaveOptions options);
    Task SaveAsync(DraneZo.SaveOptions options, CancellationToken cancellationToken);
    Task SaveAsyncCopy(DraneZo.SaveOptions options, CancellationToken cancellationToken);
}
