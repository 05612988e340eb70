/// <summary>
/// Exposes an SvgSvgElement to the binding layer. ElementName and ElementNamespace supply the
/// element's name and namespace as strings from StringTable. RegisterProperties gives the builder
/// six read-only properties and three methods, and each one maps a name to a handler in this class.
/// Every handler reads one DomNode2 from the element and returns null when that node is null.
/// Otherwise it wraps the node with ValueConverter.Wrap under the binder's GetContext() and returns
/// the wrapped result's GetValue(). The binder declares no fields of its own, so each handler reads
/// the element afresh on every call.
/// </summary>
internal sealed class SvgSvgBinder : BindingBase<SvgSvgElement> {
	public override string ElementName() {
		return StringTable.GetString(-74616705);
	}

	public override string ElementNamespace() {
		return StringTable.GetString(-74615675);
	}

	/// <summary>
	/// The six properties are registered as ValueKind.ReadOnly with a null setter, so only their
	/// getters are given. The three methods use the Func form, so each one yields a BindingValue.
	/// </summary>
	protected override void RegisterProperties(BindingContext<SvgSvgElement>.PropertyBuilder builder) {
		builder.AddProperty(StringTable.GetString(-74619737), ValueKind.ReadOnly, new System.Func<SvgSvgElement, BindingValue>(GetNearestViewportElement), null);
		builder.AddProperty(StringTable.GetString(-74619712), ValueKind.ReadOnly, new System.Func<SvgSvgElement, BindingValue>(GetFarthestViewportElement), null);
		builder.AddProperty(StringTable.GetString(-74902837), ValueKind.ReadOnly, new System.Func<SvgSvgElement, BindingValue>(GetTransform), null);
		builder.AddProperty(StringTable.GetString(-74615586), ValueKind.ReadOnly, new System.Func<SvgSvgElement, BindingValue>(GetRequiredFeatures), null);
		builder.AddProperty(StringTable.GetString(-74615615), ValueKind.ReadOnly, new System.Func<SvgSvgElement, BindingValue>(GetRequiredExtensions), null);
		builder.AddProperty(StringTable.GetString(-74615570), ValueKind.ReadOnly, new System.Func<SvgSvgElement, BindingValue>(GetSystemLanguage), null);
		builder.AddMethod(StringTable.GetString(-74619678), new System.Func<SvgSvgElement, BindingValue[], BindingValue>(CallGetBBox));
		builder.AddMethod(StringTable.GetString(-74619876), new System.Func<SvgSvgElement, BindingValue[], BindingValue>(CallGetCtm));
		builder.AddMethod(StringTable.GetString(-74619895), new System.Func<SvgSvgElement, BindingValue[], BindingValue>(CallGetScreenCtm));
	}

	/// <summary>
	/// A null node is returned as null instead of being passed to ValueConverter.Wrap, so callers
	/// see an absent node as null. The other getters and methods in this class repeat the same
	/// check-then-wrap steps.
	/// </summary>
	private BindingValue GetNearestViewportElement(SvgSvgElement element) {
		DomNode2 node = element.NearestViewportElement;
		if (node == null) {
			return null;
		}
		return ValueConverter.Wrap(node, GetContext()).GetValue();
	}

	private BindingValue GetFarthestViewportElement(SvgSvgElement element) {
		DomNode2 node = element.FarthestViewportElement;
		if (node == null) {
			return null;
		}
		return ValueConverter.Wrap(node, GetContext()).GetValue();
	}

	/// <summary>
	/// Transform is handled like every other node-typed member here: it is wrapped as a node, not
	/// converted with ToBindingValue.
	/// </summary>
	private BindingValue GetTransform(SvgSvgElement element) {
		DomNode2 node = element.Transform;
		if (node == null) {
			return null;
		}
		return ValueConverter.Wrap(node, GetContext()).GetValue();
	}

	private BindingValue GetRequiredFeatures(SvgSvgElement element) {
		DomNode2 node = element.RequiredFeatures;
		if (node == null) {
			return null;
		}
		return ValueConverter.Wrap(node, GetContext()).GetValue();
	}

	private BindingValue GetRequiredExtensions(SvgSvgElement element) {
		DomNode2 node = element.RequiredExtensions;
		if (node == null) {
			return null;
		}
		return ValueConverter.Wrap(node, GetContext()).GetValue();
	}

	private BindingValue GetSystemLanguage(SvgSvgElement element) {
		DomNode2 node = element.SystemLanguage;
		if (node == null) {
			return null;
		}
		return ValueConverter.Wrap(node, GetContext()).GetValue();
	}

	/// <summary>
	/// The args array is accepted to fit the method delegate shape but never read, so any argument
	/// count, including zero, gives the same result.
	/// </summary>
	private BindingValue CallGetBBox(SvgSvgElement element, BindingValue[] args) {
		DomNode2 node = element.GetBBox();
		if (node == null) {
			return null;
		}
		return ValueConverter.Wrap(node, GetContext()).GetValue();
	}

	private BindingValue CallGetCtm(SvgSvgElement element, BindingValue[] args) {
		DomNode2 node = element.GetCtm();
		if (node == null) {
			return null;
		}
		return ValueConverter.Wrap(node, GetContext()).GetValue();
	}

	/// <summary>
	/// Same steps as CallGetCtm, only reading GetScreenCtm instead; args is ignored here too.
	/// </summary>
	private BindingValue CallGetScreenCtm(SvgSvgElement element, BindingValue[] args) {
		DomNode2 node = element.GetScreenCtm();
		if (node == null) {
			return null;
		}
		return ValueConverter.Wrap(node, GetContext()).GetValue();
	}
}
