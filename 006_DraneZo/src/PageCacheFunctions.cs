/*
 * Registers a table of native functions that inspect and reshape script objects: copying
 * enumerable entries, listing keys, values and pairs, reading and defining cell descriptors,
 * reading or replacing an object's parent, and sealing, freezing or blocking growth. Most
 * functions first turn their first argument into an object with NumberMath.ToObject, read own keys
 * through GetOwnKeys with string and symbol filters, and report failures through Logger3.Fail.
 * Execute converts a supplied non-null argument to an object and otherwise builds one through
 * CreateFrom. The constructor creates the FunctionLibrary2 this node owns, and the nested
 * ValueSetter writes entries into the table built from an iterable.
 */
using System.Collections.Generic;

internal sealed class PageCacheFunctions : BaseNode
{
	/// <summary>
	/// Built once in the static constructor and passed to the base constructor, so every instance
	/// shares the same schema value.
	/// </summary>
	private static readonly StringValue2 CacheSchema;
	/// <summary>
	/// Assigned only in the constructor through SetOwnerPage and read back through GetOwnerPage.
	/// </summary>
	private FunctionLibrary2 ownerPage;

	static PageCacheFunctions()
	{
		CacheSchema = new StringValue2(StringTable.Get(619622396));
	}

	internal PageCacheFunctions(Context context, ExecutionAgent agent) 
		: base(context, agent, CacheSchema)
	{
		SetOwnerPage(new FunctionLibrary2(context, agent, this));
		startBuffer = CellValue.Presets.Locked;
		// The library must already be stored here, because this locked cell wraps the instance
		// that GetOwnerPage returns.
		endBuffer = new CellValue(GetOwnerPage(), BindingMode.Locked);
	}
	internal FunctionLibrary2 GetOwnerPage()
	{
		return ownerPage;
	}
	private void SetOwnerPage(FunctionLibrary2 page)
	{
		ownerPage = page;
	}
	protected override void RegisterFunctions()
	{
		// The owner comes from the frame's base function prototype and is set before any binding
		// is built.
		owner = Agent.GetFrame().GetBaseFunctions().GetPrototype();
		// Every entry wraps a method in a NativeFunction registered under the same string as its
		// key; the outer cell is always ConfigurableWritable, while the function's own mode is
		// either Configurable or Locked.
		BindingTable map = new BindingTable(16, false);
		map[StringTable.Get(619371174)] = new CellValue(new NativeFunction(GetScope(), StringTable.Get(619371174), 
		CopyProperties, 2, BindingMode.Configurable), BindingMode.ConfigurableWritable);
		map[StringTable.Get(620530236)] = new CellValue(new NativeFunction(GetScope(),StringTable.Get(620530236),  
		GetPairs, 1, BindingMode.Configurable), BindingMode.ConfigurableWritable);
		map[StringTable.Get(620516504)] = new CellValue(new NativeFunction(GetScope(), StringTable.Get(620516504), 
		BuildFromPairs, 1, BindingMode.Configurable), BindingMode.ConfigurableWritable);
		map[StringTable.Get(618863469)] = new CellValue(new NativeFunction(GetScope(), StringTable.Get(618863469), 
		TryGetPageLink, 1, BindingMode.Locked), BindingMode.ConfigurableWritable);
		map[StringTable.Get(620519778)] = new CellValue(new NativeFunction(GetScope(), StringTable.Get(620519778), 
		ComputeFieldValue, 2, BindingMode.Configurable), BindingMode.ConfigurableWritable);
		// Builds a fresh table that maps each own string and symbol key of the argument to its
		// descriptor object.
		map[StringTable.Get(620516458)] = new CellValue(new NativeFunction(GetScope(), StringTable.Get(620516458), delegate(Value thisValue, Value[] args)
		{
			ScriptObject source = NumberMath.ToObject(Agent,ArgumentHelper.GetArgument(args,0));
			List<Value> keys = source.GetOwnKeys(KeyFilter.String |KeyFilter.Symbol);
			ScriptObject result = Agent.GetFrame().GetPageCache().CreatePageTable(0);
			foreach (Value key_0 in keys)
			{
				CellValue value = source.GetOwnCell(key_0);
				Value descriptor = CellValue.ToObject(GetScope(), value, false);
				// Keys whose cell converts to Undefined get no entry, so the result can have fewer
				// keys than the source.
				if (descriptor != Value.Undefined)
				{
					result.AddValue(key_0, descriptor);
				}
			}
			return result;
		}, 1, BindingMode.Configurable), BindingMode.ConfigurableWritable);
		map[StringTable.Get(620516426)] = new CellValue(new NativeFunction(GetScope(), StringTable.Get(620516426),
		GetNameKeys, 1, BindingMode.Locked), BindingMode.ConfigurableWritable);
		map[StringTable.Get(620516436)] = new CellValue(new NativeFunction(GetScope(), StringTable.Get(620516436), 
		GetSymbolKeys, 1, BindingMode.Configurable), BindingMode.ConfigurableWritable);
		map[StringTable.Get(620521757)] = new CellValue(new NativeFunction(GetScope(), StringTable.Get(620521757), 
		GroupEntries, 2, BindingMode.Configurable), BindingMode.ConfigurableWritable);
		map[StringTable.Get(620516400)] = new CellValue(new NativeFunction(GetScope(), StringTable.Get(620516400),
		CreateWithParent, 2, BindingMode.Locked), BindingMode.ConfigurableWritable);
		map[StringTable.Get(618863474)] = new CellValue(new NativeFunction(GetScope(), StringTable.Get(618863474), 
		DefineOne, 3, BindingMode.Locked), BindingMode.ConfigurableWritable);
		map[StringTable.Get(620516365)] = new CellValue(new NativeFunction(GetScope(), StringTable.Get(620516365),
		DefineMany, 2, BindingMode.Locked), BindingMode.ConfigurableWritable);
		map[StringTable.Get(619703752)] = new CellValue(new NativeFunction(GetScope(), StringTable.Get(619703752),
		IsSameValue, 2, BindingMode.Configurable), BindingMode.ConfigurableWritable);
		map[StringTable.Get(620516372)] = new CellValue(new NativeFunction(GetScope(), StringTable.Get(620516372), 
		SealObject, 1, BindingMode.Configurable), BindingMode.ConfigurableWritable);
		map[StringTable.Get(620516847)] = new CellValue(new NativeFunction(GetScope(), StringTable.Get(620516847), 
		FreezeObject, 1, BindingMode.Locked), BindingMode.ConfigurableWritable);
		map[StringTable.Get(620519842)] = new CellValue(new NativeFunction(GetScope(), StringTable.Get(620519842), 
		BlockGrowth, 1, BindingMode.Locked), BindingMode.ConfigurableWritable);
		map[StringTable.Get(620516860)] = new CellValue(new NativeFunction(GetScope(), StringTable.Get(620516860), 
		IsSealed, 1, BindingMode.Locked), BindingMode.ConfigurableWritable);
		map[StringTable.Get(620516811)] = new CellValue(new NativeFunction(GetScope(), StringTable.Get(620516811),
		IsFrozen, 1, BindingMode.Locked), BindingMode.ConfigurableWritable);
		map[StringTable.Get(620519818)] = new CellValue(new NativeFunction(GetScope(), StringTable.Get(620519818), 
		CanGrow, 1, BindingMode.Locked), BindingMode.ConfigurableWritable);
		map[StringTable.Get(619255765)] = new CellValue(new NativeFunction(GetScope(), StringTable.Get(619255765), 
		GetKeys, 1, BindingMode.Configurable), BindingMode.ConfigurableWritable);
		map[StringTable.Get(619421632)] = new CellValue(new NativeFunction(GetScope(), StringTable.Get(619421632), 
		GetValues, 1, BindingMode.Configurable), BindingMode.ConfigurableWritable);
		map[StringTable.Get(620519745)] = new CellValue(new NativeFunction(GetScope(), StringTable.Get(620519745), 
		ReplaceParent, 2, BindingMode.Configurable), BindingMode.ConfigurableWritable);
		map[StringTable.Get(620516826)] = new CellValue(new NativeFunction(GetScope(), StringTable.Get(620516826), 
		HasOwnEntry, 2, BindingMode.Configurable), BindingMode.ConfigurableWritable);
		SetBindings(map);
	}

