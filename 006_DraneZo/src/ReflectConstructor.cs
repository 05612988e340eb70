internal sealed partial class ReflectConstructor : BaseNode
{
	internal ReflectConstructor(Context context, ExecutionAgent agent, FunctionInvoker invoker)
		: base(context, agent, classKey)
	{
		owner = invoker;
		// SetInstance must come before the endBuffer line, which wraps GetInstance(); the
		// descriptor is built from the invoker's host.
		SetInstance(new ValueBindingDescriptor(context, agent, this, invoker.GetHost()));
		startBuffer = new CellValue(ValueFactory.erfd, BindingMode.Configurable);
		endBuffer = new CellValue(GetInstance(), BindingMode.AllForbidden);
	}

	static ReflectConstructor()
	{
		classKey = new StringValue2(StringTable.foup(620531049));
	}

	internal ValueBindingDescriptor GetInstance()
	{
		return reflectInstance;
	}

	private void SetInstance(ValueBindingDescriptor instance)
	{
		reflectInstance = instance;
	}

	public override Value Invoke(Value thisObject, params Value[] arguments)
	{
		// thisObject is ignored here, and the constructor itself is passed as the new target.
		return __n05ccef9f0407376545883ac6(arguments, this);
	}
}
