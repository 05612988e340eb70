/// <summary>
/// Builds a function object that creates a StatusFilterBuilder, linked back to itself, and
/// publishes it as a prototype property with every attribute forbidden, next to a configurable
/// length of zero; the given function prototype becomes its base prototype. SettingsHolder wraps an
/// enumerable source and keeps the given BindingHost.
/// </summary>
internal sealed class GridBinding : FunctionBase2
{
	public GridBinding(Context6 context, ContextState state, FunctionPrototype functionPrototype, ObjectPrototype objectPrototype)
		: base(context, state, GridBinding.nameText)
	{
		this.basePrototype = functionPrototype;
		this.SetGrid(new StatusFilterBuilder(context, state, this, objectPrototype));
		this.lengthDescriptor = new ValueDescriptor(CachedNumber.Zero, BindingFlags2.Configurable);
		this.prototypeDescriptor = new ValueDescriptor(this.GetGrid(), BindingFlags2.AllForbidden);
	}

	internal StatusFilterBuilder GetGrid()
	{
		StatusFilterBuilder result = this.grid;
		return result;
	}

	private void SetGrid(StatusFilterBuilder value)
	{
		this.grid = value;
	}

	private static InternedText nameText = new InternedText(StringDecoder2.DecodeString(1579485238));

	private StatusFilterBuilder grid;
}

internal sealed class SettingsHolder : ContentVisitorWrapper
{
	public SettingsHolder(EnumerableSourceBase source, BindingHost bindingHost)
		: base(source)
	{
		this.bindingHost = bindingHost;
	}

	private BindingHost bindingHost;
}
