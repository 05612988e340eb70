using System;

/// <summary>
/// Declares a disposable source that opens a path, read-only or not, as rzo.
/// </summary>
internal interface IFileProvider : System.IDisposable
{
    rzo Open(string path, bool readOnly);
}
