/// <summary>
/// Renders a Context through a markup filter to a TextWriter, using a service provider.
/// </summary>
internal interface ITemplateWriter

{
	RenderResult Render(Context context, IMarkupFilter filter, System.IO.TextWriter writer, System.IServiceProvider services);

}
