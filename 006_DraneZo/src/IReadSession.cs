/*
 * Disposable session whose Open call yields a RenderPass.
 */
using System;
#region Types

internal interface IReadSession : System.IDisposable
{
    RenderPass Open();
}
#endregion
