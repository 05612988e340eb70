/*
 * Builds layout from a data cursor and a worker session, returning an ICancellableRunner.
 */
namespace DraneZo.Internal.Html.Dom
{
	[InterfaceVersion(VersionKind.V2)]
	internal interface ILayoutBuilder
	{
		ICancellableRunner BuildLayout(IDataCursor cursor, IWorkerSession session);

	}
}
