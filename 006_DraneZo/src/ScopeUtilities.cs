/*
 * Forwards its three arguments to cnv.awlt and returns the IDisposable that call gives back.
 */
using System;

internal static class ScopeUtilities
{
	internal static class Render
	{
		public static IDisposable CreateScope(RenderableBase renderable, DocumentContext context, IResultSink2 sink)
		{
			return cnv.awlt(renderable, context, sink);
		}
	}
}
