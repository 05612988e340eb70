internal sealed partial class FunctionLibrary : ScriptObject
{
	internal FunctionLibrary(Context context, ExecutionAgent agent, FunctionLibrary2 library) : base(context)
	{
		Host = agent;
		owner = library;
	}
	protected override void RegisterFunctions()
	{
		BindingTable functions = new BindingTable(14, false);
		functions[(PropertyKey)StringTable.Get(618869802)] = new CellValue((Value)new NativeFunction(GetEngine(), StringTable.Get(618869802), new System.Func<Value, Value[], Value>(Apply), 3, BindingMode.Configurable), true, false, true);
		functions[(PropertyKey)StringTable.Get(620519716)] = new CellValue((Value)new NativeFunction(GetEngine(), StringTable.Get(620519716), new System.Func<Value, Value[], Value>(Construct), 2, BindingMode.Configurable), true, false, true);
		functions[(PropertyKey)StringTable.Get(618863474)] = new CellValue((Value)new NativeFunction(GetEngine(), StringTable.Get(618863474), new System.Func<Value, Value[], Value>(DefineProperty), 3, BindingMode.Configurable), true, false, true);
		functions[(PropertyKey)StringTable.Get(620519837)] = new CellValue((Value)new NativeFunction(GetEngine(), StringTable.Get(620519837), new System.Func<Value, Value[], Value>(DeleteProperty), 2, BindingMode.Configurable), true, false, true);
		functions[(PropertyKey)StringTable.Get(619496749)] = new CellValue((Value)new NativeFunction(GetEngine(), StringTable.Get(619496749), new System.Func<Value, Value[], Value>(GetProperty), 2, BindingMode.Configurable), true, false, true);
		functions[(PropertyKey)StringTable.Get(620519778)] = new CellValue((Value)new NativeFunction(GetEngine(), StringTable.Get(620519778), new System.Func<Value, Value[], Value>(GetOwnPropertyDescriptor), 2, BindingMode.Configurable), true, false, true);
		functions[(PropertyKey)StringTable.Get(618863469)] = new CellValue((Value)new NativeFunction(GetEngine(), StringTable.Get(618863469), new System.Func<Value, Value[], Value>(GetPrototypeOf), 1, BindingMode.Configurable), true, false, true);
		functions[(PropertyKey)StringTable.Get(619371883)] = new CellValue((Value)new NativeFunction(GetEngine(), StringTable.Get(619371883), new System.Func<Value, Value[], Value>(Has), 2, BindingMode.Configurable), true, false, true);
		functions[(PropertyKey)StringTable.Get(620519818)] = new CellValue((Value)new NativeFunction(GetEngine(), StringTable.Get(620519818), new System.Func<Value, Value[], Value>(IsExtensible), 1, BindingMode.Configurable), true, false, true);
		functions[(PropertyKey)StringTable.Get(620519766)] = new CellValue((Value)new NativeFunction(GetEngine(), StringTable.Get(620519766), new System.Func<Value, Value[], Value>(OwnKeys), 1, BindingMode.Configurable), true, false, true);
		functions[(PropertyKey)StringTable.Get(620519842)] = new CellValue((Value)new NativeFunction(GetEngine(), StringTable.Get(620519842), new System.Func<Value, Value[], Value>(PreventExtensions), 1, BindingMode.Configurable), true, false, true);
		functions[(PropertyKey)StringTable.Get(619371877)] = new CellValue((Value)new NativeFunction(GetEngine(), StringTable.Get(619371877), new System.Func<Value, Value[], Value>(SetProperty), 3, BindingMode.Configurable), true, false, true);
		functions[(PropertyKey)StringTable.Get(620519745)] = new CellValue((Value)new NativeFunction(GetEngine(), StringTable.Get(620519745), new System.Func<Value, Value[], Value>(SetPrototypeOf), 2, BindingMode.Configurable), true, false, true);
		SetProperties(functions);
		AttributeList symbols = new AttributeList(1);
		symbols[AttributeKeys.ToStringTag] = new CellValue((Value)StringTable.Get(619314172), false, false, true);
		SetSymbols(symbols);
	}
	private Value Apply(Value thisValue, Value[] args)
	{
		Value target = ArgumentHelper.GetArgument(args, 0);
		Value thisArgument = ArgumentHelper.GetArgument(args, 1);
		Value argumentsList = ArgumentHelper.GetArgument(args, 2);
		if (!target.IsCallable())
		{
			Logger3.ThrowTypeError(Host, null);
		}
		Value[] arguments = ArrayFunctions.CreateArgumentList(Host, argumentsList, null);
		return ((ChildElement)(object)target).Invoke(thisArgument, arguments);
	}
	private Value Construct(Value thisValue, Value[] args)
	{
		ConstructorObject target = Value.AsConstructor(Globals, ArgumentHelper.GetArgument(args, 0));
		Value newTarget = ArgumentHelper.GetArgument(args, 2, args[0]);
		Value.AsConstructor(Globals, newTarget);
		Value[] arguments = ArrayFunctions.CreateArgumentList(Host, ArgumentHelper.GetArgument(args, 1), null);
		return target.Construct(arguments, newTarget);
	}
	private Value DefineProperty(Value thisValue, Value[] args)
	{
		ScriptObject target = ArgumentHelper.GetArgument(args, 0) as ScriptObject;
		if (target == null)
		{
			Logger3.ThrowTypeError(Host, StringTable.Get(620518611));
		}
		Value propertyKey = ArgumentHelper.GetArgument(args, 1);
		Value attributes = ArgumentHelper.GetArgument(args, 2);
		Value key = NumberMath.ToPropertyKey(propertyKey);
		CellValue descriptor = CellValue.ToPropertyDescriptor(Host, attributes);
		return (Value)target.OnEvaluate(key, descriptor);
	}
	private Value DeleteProperty(Value thisValue, Value[] args)
	{
		ScriptObject target = ArgumentHelper.GetArgument(args, 0) as ScriptObject;
		if (target == null)
		{
			Logger3.ThrowTypeError(Host, StringTable.Get(620518533));
		}
		Value key = NumberMath.ToPropertyKey(ArgumentHelper.GetArgument(args, 1));
		return target.Delete(key) ? BoolResults.True : BoolResults.False;
	}
	private Value Has(Value thisValue, Value[] args)
	{
		ScriptObject target = ArgumentHelper.GetArgument(args, 0) as ScriptObject;
		if (target == null)
		{
			Logger3.ThrowTypeError(Host, StringTable.Get(620518519));
		}
		Value key = NumberMath.ToPropertyKey(ArgumentHelper.GetArgument(args, 1));
		return target.HasProperty(key) ? BoolResults.True : BoolResults.False;
	}
	private Value SetProperty(Value thisValue, Value[] args)
	{
		Value target = ArgumentHelper.GetArgument(args, 0);
		Value key = NumberMath.ToPropertyKey(ArgumentHelper.GetArgument(args, 1));
		Value value = ArgumentHelper.GetArgument(args, 2);
		Value receiver = ArgumentHelper.GetArgument(args, 3, target);
		ScriptObject targetObject = target as ScriptObject;
		if (targetObject == null)
		{
			Logger3.ThrowTypeError(Host, StringTable.Get(620518446));
		}
		return (Value)targetObject.Set(key, value, receiver);
	}
	private Value GetProperty(Value thisValue, Value[] args)
	{
		Value target = ArgumentHelper.GetArgument(args, 0);
		ScriptObject targetObject = target as ScriptObject;
		if (targetObject == null)
		{
			Logger3.ThrowTypeError(Host, StringTable.Get(620518405));
		}
		Value receiver = ArgumentHelper.GetArgument(args, 2, target);
		Value key = NumberMath.ToPropertyKey(ArgumentHelper.GetArgument(args, 1));
		return targetObject.Get(key, receiver);
	}
	private Value GetOwnPropertyDescriptor(Value thisValue, Value[] args)
	{
		if (!Comparer.IsObject(ArgumentHelper.GetArgument(args, 0)))
		{
			Logger3.ThrowTypeError(Host, StringTable.Get(620518908));
		}
		return Host.GetRealm().GetObjectConstructor().GetOwnPropertyDescriptor(Value.Undefined, args);
	}
	private Value OwnKeys(Value thisValue, Value[] args)
	{
		ScriptObject target = ArgumentHelper.GetArgument(args, 0) as ScriptObject;
		if (target == null)
		{
			Logger3.ThrowTypeError(Host, StringTable.Get(620518405));
		}
		System.Collections.Generic.List<Value> keys = target.GetOwnPropertyKeys(KeyFilter.String | KeyFilter.Symbol);
		return Host.GetRealm().GetArrayConstructor().CreateArrayFrom<Value>(keys);
	}
	private Value IsExtensible(Value thisValue, Value[] args)
	{
		ScriptObject target = ArgumentHelper.GetArgument(args, 0) as ScriptObject;
		if (target == null)
		{
			Logger3.ThrowTypeError(Host, StringTable.Get(620518840));
		}
		return (Value)target.IsExtensible();
	}
	private Value PreventExtensions(Value thisValue, Value[] args)
	{
		ScriptObject target = ArgumentHelper.GetArgument(args, 0) as ScriptObject;
		if (target == null)
		{
			Logger3.ThrowTypeError(Host, StringTable.Get(620518760));
		}
		return (Value)target.PreventExtensions();
	}
	private Value GetPrototypeOf(Value thisValue, Value[] args)
	{
		if (!Comparer.IsObject(ArgumentHelper.GetArgument(args, 0)))
		{
			Logger3.ThrowTypeError(Host, StringTable.Get(620518749));
		}
		return Host.GetRealm().GetObjectConstructor().GetPrototypeOf(Value.Undefined, args);
	}
	private Value SetPrototypeOf(Value thisValue, Value[] args)
	{
		ScriptObject target = ArgumentHelper.GetArgument(args, 0) as ScriptObject;
		if (target == null)
		{
			Logger3.ThrowTypeError(Host, StringTable.Get(620518671));
		}
		Value prototype = ArgumentHelper.GetArgument(args, 1);
		if (!Comparer.IsObject(prototype) && !Comparer.IsNull(prototype))
		{
			Logger3.ThrowTypeError(Host, string.Format(StringTable.Get(620516823), prototype));
		}
		return (Value)target.SetPrototypeOf(prototype);
	}
}
internal sealed partial class PrimaryCatalog : BaseFieldMapping
{
	static PrimaryCatalog() => elementType = typeof(CatalogEntry);
	public override void RegisterPrimaryEntries()
	{
		RegisterMember(StringTable.Get(619633917), BindingKind.ReadWrite);
		RegisterMember(StringTable.Get(619431210), BindingKind.ReadWrite);
		RegisterMember(StringTable.Get(618910524), BindingKind.ReadWrite);
	}
	public override System.Type ElementType()
	{
		return elementType;
	}
	protected override System.Type UnderlyingType()
	{
		return ObjectPrototype2.ObjectType;
	}
}
internal sealed partial class ExtendedCatalog : AccessorBase
{
	static ExtendedCatalog() => elementType = typeof(ExtendedEntry);
	public override void RegisterExtendedEntries()
	{
		RegisterMember(StringTable.Get(620724619), BindingKind.ReadWrite);
		RegisterMember(StringTable.Get(619431210), BindingKind.ReadWrite);
		RegisterMember(StringTable.Get(618910524), BindingKind.ReadWrite);
		RegisterMember(StringTable.Get(619642690), BindingKind.ReadWrite);
	}
	public override System.Type ElementType()
	{
		return elementType;
	}
	protected override System.Type UnderlyingType()
	{
		return ObjectPrototype2.ObjectType;
	}
	protected override Attribute DispatchNamedMember(string name, Attribute instance, Attribute[] args)
	{
		ExtendedEntry entry = (ExtendedEntry)instance.GetTarget();
		if (name == StringTable.Get(620724635) || name == StringTable.Get(619063176))
		{
			return WrapNumber(entry.GetNumber());
		}
		if (name == StringTable.Get(620724591) || name == StringTable.Get(619063192))
		{
			entry.SetNumber(args[0].ToNumber());
			return base.DispatchNamedMember(name, instance, args);
		}
		if (name == StringTable.Get(620724595))
		{
			return WrapString(entry.GetFirstText());
		}
		if (name == StringTable.Get(620724545))
		{
			entry.SetFirstText(args[0].ToString());
			return base.DispatchNamedMember(name, instance, args);
		}
		if (name == StringTable.Get(620724575))
		{
			return WrapString(entry.GetSecondText());
		}
		if (name == StringTable.Get(620724513))
		{
			entry.SetSecondText(args[0].ToString());
			return base.DispatchNamedMember(name, instance, args);
		}
		throw new ProxyException(StringTable.Get(620724531));
	}
}
internal sealed partial class ModuleBinder : BaseNode
{
	public ModuleBinder(Context context, ExecutionAgent agent, ArrayFunctions functions, FunctionLibrary2 library) : base(context, agent, DefaultSchema)
	{
		owner = functions;
		SetWorkspace(new DefinitionBuilder(context, agent, this, library));
		PrimaryBinding = new CellValue((Value)ValueFactory.Zero, BindingMode.Configurable);
		SecondaryBinding = new CellValue((Value)GetWorkspace(), BindingMode.AllForbidden);
	}
	static ModuleBinder() => DefaultSchema = new StringValue2(StringTable.Get(620525857));
	internal DefinitionBuilder GetWorkspace()
	{
		return workspace;
	}
	private void SetWorkspace(DefinitionBuilder value)
	{
		workspace = value;
	}
}
