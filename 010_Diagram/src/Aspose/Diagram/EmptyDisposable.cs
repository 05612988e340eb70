/*
 * A DisposableBase whose Dispose does nothing, for callers that need an object with nothing to
 * release.
 */
namespace Aspose.Diagram
{
	internal sealed class EmptyDisposable : DisposableBase
	{
		public override void Dispose()
		{
		}

		public EmptyDisposable()
		{
		}
	}
}
