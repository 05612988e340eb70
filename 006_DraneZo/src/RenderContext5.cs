internal sealed partial class RenderContext5 : BindingResult2, IResolverWrapper, IRequestResolver
{
	private ValueDescriptor valueDescriptor;

	private readonly NodeDefinition definition;

	public RenderContext5(NodeDefinition definition, ValueDescriptor descriptor, Context6 context)
		: base(context, context.GetRealm(), new InternedText(definition.Name()))
	{
		valueDescriptor = descriptor;
		this.definition = definition;
	}

	/// <summary>
	/// Marks this object initialized and gives it a new resolver as its prototype; that resolver is
	/// itself chained to the global object prototype. The resolver is also stored in a writable own
	/// property.
	/// </summary>
	public void RenderPage()
	{
		SetInitialized(value: true);
		ObjectTreeBuilder.NodeBindingResolver resolver = new ObjectTreeBuilder.NodeBindingResolver(GetContext());
		resolver.SetInitialized(value: true);
		resolver.SetPrototype(GetContext().GetRealm().GetGlobalScope().GetObjectType().GetPrototype());
		SetPrototype(resolver);
		DefineOwnProperty(StringDecoder2.GetString(1580461430), new ValueDescriptor(resolver, BindingFlags2.Writable));
	}

	/// <summary>
	/// Ignores thisValue and evaluates the arguments with the realm's undefined value.
	/// </summary>
	public override ScriptValue2 Resolve(ScriptValue2 thisValue, ScriptValue2[] arguments)
	{
		return Evaluate(arguments, GetContext().GetRealm().GetUndefined());
	}

	/// <summary>
	/// The node shares this object's current prototype, which is the resolver only after RenderPage
	/// has run.
	/// </summary>
	public ArrayObject CreateNode(object source)
	{
		PropertyNode node = new PropertyNode(GetContext(), source);
		node.SetPrototype(GetPrototype());
		node.SetInitialized(value: true);
		return node;
	}
}
