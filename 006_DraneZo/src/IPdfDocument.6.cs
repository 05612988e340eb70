/*
 * Disposable document contract that exposes metadata and pages and saves to a file path, to a
 * Stream, or with options alone. It has both blocking and Task-returning forms.
 */
using System;

/// <summary>
/// Inheriting IDisposable lets callers put the document in a using block.
/// </summary>
internal interface IPdfDocument : System.IDisposable
{
    ISeekableReader GetMetadata();
    IFormField2 GetPages();
    void Save(string fileName, DraneZo.SaveOptions options);
    void Save(System.IO.Stream output, DraneZo.SaveOptions options);
    void Save(DraneZo.SaveOptions options);
    /// <summary>
    /// Each async overload takes a CancellationToken in addition to what its blocking counterpart
    /// takes.
    /// </summary>
    System.Threading.Tasks.Task SaveAsync(string fileName, DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);
    System.Threading.Tasks.Task SaveAsync(System.IO.Stream output, DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);
    System.Threading.Tasks.Task SaveAsync(DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);
}