	/// <summary>
	/// Copies enumerable own entries from every argument after the first into the first, which is
	/// converted to an object and returned.
	/// </summary>
	private Value CopyProperties(Value thisValue, Value[] args)
	{
		ScriptObject ss = NumberMath.ToObject(Agent,ArgumentHelper.GetArgument(args,0));
		// With zero or one argument nothing is copied; the converted target comes back as is.
		if (args.Length < 2)
		{
			return ss;
		}
		for (int i = 1; i < args.Length; i++)
		{
			Value value = args[i];
			// Null and undefined sources are skipped; any other source, including a primitive, is
			// converted to an object first.
			if (!Comparer.IsNullOrUndefined(value))
			{
				ScriptObject addFrom = NumberMath.ToObject(Agent,value);
				foreach (Value key_0 in addFrom.GetOwnKeys(KeyFilter.String |KeyFilter.Symbol))
				{
					CellValue val = addFrom.GetOwnCell(key_0);
					if (val != CellValue.Undefined)
					{
						// Non-enumerable cells are left out, and the value is read through Get
						// rather than taken from the cell itself.
						if (val.IsEnumerable())
						{
							Value vil = addFrom.Get(key_0);
							ss.SetValue(key_0, vil, true);
						}
					}
				}
			}
		}
		return ss;
	}
	private Value GetPairs(Value thisValue, Value[] args)
	{
		// Returns the pairs listing of the converted argument; GetKeys and GetValues use the same
		// call with another entry kind.
		return NumberMath.ToObject(Agent,ArgumentHelper.GetArgument(args,0)).ListEntries(ScriptObject.EntryKind.Pairs);
	}
	private Value BuildFromPairs(Value thisValue, Value[] args)
	{
        Value key = ArgumentHelper.GetArgument(args, 0);

        // Rejects a first argument that cannot be converted before any table is created.
        NumberMath.RequireCoercible(Globals, key);

        ScriptObject out_0 = Agent.GetFrame().GetPageCache().CreatePageTable(0);
        ValueSetter setter = ValueSetter.Shared;

        ExpressionNode val = ArgumentHelper.GetArgument(args,0).OpenIterator(Agent, CallFlags.Sync, null);
        // The entries coming from the iterator are written into the new table through the shared
        // ValueSetter.
        Assigner.AddEntries(out_0, val, setter);

        return out_0;
    }

