using System;

[Serializable]
internal sealed class PropertyBinding : BindingBase {
	private string timelineName;

	public PropertyBinding(IReportContext page, string timelineName)
		: base(page) {
		this.timelineName = timelineName;
		SetName(timelineName);
		// Registers this binding with the page's cell info and stores the result as a fixed value
		// under ValueKey.
		SetValue(CallableBase.ValueKey, page.GetCellInfo().Register(this), ValueFlags.Fixed);
	}

	public override void Bind(IReportContext page) {
		BindingTarget target = GetTarget();
		target.SetValue(StringTable.Get(391521014), page.GetSpacing().Lookup(timelineName), ValueFlags.Fixed);
		target.SetValue(StringTable.Get(391863270), new DeferredValue(page, StringTable.Get(391863270), target), ValueFlags.Deferred);
		target.SetValue(StringTable.Get(391863281), new DeferredValue(page, StringTable.Get(391863270), target), ValueFlags.Deferred);
	}

	public PropertyMap GetPropertyByName(string pageNumber) {
		PropertyMap map = new PropertyMap(GetContext());
		// Each call builds a new map that holds one looked-up entry.
		map[StringTable.Get(391505934)] = GetContext().GetSpacing().Lookup(pageNumber);
		return map;
	}

	public PropertyMap GetProperty() {
		return GetPropertyByName(string.Empty);
	}

	public override Expression ResolveValue(IFieldLayout a, FunctionName b, Expression[] c) {
		// A null b, or a b that is the metrics object itself, makes the field a property map.
		// Otherwise b gets the first argument as text, or empty with no arguments. Returns b even
		// when null.
		if (b == null || ((object)b as IReportContext) == a.GetMetrics()) {
			a.GetNextField((c.Length == 0) ? GetProperty() : GetPropertyByName(c[0].ToString()));
		} else {
			b.SetArgument((c.Length == 0) ? string.Empty : c[0].ToString());
			a.GetNextField(b);
		}
		return b;
	}

	public Expression ResolveName(FunctionName a, Expression[] b) {
		// The lookup key is the two entries joined by a separator, and a missing entry adds
		// nothing.
		return GetContext().GetSpacing().Lookup(a[StringTable.Get(391521014)]?.ToString() + StringTable.Get(391253513) + a[StringTable.Get(391505934)]?.ToString());
	}

	public override BindingTarget CreateTarget(Expression[] args, global::System.Type[] argTypes, IFieldLayout current) {
		// Null or empty args look up the empty name, the same as GetProperty.
		if (args == null || args.Length == 0) {
			return current.GetMetrics().GetLeftMargin().GetProperty();
		}
		return current.GetMetrics().GetLeftMargin().GetPropertyByName(args[0].ToString());
	}
}
