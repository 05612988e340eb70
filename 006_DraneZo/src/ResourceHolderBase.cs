#pragma warning disable  1591, 1574, 0067
using System;

/// <summary>
/// Disposable base for components that hold resources.
/// </summary>
internal abstract class ResourceHolderBase : ComponentBase, IDisposable
{
    /// <summary>
    /// Dispose has no work to do here.
    /// </summary>
    public void Dispose()
    {
    }
}
