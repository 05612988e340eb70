using System;
using System.Drawing.Drawing2D;

internal interface IShaderCapability : ISessionScope, IDisposable
{
	/// <summary>
	/// SupportsShader has no setter, and the object is disposable, so owners should dispose it.
	/// </summary>
	bool SupportsShader { get; }
}
