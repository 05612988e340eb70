/// <summary>
/// Script node that links itself to an ArrayFunctions owner and builds a CommandRegistration that
/// points back at this node. Its constructor fills startBuffer with the value 1, marked
/// configurable, and endBuffer with that registration, marked all forbidden.
/// </summary>
internal sealed class ElementHost : BaseNode
{
	#region Type Fields
	private static readonly StringValue2 functionName;
	#endregion
	#region Instance Fields
	private CommandRegistration commandRegistration;
	#endregion
	#region Constructors & Destructors
	internal ElementHost(Context paramContext, ExecutionAgent paramAgent, ArrayFunctions paramArrayFunctions, FunctionLibrary2 paramFunctions)
		: base(paramContext, paramAgent, functionName)
	{
		owner = paramArrayFunctions;
		// This must run before endBuffer is built, because GetCommandRegistration would otherwise
		// hand it null.
		SetCommandRegistration(new CommandRegistration(paramContext, paramAgent, this, paramFunctions));

		startBuffer = new CellValue((Value)1, BindingMode.Configurable);
		endBuffer = new CellValue(GetCommandRegistration(), BindingMode.AllForbidden);
	}

	static ElementHost()
	{
		// The static constructor runs before the first instance is created, so functionName is
		// already set when the base constructor receives it.
		functionName = new StringValue2(StringTable.foup(620525619));
	}
	#endregion
	#region Instance Methods
	private CommandRegistration GetCommandRegistration()
	{
		return commandRegistration;
	}

	private void SetCommandRegistration(CommandRegistration paramRegistration)
	{
		commandRegistration = paramRegistration;
	}
	#endregion
}
