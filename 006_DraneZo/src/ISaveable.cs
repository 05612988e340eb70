/*
 * Disposable document saver. It offers synchronous Save and SaveAs and task-based SaveAsync and
 * SaveCopyAsync, all driven by DraneZo.SaveOptions, and both async forms also take a
 * CancellationToken.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Synchronous and asynchronous saving with DraneZo options.
/// </summary>
internal interface ISaveable : System.IDisposable
{
    void Save(DraneZo.SaveOptions options);

    void SaveAs(DraneZo.SaveOptions options);

    System.Threading.Tasks.Task SaveAsync(DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);

    System.Threading.Tasks.Task SaveCopyAsync(DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);
}
