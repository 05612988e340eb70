/*
 * Resolves a two-argument factory delegate through Resolver.cfog and returns what it builds from
 * the given arguments.
 */
using System;

internal static class DisposableFactory
{
	public static IDisposable CreateDisposable(IGraphicsCanvas2 enumeration, RequestOptions child)
	{
		Func<IGraphicsCanvas2, RequestOptions, IDisposable> factory = Resolver<Func<IGraphicsCanvas2, RequestOptions, IDisposable>>.cfog<short>();
		return factory(enumeration, child);
	}
}
