/// <summary>
/// Script function node whose call converts its first argument through NumberMath.asft. Its
/// constructor builds a TruthyPrototype that points back at this node; startBuffer holds
/// ValueFactory.erfc as configurable and endBuffer holds the prototype as all forbidden, and the
/// prototype must be set before endBuffer is built.
/// </summary>
internal sealed class ReportHost : BaseNode
{
	#region Type Fields
	private static readonly StringValue2 functionName;
	#endregion
	#region Instance Fields
	private TruthyPrototype prototype;
	#endregion
	#region Constructors & Destructors
	internal ReportHost(Context paramContext, ExecutionAgent paramAgent, ArrayFunctions paramArrayFunctions, FunctionLibrary2 paramFunctions)
		: base(paramContext, paramAgent, functionName)
	{
		owner = paramArrayFunctions;
		SetPrototype(new TruthyPrototype(paramContext, paramAgent, this, paramFunctions));

		startBuffer = new CellValue((Value)ValueFactory.erfc, BindingMode.Configurable);
		endBuffer = new CellValue(GetState(), BindingMode.AllForbidden);
	}

	static ReportHost()
	{
		functionName = new StringValue2(StringTable.foup(618876879));
	}
	#endregion
	#region Instance Methods
	internal TruthyPrototype GetState()
	{
		return prototype;
	}

	private void SetPrototype(TruthyPrototype paramPrototype)
	{
		prototype = paramPrototype;
	}

	public override Value InvokeFunction(Value paramThis, Value[] paramArguments)
	{
		// With no arguments, the result is false and NumberMath is not called. Otherwise only the
		// first argument is used.
		if (paramArguments.Length == 0)
		{
			return (Value)false;
		}
		return (Value)NumberMath.asft(paramArguments[0]);
	}

	public gwp __n05ccef9f0407376545883ac6(BoolResults paramResults)
	{
		gwp instance = new gwp(hkxo(), paramResults);
		// Each new gwp is given this node's prototype as its owner, so instances share it.
		instance.owner = GetState();
		return instance;
	}
	#endregion
}
