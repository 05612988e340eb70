/*
 * Disposable named handle that extends ahp and can be enabled or disabled.
 */
using System;

internal interface IResourceHandle: ahp, IScopeBuilder, INode, System.IDisposable
{
    string GetName();
    bool IsEnabled3();
    void SetEnabled( bool enabled );
}
