/// <summary>
/// Bundles a stream transformer with an abar factory.
/// </summary>
internal interface IResourceBundle
{
	IStreamTransformer GetTransformer();

	abar GetFactory();
}
