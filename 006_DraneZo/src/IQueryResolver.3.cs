using System;

/// <summary>
/// Disposable font loader that resolves a string to a ResolvedResource.
/// </summary>
internal interface IQueryResolver : IFontLoader, IDisposable
{
	ResolvedResource Resolve(string A_0);
}
