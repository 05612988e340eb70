internal sealed partial class ConversionFunctions : BaseNode
{
	internal ConversionFunctions(Context context, ExecutionAgent content, ArrayFunctions parent, FunctionLibrary2 env)
		: base(context, content, Kind)
	{
		// The prototype is created with this node as one of its arguments. endBuffer must be built
		// after SetProvider, because it wraps the value that GetProvider returns. startBuffer is
		// configurable and endBuffer is read-only.
		this.owner = parent;
		SetProvider(new ObjectPrototype(context, content, this, env));
		this.startBuffer = new CellValue((Value)ValueFactory.erfb, BindingMode.Configurable);
		this.endBuffer = new CellValue((Value)this.GetProvider(), BindingMode.ReadOnly);
	}

	static ConversionFunctions()
	{
		// Kind is set once for the type, before any constructor passes it to the base class.
		Kind = new StringValue2(StringTable.foup(619612657));
	}

	internal ObjectPrototype GetProvider()
	{
		return provider;
	}

	private void SetProvider(ObjectPrototype v)
	{
		provider = v;
	}

	protected override void RegisterFunctions()
	{
		// The capacity of 15 equals the entries added below: two one-argument methods bound as
		// Method, and thirteen read-only AttributeKeys values. hkxx installs the finished table.
		BindingTable table = new BindingTable(15, false);
		table[(PropertyKey)StringTable.foup(619534970)] = new CellValue(new NativeFunction(hkxo(), StringTable.foup(619534970), GetOrRegister, 1, BindingMode.Configurable), BindingMode.Method);
		table[(PropertyKey)StringTable.foup(620512028)] = new CellValue(new NativeFunction(hkxo(), StringTable.foup(620512028), FindRegistered, 1, BindingMode.Configurable), BindingMode.Method);
		table[(PropertyKey)StringTable.foup(620511465)] = new CellValue((Value)AttributeKeys.edcm, BindingMode.ReadOnly);
		table[(PropertyKey)StringTable.foup(620511483)] = new CellValue((Value)AttributeKeys.edcn, BindingMode.ReadOnly);
		table[(PropertyKey)StringTable.foup(620530507)] = new CellValue((Value)AttributeKeys.edco, BindingMode.ReadOnly);
		table[(PropertyKey)StringTable.foup(619042252)] = new CellValue((Value)AttributeKeys.edcp, BindingMode.ReadOnly);
		table[(PropertyKey)StringTable.foup(620512281)] = new CellValue((Value)AttributeKeys.edcq, BindingMode.ReadOnly);
		table[(PropertyKey)StringTable.foup(619375401)] = new CellValue((Value)AttributeKeys.edcr, BindingMode.ReadOnly);
		table[(PropertyKey)StringTable.foup(619371230)] = new CellValue((Value)AttributeKeys.edcs, BindingMode.ReadOnly);
		table[(PropertyKey)StringTable.foup(620511428)] = new CellValue((Value)AttributeKeys.edct, BindingMode.ReadOnly);
		table[(PropertyKey)StringTable.foup(618862746)] = new CellValue((Value)AttributeKeys.edcu, BindingMode.ReadOnly);
		table[(PropertyKey)StringTable.foup(620511442)] = new CellValue((Value)AttributeKeys.edcv, BindingMode.ReadOnly);
		table[(PropertyKey)StringTable.foup(620511396)] = new CellValue((Value)AttributeKeys.edcw, BindingMode.ReadOnly);
		table[(PropertyKey)StringTable.foup(620511414)] = new CellValue((Value)AttributeKeys.edcx, BindingMode.ReadOnly);
		table[(PropertyKey)StringTable.foup(620511384)] = new CellValue((Value)AttributeKeys.edcl, BindingMode.ReadOnly);
		hkxx(table);
	}

	override public Value Invoke(Value e, Value[] args)
	{
		// Only the first argument is used. When Comparer.cswi holds for it, Value.fxtt goes to
		// AttributeKeys.eddb; otherwise NumberMath.asha's result of the argument does.
		Value p0 = ArgumentHelper.eyqe(args, 0);
		return AttributeKeys.eddb(Comparer.cswi(p0) ? Value.fxtt : NumberMath.asha(p0));
	}

	private Value GetOrRegister(Value e, Value[] args)
	{
		// The argument is turned into a key and looked up in the shared Globals registry. On a
		// miss, a new entry is built and stored, so a later call with the same key gets back that
		// stored entry instead of a new one.
		StringValue2 key = NumberMath.asha(ArgumentHelper.eyqe(args, 0));
		ObjectValue entry;
		if (!Globals.bdxt().edcz(key, out entry))
		{
			entry = AttributeKeys.eddb(key);
			Globals.bdxt().edda(entry);
		}

		return entry;
	}

	private Value FindRegistered(Value e, Value[] args)
	{
		// A first argument that is not an ObjectValue gives null here and is reported through
		// Logger3.ecmp.
		ObjectValue entry = ArgumentHelper.eyqe(args, 0) as ObjectValue;
		if (entry == null)
		{
			Logger3.ecmp(hmmo, null);
		}

		ObjectValue registered;
		// The lookup uses the entry's djgo field as the key. On a hit, the stored entry's djgo is
		// returned; on a miss, Value.fxtt.
		if (Globals.bdxt().edcz(entry.djgo, out registered))
		{
			return registered.djgo;
		}

		return Value.fxtt;
	}

	override public dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd EvaluateWithTarget(Value[] initargs, Value self)
	{
		// Calling this node as a constructor only reports through Logger3.ecmp and returns null.
		Logger3.ecmp(hmmo, StringTable.foup(620511340));
		return null;
	}

	public NodeHolder CreateHolder(ObjectValue entry)
	{
		// Each holder pairs the given entry with this node's shared prototype.
		return new NodeHolder(hkxo(), this.GetProvider(), entry);
	}
}
