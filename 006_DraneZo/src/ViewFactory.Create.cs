internal sealed partial class ViewFactory : ViewFactoryBase
{
	internal static ViewFactory Create(RenderContext context, RenderOptions options)
	{
		return new ViewFactory(context, options);
	}

	/// <summary>
	/// The source is ignored, so every view uses the factory's own context and options.
	/// </summary>
	protected override ViewBase CreateView(ViewSource source)
	{
		return new ElementView(GetContext(), GetOptions());
	}
}
