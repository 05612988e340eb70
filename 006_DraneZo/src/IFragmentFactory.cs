/// <summary>
/// Builds an IDataCursor from a graphics context and an aaxx source.
/// </summary>
[InterfaceVersion(VersionKind.Version2)]
internal interface IFragmentFactory
{
	IDataCursor Build(IGraphicsContext2 context, aaxx source);
}
