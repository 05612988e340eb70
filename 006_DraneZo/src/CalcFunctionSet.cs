internal sealed partial class CalcFunctionSet : ScriptObject {
	/// <summary>
	/// Stores the source that RegisterMappings exposes as a fixed property, and keeps the target in
	/// owner.
	/// </summary>
	internal CalcFunctionSet(Context context, ElementBinding source, TargetNode target) : base(context) {
		primarySource = source;
		owner = target;
	}

	/// <summary>
	/// Exposes primarySource as a fixed property and three native functions in method mode, plus a
	/// fixed to-string tag.
	/// </summary>
	protected override void RegisterMappings() {
		BindingTable properties = new BindingTable(4, false);
		properties[(PropertyKey)StringTable.Get(618869798)] = new CellValue((Value)primarySource, BindingMode.Fixed);
		properties[(PropertyKey)StringTable.Get(619599189)] = new CellValue(
			(Value)new NativeFunction(GetContext(), StringTable.Get(619599189), new global::System.Func<Value, Value[], Value>(CreateObject), 1, BindingMode.Fixed), BindingMode.Method);
		properties[(PropertyKey)StringTable.Get(619496879)] = new CellValue((Value)new NativeFunction(GetContext(), StringTable.Get(619496879),
			new global::System.Func<Value, Value[], Value>(EvaluateInput), 1, BindingMode.Fixed), BindingMode.Method);
		properties[(PropertyKey)StringTable.Get(618867452)] = new CellValue(
			(Value)new NativeFunction(GetContext(), StringTable.Get(618867452), new global::System.Func<Value, Value[], Value>(EvaluateOutput), 1, BindingMode.Fixed),
			BindingMode.Method);
		SetProperties(properties);
		AttributeList symbols = new AttributeList(1);
		symbols[AttributeKeys.ToStringTag] = new CellValue((Value)StringTable.Get(620705504), BindingMode.Fixed);
		SetSymbols(symbols);
	}

	/// <summary>
	/// Hands the first argument to the source's CreateObject, with an explicit null default when
	/// that argument is missing. The evaluate methods below use the plain GetArgument overload
	/// instead.
	/// </summary>
	ScriptObject CreateObject(Value thisValue, Value[] arguments) {
		DataNodeSource source   = GetSource(thisValue);
		Value          argument = ArgumentHelper.GetArgument(arguments, 0, (Value)null);
		return source.CreateObject(argument, null);
	}

	Value EvaluateInput(Value thisValue, Value[] arguments) {
		DataNodeSource source   = GetSource(thisValue);
		Value          argument = ArgumentHelper.GetArgument(arguments, 0);
		// Input and output evaluation differ only in the ArgumentKind stored in the cell. In both,
		// the flags and the second argument to Evaluate are null.
		ArgumentCell   cell     = new ArgumentCell(ArgumentKind.Input, argument, (ArgumentFlags)null);
		return source.Evaluate(cell, null);
	}

	Value EvaluateOutput(Value thisValue, Value[] arguments) {
		DataNodeSource source   = GetSource(thisValue);
		Value          argument = ArgumentHelper.GetArgument(arguments, 0);
		ArgumentCell   cell     = new ArgumentCell(ArgumentKind.Output, argument, (ArgumentFlags)null);
		return source.Evaluate(cell, null);
	}

	/// <summary>
	/// When the receiver is not a DataNodeSource, this helper fetches the agent from Globals and
	/// raises a type error with a fixed message.
	/// </summary>
	DataNodeSource GetSource(Value value) {
		DataNodeSource source = value as DataNodeSource;
		if (source == null) {
			ExecutionAgent agent   = Globals.GetAgent();
			string         message = StringTable.Get(620526409);
			Logger3.ThrowTypeError(agent, message);
		}

		return source;
	}
}
