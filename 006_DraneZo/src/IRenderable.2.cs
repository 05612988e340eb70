/// <summary>
/// Element context that supplies surface information and a transform value.
/// </summary>
internal interface IRenderable : IElementContext
{
	SurfaceInfo GetSurfaceInfo();

	INumericValue2 GetTransform();
}
