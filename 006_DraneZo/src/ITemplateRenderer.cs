/// <summary>
/// Renders a template model into a TextWriter using options and a service provider, returning an
/// IFilterInput.
/// </summary>
internal interface ITemplateRenderer
{
	IFilterInput Render(TemplateModel model, RenderOptions options, System.IO.TextWriter writer, System.IServiceProvider services);
}
