/*
 * Renders document contexts, optionally together with elements, taking a CancellationToken and, as
 * its first argument, an IDisposable of the type that CreateScope returns.
 */
using System.Threading;

namespace DraneZo
{
	internal interface IRenderer3
	{
		System.IDisposable CreateScope();

		void Render(System.IDisposable p0, IRenderContext p1, CancellationToken p2, DocumentContext[] p3);

		void Render(System.IDisposable p0, IRenderContext p1, CancellationToken p2, Element6[] p3, DocumentContext[] p4);
	}
}
