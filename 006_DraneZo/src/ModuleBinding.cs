internal sealed partial class ModuleBinding : BaseNode
{
	static ModuleBinding()
	{
		// Built once here and shared by every instance as the definitions passed to the base
		// constructor.
		definitions = new StringValue2(StringTable.Get(620525569));
	}

	internal ModuleBinding(Context context, ExecutionAgent agent, ArrayFunctions functions, FunctionLibrary2 library) : base(context, agent, definitions)
	{
		host = functions;
		// The binding must be set before secondarySlot is created, because that slot captures
		// GetBinding(), which would still be null otherwise.
		SetBinding(new ArrayPrototype(context, agent, this, library));
		// The primary slot starts at 0 and is configurable, while the slot holding the binding has
		// every change forbidden.
		primarySlot = new CellValue((Value)0, BindingMode.Configurable);
		secondarySlot = new CellValue(GetBinding(), BindingMode.AllForbidden);
	}

	private ArrayPrototype GetBinding()
	{
		return binding;
	}

	private void SetBinding(ArrayPrototype value)
	{
		binding = value;
	}

	private static ScriptObject GetBindingOf(Frame frame)
	{
		return frame.GetModuleBinding().GetBinding();
	}

	private static ModuleInstance CreateInstance(Context context, ExecutionAgent agent, object state)
	{
		// The state argument is ignored; each call creates a new ModuleInstance for the context.
		return new ModuleInstance(context);
	}
}
