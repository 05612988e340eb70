/// <summary>
/// Builds a function object that creates an EncodingFilterDescriptor linked back to itself and
/// publishes it as a fully forbidden prototype property, with a configurable length of zero and the
/// given function prototype as base.
/// </summary>
internal sealed class ViewBinding : FunctionBase2
{
	public ViewBinding(Context6 context, ContextState state, FunctionPrototype functionPrototype, ObjectPrototype objectPrototype)
		: base(context, state, ViewBinding.nameText)
	{
		this.basePrototype = functionPrototype;
		// The descriptor is created before the prototype property that reads it back.
		this.SetView(new EncodingFilterDescriptor(context, state, this, objectPrototype));
		this.lengthDescriptor = new ValueDescriptor(CachedNumber.Zero, BindingFlags2.Configurable);
		this.prototypeDescriptor = new ValueDescriptor(this.GetView(), BindingFlags2.AllForbidden);
	}

	internal EncodingFilterDescriptor GetView()
	{
		EncodingFilterDescriptor result = this.view;
		return result;
	}

	private void SetView(EncodingFilterDescriptor value)
	{
		this.view = value;
	}

	private static InternedText nameText = new InternedText(StringDecoder2.DecodeString(1579485735));

	private EncodingFilterDescriptor view;
}
