/// <summary>
/// Script-facing object built on ProxyBase2. When it defines its properties, it exposes the view
/// binding as a single data property and sets one symbol-keyed property, NameRegistry3.Builtin12,
/// to a fixed configurable string.
/// </summary>
internal sealed class EncodingFilterDescriptor : ProxyBase2
{
	private readonly ViewBinding binding;

	public EncodingFilterDescriptor(Context6 context, ContextState state, ViewBinding binding, ObjectPrototype prototype) : base(context, state)
	{
		this.prototype = prototype;
		this.binding = binding;
	}

	protected override void DefineProperties()
	{
		ArgumentList properties = new ArgumentList(2, false);
		properties[(CachedString)StringDecoder2.GetString(1580891039)] = new ValueDescriptor(binding, true, false, true);
		SetProperties(properties);
		ExportTable symbols = new ExportTable(1);
		symbols[NameRegistry3.Builtin12] = new ValueDescriptor((ScriptValue2)StringDecoder2.GetString(1579487733), BindingFlags2.Configurable);
		SetSymbols(symbols);
	}
}