    private static Value IsSameValue(Value thisValue, Value[] args)
	{
		// The bool result of Value.AreSame is cast to a script value.
		return (Value)Value.AreSame(ArgumentHelper.GetArgument(args,0),ArgumentHelper.GetArgument(args,1));
	}

	public override Value Execute(Value thisValue, Value[] args)
	{
		// No argument, or a null or undefined first argument, builds a new collection through
		// ResolveCollection; any other value is just converted to an object.
		if (args.Length == 0)
		{
			return ResolveCollection(args);
		}
		else
		{
			if (Comparer.IsNullOrUndefined(args[0]))
			{
				return ResolveCollection(args);
			}
			else
			{
				return NumberMath.ToObject(Agent, args[0]);
			}
		}
	}

	public ScriptObject ResolveCollection(Value[] args)
	{
		return CreateFrom(args,this);
	}
	/** Create an empty map with the given size. */
	internal ScriptObject CreatePageTable(int size)
	{
		HostBrush entry = new HostBrush(Globals);
		// A size of zero or below leaves the bindings null instead of allocating a table.
		entry.SetBindings(size > 0 ? new BindingTable(size,true) : null);
		return entry;
	}
	public Value TryGetPageLink(Value thisValue, Value[] args)
	{
		Value dict = NumberMath.ToObject(Agent,ArgumentHelper.GetArgument(args,0)).GetParent();
		// An object without a parent yields Value.Null rather than a C# null.
		return dict != null ? dict : Value.Null;
	}
	/// <summary>
	/// Sets the parent of the first argument to the second, which must be an object or null.
	/// </summary>
	private Value ReplaceParent(Value thisValue, Value[] args)
	{
		Value entry = ArgumentHelper.GetArgument(args,0);
		NumberMath.RequireCoercible(Globals, entry);

		Value key = ArgumentHelper.GetArgument(args,1);
		if (!Comparer.IsObject(key) && !Comparer.IsNull(key))
		{
			Logger3.Fail(Agent,string.Format(StringTable.Get(620516823), key));
		}
		// A coercible value that is not a ScriptObject is returned unchanged without changing any
		// parent.
		ScriptObject ss = entry as ScriptObject;
		if (ss == null)
		{
			return entry;
		}
		// When the object refuses the new parent, Fail is called with no message.
		if (!ss.TrySetParent(key))
		{
			Logger3.Fail(Agent, null);
		}
		return ss;
	}
	private Value HasOwnEntry(Value thisValue, Value[] args)
	{
		ScriptObject ss = NumberMath.ToObject(Agent,ArgumentHelper.GetArgument(args,0));
		Value value = NumberMath.ToKey(ArgumentHelper.GetArgument(args,1));
		// The key is normalized with ToKey first, so only own entries count and inherited ones
		// give false.
		if (ss.ContainsOwn(value))
		{
			return BoolResults.True;
		}
		return BoolResults.False;
	}

