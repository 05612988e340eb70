/// <summary>
/// Exposes a viewport state to script as five read-only properties: the zoom rectangle, the
/// previous and new scale, and the previous and new translation. The scale values go straight
/// through ToCssValue. The rectangle and the translations are objects, so they are wrapped with the
/// current context and reach script as collection values. RegisterHandlers binds the getters once,
/// and they then run for each state instance; a missing object yields null instead of a wrapper.
/// </summary>
internal sealed class ViewportStateSync : StylePropertyGroupBase<ViewportState>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string ElementName()
	{
		return ResourceStrings.GetString(990706089);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string ElementNamespace()
	{
		return ResourceStrings.GetString(990691052);
	}

	protected override void RegisterHandlers(PropertyCollectionBase<ViewportState>.PropertyRegistrar registrar)
	{
		// Each registration passes a null setter to match ValueKind.ReadOnly, so script can read
		// these values but never assign them.
		registrar.RegisterProperty(ResourceStrings.GetString(990706052), ValueKind.ReadOnly, new PropertyGetter<ViewportState, CssValue>(GetZoomRectScreen), null);
		registrar.RegisterProperty(ResourceStrings.GetString(990706161), ValueKind.ReadOnly, new PropertyGetter<ViewportState, CssValue>(GetPreviousScale), null);
		registrar.RegisterProperty(ResourceStrings.GetString(990706157), ValueKind.ReadOnly, new PropertyGetter<ViewportState, CssValue>(GetPreviousTranslate), null);
		registrar.RegisterProperty(ResourceStrings.GetString(990706117), ValueKind.ReadOnly, new PropertyGetter<ViewportState, CssValue>(GetNewScale), null);
		registrar.RegisterProperty(ResourceStrings.GetString(990705716), ValueKind.ReadOnly, new PropertyGetter<ViewportState, CssValue>(GetNewTranslate), null);
	}

	private CssValue GetZoomRectScreen(ViewportState state)
	{
		// A null rectangle is returned as null, so a wrapper is never built around a missing
		// value.
		if (state.ZoomRectScreen == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Create(state.ZoomRectScreen, GetContext()).AsCssValue();
	}

	private CssValue GetPreviousScale(ViewportState state)
	{
		return ToCssValue(state.PreviousScale);
	}

	private CssValue GetPreviousTranslate(ViewportState state)
	{
		if (state.PreviousTranslate == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Create(state.PreviousTranslate, GetContext()).AsCssValue();
	}

	private CssValue GetNewScale(ViewportState state)
	{
		CssValue result = ToCssValue(state.NewScale);

		return result;
	}

	private CssValue GetNewTranslate(ViewportState state)
	{
		if (state.NewTranslate == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Create(state.NewTranslate, GetContext()).AsCssValue();
	}
}
