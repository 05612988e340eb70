using System;

/// <summary>
/// COM-visible, disposable contract that exposes only a FillType.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[global::ComponentVersion(global::AttributeTarget.dw4)]
internal interface IColorBase : IDisposable
{
    global::FillType Type { get; }
}