	/// <summary>
	/// Returns the descriptor object for one own key; whatever CellValue.ToObject yields is passed
	/// through without the Undefined filter used by the descriptor-table delegate.
	/// </summary>
	internal Value ComputeFieldValue(Value thisValue, Value[] args)
	{
		ScriptObject ss = NumberMath.ToObject(Agent,ArgumentHelper.GetArgument(args,0));
		Value value = NumberMath.ToKey(ArgumentHelper.GetArgument(args,1));
		CellValue val = ss.GetOwnCell(value);
		Value descriptor = CellValue.ToObject(GetScope(), val, false);

		return descriptor;
	}
	private Value GetNameKeys(Value thisValue, Value[] args)
	{
		// Only string-keyed own entries are listed; GetSymbolKeys below uses the symbol filter
		// instead.
		List<Value> items = NumberMath.ToObject(Agent,ArgumentHelper.GetArgument(args,0)).GetOwnKeys(KeyFilter.String);
		return Agent.GetFrame().GetListBuilder().CreateList(items);
	}
	private Value GetSymbolKeys(Value thisValue, Value[] args)
	{
		List<Value> items = NumberMath.ToObject(Agent,ArgumentHelper.GetArgument(args,0)).GetOwnKeys(KeyFilter.Symbol);
		return Agent.GetFrame().GetListBuilder().CreateList(items);
	}
	/// <summary>
	/// Creates an empty table whose parent is the first argument, or no parent when that argument
	/// is null, then applies optional definitions.
	/// </summary>
	private Value CreateWithParent(Value thisValue, Value[] args)
	{
		Value str = ArgumentHelper.GetArgument(args,0);
		if (!Comparer.IsObject(str) && !Comparer.IsNull(str))
		{
			Logger3.Fail(Agent,StringTable.Get(620516753) + str);
		}
		ScriptObject parent = GetScope().GetAgent().GetFrame().GetPageCache().CreatePageTable(ArgumentHelper.DefaultCapacity);
		// A null argument stores a C# null as the parent, while an object is stored through
		// Comparer.AsObject.
		parent.owner = Comparer.IsNull(str) ? null : Comparer.AsObject(str);
		Value resolver = ArgumentHelper.GetArgument(args,1);
		// Only an undefined second argument skips the definitions; null goes on to
		// ApplyDefinitions.
		if (!Comparer.IsUndefined(resolver))
		{
			ApplyDefinitions(parent,resolver);
		}
		return parent;
	}
	/// <summary>
	/// Defines a single cell on the object from a key and a descriptor object and returns the same
	/// object.
	/// </summary>
	private Value DefineOne(Value thisValue, Value[] args)
	{
		Value names_0 = ArgumentHelper.GetArgument(args,0);
		if (!(names_0 is ScriptObject))
		{
			Logger3.Fail(Agent,StringTable.Get(620516696));
			return null;
		}
		Value key = NumberMath.ToKey(ArgumentHelper.GetArgument(args,1));
		Value value = ArgumentHelper.GetArgument(args,2);
		// The descriptor object is turned into a CellValue before DefineCell runs.
		CellValue val = CellValue.FromObject(Agent,value);

		((ScriptObject)names_0).DefineCell(key, val);
		return names_0;
	}
	/// <summary>
	/// Applies every enumerable own descriptor of the second argument to the first argument.
	/// </summary>
	private Value DefineMany(Value thisValue, Value[] args)
	{
		ScriptObject names = ArgumentHelper.GetArgument(args,0) as ScriptObject;
		if (names == null)
		{
			Logger3.Fail(Agent,StringTable.Get(620516696));
		}
		Value formResources = ArgumentHelper.GetArgument(args,1);
		return ApplyDefinitions(names,formResources);
	}
	/// <summary>
	/// Reads all enumerable own descriptors of properties into CellValues, then defines them on
	/// target in a second pass.
	/// </summary>
	private Value ApplyDefinitions(ScriptObject target, Value properties)
	{
		ScriptObject ss = NumberMath.ToObject(Agent,properties);
		List<Value> keys = ss.GetOwnKeys(KeyFilter.String |KeyFilter.Symbol);
		List<KeyValuePair<Value, CellValue>> pairs = new List<KeyValuePair<Value, CellValue>>();
		for (int i = 0; i < keys.Count; i++)
		{
			Value key_0 = keys[i];
			CellValue val = ss.GetOwnCell(key_0);
			if (val != CellValue.Undefined)
			{
				if (val.IsEnumerable())
				{
					Value value = ss.Get(key_0);
					CellValue val_0 = CellValue.FromObject(Agent,value);
					pairs.Add(new KeyValuePair<Value, CellValue>(key_0, val_0));
				}
			}
		}
		// Because every descriptor was converted in the first loop, an error while reading or
		// converting one happens before target is changed.
		foreach (var pair in pairs)
		{
			target.DefineCell(pair.Key, pair.Value);
		}
		return target;
	}
	/// <summary>
	/// Non-objects come back unchanged; if the sealed lock cannot be applied, Fail is called with
	/// no message; FreezeObject and BlockGrowth follow the same pattern.
	/// </summary>
	private Value SealObject(Value thisValue, Value[] args)
	{
		Value cos = ArgumentHelper.GetArgument(args,0);
		if (!(cos is ScriptObject))
		{
			return cos;
		}
		ScriptObject ss = (ScriptObject)cos;
		if (!ss.ApplyLock(ScriptObject.LockLevel.Sealed))
			{ Logger3.Fail(Agent, null); }
		return ss;
	}

