internal sealed class SecurityFilter : IRenderable2
{
	private IRenderable2 inner;

	private DocumentContext2 context;

	public SecurityFilter(IRenderable2 inner, DocumentContext2 context)
	{
		this.inner = inner;
		this.context = context;
	}

	private static string dispatcherTypeName = typeof(IEventDispatcher2).FullName;

	private static string reporterTypeName = typeof(ResolutionReporter).FullName;

	/// <summary>
	/// Certain dispatcher or reporter references with a true flag property are marked Restricted
	/// before being passed on. Dispatchers are restricted only while the engine is not ready.
	/// </summary>
	public void Render(QualifiedReference reference)
	{
		if (reference.FullName().StartsWith(dispatcherTypeName))
		{
			// The property value is cast to bool, so a missing or non-bool value throws.
			if ((bool)reference.GetProperty(StringDecoder2.GetString(1579528691)) && !context.IsEngineReady())
			{
				reference.SetScope(Tag2.Restricted);
			}
		}
		else if (reference.FullName().StartsWith(reporterTypeName) && (bool)reference.GetProperty(StringDecoder2.GetString(1579528691)))
		{
			reference.SetScope(Tag2.Restricted);
		}
		inner.Render(reference);
	}
}
