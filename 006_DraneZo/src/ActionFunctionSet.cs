internal sealed partial class ActionFunctionSet : BaseSetFunction {
	/// <summary>
	/// Keeps the target that RegisterMappings exposes under the prototype key. The library is
	/// stored in owner, which nothing in this class reads.
	/// </summary>
	public ActionFunctionSet(Context context, ExecutionAgent agent, ActionTarget target, FunctionLibrary2 library) : base(context, agent) {
		actionTarget = target;
		owner = library;
	}

	/// <summary>
	/// Builds the members that scripts can see: a writable prototype entry pointing at
	/// actionTarget, three native functions, and a fixed to-string tag in the symbol list. Each
	/// NativeFunction is bound to one of the methods below under the same string-table name it is
	/// registered with.
	/// </summary>
	protected override void RegisterMappings() {
		// Four entries are added below: the prototype and the three functions.
		BindingTable properties = new BindingTable(4, false);
		properties[FilterKey.Prototype] = new CellValue((Value)actionTarget, BindingMode.Writable);
		properties[(PropertyKey)StringTable.Get(620527542)] = new CellValue(
			(Value)new NativeFunction(GetContext(), StringTable.Get(620527542), new global::System.Func<Value, Value[], Value>(AddAction), 2, BindingMode.Fixed), BindingMode.Writable);
		properties[(PropertyKey)StringTable.Get(620527493)] = new CellValue((Value)new NativeFunction(GetContext(), StringTable.Get(620527493),
			new global::System.Func<Value, Value[], Value>(GetAction), 1, BindingMode.Fixed), BindingMode.Writable);
		properties[(PropertyKey)StringTable.Get(620527510)] = new CellValue(
			(Value)new NativeFunction(GetContext(), StringTable.Get(620527510), new global::System.Func<Value, Value[], Value>(RemoveAction), 0, BindingMode.Fixed),
			BindingMode.Writable);
		SetProperties(properties);
		AttributeList symbols = new AttributeList(1);
		symbols[AttributeKeys.ToStringTag] = new CellValue((Value)StringTable.Get(620527564), BindingMode.Fixed);
		SetSymbols(symbols);
	}

	/// <summary>
	/// Reads three arguments and checks them before anything changes. The name must match the
	/// expected type, and the trigger must not be the same value as the name. The callback must
	/// match the expected type or be nullish. Each failed check throws a type error through
	/// Logger3, so the host gets no ActionCall.
	/// </summary>
	Value AddAction(Value thisValue, Value[] arguments) {
		// A receiver that is not a PanelHost fails here, before any argument is read.
		PanelHost host     = GetPanelHost(thisValue);
		Value     name     = ArgumentHelper.GetArgument(arguments, 0);
		Value     trigger  = ArgumentHelper.GetArgument(arguments, 1);
		Value     callback = ArgumentHelper.GetArgument(arguments, 2);
		if (!Comparer.Matches(name, Globals.GetExpectedType()))
			Logger3.ThrowTypeError(Agent, StringTable.Get(620527480));
		if (Value.AreSame(name, trigger)) Logger3.ThrowTypeError(Agent, StringTable.Get(620527441));
		// A nullish callback passes this check, so an action can be stored with no callback. The
		// error message begins with the callback's own text.
		if (!Comparer.Matches(callback, Globals.GetExpectedType()) && !Comparer.IsNullish(callback))
			Logger3.ThrowTypeError(Agent, string.Concat(callback?.ToString(), StringTable.Get(620527372)));

		ActionCall call = new ActionCall(name, trigger, callback);
		host.AddAction(call);
		return Value.Undefined;
	}

	/// <summary>
	/// Only the name's type is checked. The result is whatever the host's FindAction returns for
	/// that name.
	/// </summary>
	Value GetAction(Value thisValue, Value[] arguments) {
		PanelHost host = GetPanelHost(thisValue);
		Value     name = ArgumentHelper.GetArgument(arguments, 0);
		if (!Comparer.Matches(name, Globals.GetExpectedType()))
			Logger3.ThrowTypeError(Agent, string.Concat(name?.ToString(), StringTable.Get(620527381)));
		return host.FindAction(name);
	}

	/// <summary>
	/// The receiver must be a PanelHost even though the removal goes through the static
	/// PanelHost.RemoveActions and not through that instance.
	/// </summary>
	Value RemoveAction(Value thisValue, Value[] arguments) {
		GetPanelHost(thisValue);
		Value element = ArgumentHelper.GetArgument(arguments, 0);
		// Both nullish values and ChildElement values are accepted. For a nullish argument the
		// as-cast below hands null to RemoveActions.
		if (!Comparer.IsNullish(element) && !(element is ChildElement))
			Logger3.ThrowTypeError(Agent, string.Concat(element?.ToString(), StringTable.Get(620526792)));

		PanelHost.RemoveActions(element as ChildElement);
		return Value.Undefined;
	}

	/// <summary>
	/// The callers use the result without a null check, so they rely on ThrowTypeError not
	/// returning.
	/// </summary>
	PanelHost GetPanelHost(Value value) {
		PanelHost host = value as PanelHost;
		if (host != null) return host;
		Logger3.ThrowTypeError(Agent, StringTable.Get(620526800));
		return null;
	}
}