	private Value FreezeObject(Value thisValue, Value[] args)
	{
		Value cos = ArgumentHelper.GetArgument(args,0);
		if (!(cos is ScriptObject))
		{
			return cos;
		}
		ScriptObject ss = (ScriptObject)cos;
		if (!ss.ApplyLock(ScriptObject.LockLevel.Frozen))
		{ Logger3.Fail(Agent, null); }
		return ss;
	}
	private Value BlockGrowth(Value thisValue, Value[] args)
	{
		Value cos = ArgumentHelper.GetArgument(args,0);
		if (!(cos is ScriptObject))
		{
			return cos;
		}
		ScriptObject ss = (ScriptObject)cos;
		if (!ss.TryPreventGrowth())
		{ Logger3.Fail(Agent, null); }
		return ss;
	}
	private static Value IsSealed(Value thisValue, Value[] args)
	{
		Value cos = ArgumentHelper.GetArgument(args,0);
		// A value that is not a ScriptObject counts as sealed; IsFrozen answers the same way.
		if (!(cos is ScriptObject))
		{
			return BoolResults.True;
		}
		return TestLock((ScriptObject)cos, ScriptObject.LockLevel.Sealed);
	}
	private static Value IsFrozen(Value thisValue, Value[] args)
	{
		Value cos = ArgumentHelper.GetArgument(args,0);
		if (!(cos is ScriptObject))
		{
			return BoolResults.True;
		}
		return TestLock((ScriptObject)cos, ScriptObject.LockLevel.Frozen);
	}
	/// <summary>
	/// True only for a non-extensible object whose every own cell is non-configurable and, at the
	/// frozen level, has no writable data cell. For example, a non-extensible object with one
	/// non-configurable writable data cell is sealed but not frozen, and a non-extensible empty
	/// object passes both levels.
	/// </summary>
	private static Value TestLock(ScriptObject target, ScriptObject.LockLevel level)
	{
		if (target.IsExtensible())
		{
			return BoolResults.False;
		}
		foreach (Value key_1 in target.GetOwnKeys(KeyFilter.String |KeyFilter.Symbol))
		{
			CellValue val = target.GetOwnCell(key_1);
			// Keys that report no cell are skipped rather than counted as unlocked.
			if (val == CellValue.Undefined)
			{
				continue;
			}
		
			if (val.IsConfigurable())
			{
				return BoolResults.False;
			}
		
			if (level == ScriptObject.LockLevel.Frozen)
			{
				bool num = val.IsData() && val.IsWritable();
				if (num)
				{
					return BoolResults.False;
				}
			}
		}
		return BoolResults.True;
	}
	private static Value CanGrow(Value thisValue, Value[] args)
	{
		Value cos = ArgumentHelper.GetArgument(args,0);
		if (!(cos is ScriptObject))
		{
			// Unlike the sealed and frozen checks, a non-object value counts as unable to grow.
			return BoolResults.False;
		}
		return (Value)((ScriptObject)cos).IsExtensible();
	}
	private Value GetKeys(Value thisValue, Value[] args)
	{
		return NumberMath.ToObject(Agent,ArgumentHelper.GetArgument(args,0)).ListEntries(ScriptObject.EntryKind.Keys);
	}
	private Value GetValues(Value thisValue, Value[] args)
	{
		return NumberMath.ToObject(Agent,ArgumentHelper.GetArgument(args,0)).ListEntries(ScriptObject.EntryKind.Values);
	}
	/// <summary>
	/// Groups the items of the first argument using the second through PageQuery.Group and copies
	/// each group into a bare object.
	/// </summary>
	private Value GroupEntries(Value thisValue, Value[] args)
	{
		Value redef = ArgumentHelper.GetArgument(args,0);
		Value ovs = ArgumentHelper.GetArgument(args,1);
		Dictionary<Value, PageSlot> m = PageQuery.Group(Globals,Agent, redef, ovs, false);
		HostBrush overrideNames = ScriptObject.CreateBare(Globals,null);
		foreach (var entry_0 in m)
		{
			// Each group is stored as a configurable, enumerable, writable cell, in the order the
			// dictionary enumerates.
			overrideNames.SetCell(entry_0.Key,new CellValue(entry_0.Value, BindingMode.ConfigurableEnumerableWritable));
		}
		return overrideNames;
	}

	/// <summary>
	/// One shared, stateless instance serves every BuildFromPairs call.
	/// </summary>
	private sealed class ValueSetter : ChildElement
	{
		internal static readonly ValueSetter Shared;

		static ValueSetter()
		{
			Shared = new ValueSetter();
		}
		public Value Invoke(Value thisValue, params Value[] args)
		{
			// The receiver must be the table being filled; the cast fails for any other value.
			ScriptObject bodyDict = (ScriptObject)thisValue;
			Value key = ArgumentHelper.GetArgument(args,0);
			Value val = ArgumentHelper.GetArgument(args,1);
			// The key is normalized with ToKey before being added, and the call always returns
			// Undefined.
			Value cos = NumberMath.ToKey(key);
			bodyDict.AddValueStrict(cos, val);
			
			return Value.Undefined;
		}
	}
}
