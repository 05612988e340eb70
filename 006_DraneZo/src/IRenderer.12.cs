/// <summary>
/// Renders an IContentScope2 with a cancellation token and DomElement form fields. The third
/// argument is either an eyn or an IGraphicsContext5, and it is named filledOperators in both
/// overloads.
/// </summary>
[JsAccess(JsExposureKind.Hidden)]
internal interface IRenderer
{
	void Render(IContentScope2 resources, System.Threading.CancellationToken cancellation, eyn filledOperators, DomElement[] formFields);

	void Render(IContentScope2 resources, System.Threading.CancellationToken cancellation, IGraphicsContext5 filledOperators, DomElement[] formFields);
}
