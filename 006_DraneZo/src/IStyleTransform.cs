/// <summary>
/// Transforms a result at an index under the given options and service host, returning a
/// TransformResult.
/// </summary>
internal interface IStyleTransform
{
	TransformResult Apply(int index, TransformResult result, TransformOptions options, ServiceHost host);
}
