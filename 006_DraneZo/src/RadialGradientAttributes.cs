/// <summary>
/// Publishes six read-only values of a RadialGradient to the style layer under a fixed element name
/// and namespace. DefineAttributes binds each resource-string name to a getter. When the layer
/// reads a value, the getter takes the matching FormInfo from the gradient. If it is null the
/// getter returns null; otherwise it wraps it with the current context and returns the wrapped
/// value.
/// </summary>
internal sealed class RadialGradientAttributes : StylePropertyGroupBase<RadialGradient>
{
	public override string GetElementName()
	{
		return ResourceStrings.Get(990699541);
	}

	public override string GetElementNamespace()
	{
		return ResourceStrings.Get(990679898);
	}

	/// <summary>
	/// Every binding passes null as the setter together with ValueKind.ReadOnly. All six getters
	/// below share one null-then-wrap shape, so a change to one usually belongs in all of them.
	/// </summary>
	protected override void DefineAttributes(PropertyCollectionBase<RadialGradient>.PropertyRegistrar registrar)
	{
		registrar.AddProperty(ResourceStrings.Get(990675710), ValueKind.ReadOnly, GetCx, null);
		registrar.AddProperty(ResourceStrings.Get(990460972), ValueKind.ReadOnly, GetCy, null);
		registrar.AddProperty(ResourceStrings.Get(990431164), ValueKind.ReadOnly, GetR, null);
		registrar.AddProperty(ResourceStrings.Get(990699636), ValueKind.ReadOnly, GetFx, null);
		registrar.AddProperty(ResourceStrings.Get(990455464), ValueKind.ReadOnly, GetFy, null);
		registrar.AddProperty(ResourceStrings.Get(990455473), ValueKind.ReadOnly, GetFr, null);
	}

	/// <summary>
	/// A missing Cx gives null, not a wrapped empty value, so callers must treat null as absent. A
	/// new wrapper is requested through GetContext() on every read.
	/// </summary>
	private CssValue GetCx(RadialGradient gradient)
	{
		FormInfo cx = gradient.Cx;
		if (cx == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(cx, GetContext()).GetValue();
	}

	private CssValue GetCy(RadialGradient gradient)
	{
		FormInfo cy = gradient.Cy;
		if (cy == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(cy, GetContext()).GetValue();
	}

	private CssValue GetR(RadialGradient gradient)
	{
		FormInfo r = gradient.R;
		if (r == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(r, GetContext()).GetValue();
	}

	private CssValue GetFx(RadialGradient gradient)
	{
		FormInfo fx = gradient.Fx;
		if (fx == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(fx, GetContext()).GetValue();
	}

	private CssValue GetFy(RadialGradient gradient)
	{
		FormInfo fy = gradient.Fy;
		if (fy == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(fy, GetContext()).GetValue();
	}

	private CssValue GetFr(RadialGradient gradient)
	{
		FormInfo fr = gradient.Fr;
		if (fr == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(fr, GetContext()).GetValue();
	}
}
