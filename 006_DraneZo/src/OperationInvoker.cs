internal sealed partial class OperationInvoker : FunctionBase2
{
	/// <summary>
	/// The base gets the static name cowh, not any constructor argument. The runner is built from
	/// the binding's panel and is set before esxm is made, because esxm reads it back through
	/// GetRunner; esxn holds the value one.
	/// </summary>
	public OperationInvoker(Context6 context, ContextState state, OverlayBinding binding)
		: base(context, state, cowh)
	{
		SetRunner(new EvwgOptionsBuilder(context, state, this, binding.GetPanel()));
		
		fkmh = binding;
		
		esxm = new ValueDescriptor((ScriptValue2)GetRunner(), BindingFlags2.PrototypeSlot);
		
		esxn = new ValueDescriptor((ScriptValue2)CachedNumber.One, BindingFlags2.LengthSlot);
		
		return;
	}
	
	static OperationInvoker()
	{
		cowh = new InternedText(StringDecoder2.GetString(1579498042));
		return;
	}
	
	internal EvwgOptionsBuilder GetRunner()
	{
		EvwgOptionsBuilder b = this.runner;
		
		return b;
	}
	
	private void SetRunner(EvwgOptionsBuilder value)
	{
		runner = value;
		return;
	}
	
	/// <summary>
	/// Forwards to Evaluate, with the arguments and this value put into that method's order.
	/// </summary>
	public override ScriptValue2 ReportError(ScriptValue2 thisValue, ScriptValue2[] arguments)
	{
		ArrayObject result = this.Evaluate(arguments, thisValue);
		
		return result;
	}
	
	public override ArrayObject Evaluate(ScriptValue2[] arguments, ScriptValue2 thisValue)
	{
		BindingResult2 result = esyn(this, thisValue, FunctionKind.Async, arguments);
		
		return result;
	}
}
