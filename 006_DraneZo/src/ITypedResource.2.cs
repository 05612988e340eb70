/*
 * Script-visible disposable resource that reports its kind as a FillKind value.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComPolicy(CompatibilityMode.Both)]
internal interface ITypedResource : IDisposable
{
	FillKind Type { get; }
}
