internal sealed partial class ProxyConstructor : BaseNode
{
	public ProxyConstructor(Context context, ExecutionAgent agent, ReportRenderer renderer)
		: base(context, agent, classKey)
	{
		// The RowFilterRule must be stored before endBuffer is built, because endBuffer wraps
		// whatever GetFunctionInstance returns at that point.
		SetFunctionInstance(new RowFilterRule(context, agent, this, renderer.GetFormatter()));
		owner = renderer;
		endBuffer = new CellValue(GetFunctionInstance(), BindingMode.AllForbidden);
		startBuffer = new CellValue(ValueFactory.erfc, BindingMode.Configurable);
	}

	static ProxyConstructor()
	{
		// The static constructor runs before the first instance is built, so classKey is already
		// set when the instance constructor passes it to base.
		classKey = new StringValue2(StringTable.foup(620525499));
	}

	internal RowFilterRule GetFunctionInstance()
	{
		return functionInstance;
	}

	private void SetFunctionInstance(RowFilterRule instance)
	{
		functionInstance = instance;
	}

	public override Value Invoke(Value thisObject, params Value[] arguments)
	{
		// thisObject is forwarded as the new target, and construction goes through hmnh with
		// FunctionKind.Async.
		return __n05ccef9f0407376545883ac6(arguments, thisObject);
	}

	public override dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd __n05ccef9f0407376545883ac6(Value[] arguments, Value newTarget)
	{
		return hmnh(this, newTarget, FunctionKind.Async, arguments);
	}
}
