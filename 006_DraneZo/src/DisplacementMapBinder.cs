/// <summary>
/// Exposes a displacement map element's inputs, scale and channel selectors to scripts as read-only
/// properties. It also registers five numeric constants. Each getter reads one FormInfo-valued
/// member and wraps it for the current script context.
/// </summary>
internal sealed class DisplacementMapBinder : StylePropertyGroupBase<DisplacementMapElement> {

	/// <summary>
	/// Supplies the element name that this binder is registered under.
	/// </summary>
	public override string ElementName() {
		return ResourceStrings.GetString(990681594);
	}

	/// <summary>
	/// Supplies the namespace that, together with ElementName, identifies the element.
	/// </summary>
	public override string ElementNamespace() {
		return ResourceStrings.GetString(990675499);
	}

	protected override void BindProperties(PropertyCollectionBase<DisplacementMapElement>.PropertyRegistrar registrar) {
		// These five calls register the numbers 0 through 4 as constants, each under the name that
		// ElementName also returns.
		registrar.AddConstant(ResourceStrings.GetString(990681594), CreateNumber(0d));
		registrar.AddConstant(ResourceStrings.GetString(990681594), CreateNumber(1d));
		registrar.AddConstant(ResourceStrings.GetString(990681594), CreateNumber(2d));
		registrar.AddConstant(ResourceStrings.GetString(990681594), CreateNumber(3d));
		registrar.AddConstant(ResourceStrings.GetString(990681594), CreateNumber(4d));
		// Every property is registered with ValueKind.Read and a null setter, so scripts can read
		// these values but never assign them.
		registrar.AddProperty(ResourceStrings.GetString(990682598), ValueKind.Read, new PropertyGetter<DisplacementMapElement, CssValue>(GetIn1), null);
		registrar.AddProperty(ResourceStrings.GetString(990682600), ValueKind.Read, new PropertyGetter<DisplacementMapElement, CssValue>(GetIn2), null);
		registrar.AddProperty(ResourceStrings.GetString(990492756), ValueKind.Read, new PropertyGetter<DisplacementMapElement, CssValue>(GetScale), null);
		registrar.AddProperty(ResourceStrings.GetString(990681540), ValueKind.Read, new PropertyGetter<DisplacementMapElement, CssValue>(GetXChannelSelector), null);
		registrar.AddProperty(ResourceStrings.GetString(990681139), ValueKind.Read, new PropertyGetter<DisplacementMapElement, CssValue>(GetYChannelSelector), null);
	}

	/// <summary>
	/// All five getters follow one pattern: a null member becomes a null script value, and any
	/// other member is wrapped by CollectionWrapperFactory for GetContext() and then converted with
	/// ToValue.
	/// </summary>
	private CssValue GetIn1(DisplacementMapElement element) {
		FormInfo value = element.In1;
		if (value == null) {
			return null;
		}
		// The wrapper is rebuilt on every read, so a script always sees the element's current
		// FormInfo rather than a cached one.
		return CollectionWrapperFactory.Create(value, GetContext()).ToValue();
	}

	private CssValue GetIn2(DisplacementMapElement element) {
		FormInfo value = element.In2;
		if (value == null) {
			return null;
		}
		return CollectionWrapperFactory.Create(value, GetContext()).ToValue();
	}

	private CssValue GetScale(DisplacementMapElement element) {
		FormInfo value = element.Scale;
		if (value == null) {
			return null;
		}
		return CollectionWrapperFactory.Create(value, GetContext()).ToValue();
	}

	private CssValue GetXChannelSelector(DisplacementMapElement element) {
		FormInfo value = element.XChannelSelector;
		if (value == null) {
			return null;
		}
		return CollectionWrapperFactory.Create(value, GetContext()).ToValue();
	}

	private CssValue GetYChannelSelector(DisplacementMapElement element) {
		FormInfo value = element.YChannelSelector;
		if (value == null) {
			return null;
		}
		return CollectionWrapperFactory.Create(value, GetContext()).ToValue();
	}
}
