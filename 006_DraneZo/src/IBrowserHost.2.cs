using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComPolicy(CompatibilityMode.Scriptable)]
internal interface IBrowserHost : IServiceProvider, IDisposable
{
    ISecurityManager Security { get; }
    /// <summary>
    /// GetParent returns another host, so hosts can form a chain.
    /// </summary>
    IBrowserHost GetParent();
    ElementProperties ActiveDocument { get; }
    IWindowHost Window { get; }
    IComSink Network { get; }
    IDomImplementation DOMImplementation { get; }
}
