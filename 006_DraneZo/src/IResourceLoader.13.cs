/// <summary>
/// Loads within a content scope and graphics context and returns an async runner.
/// </summary>
[JsAccess(JsExposureKind.Internal)]
internal interface IResourceLoader
{
	IAsyncRunner Load(IContentScope2 A_0, IGraphicsContext5 A_1);
}
