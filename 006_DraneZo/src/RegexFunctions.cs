internal sealed partial class RegexFunctions : BaseNode
{
	internal RegexFunctions(Context context, ExecutionAgent content, ArrayFunctions parent, FunctionLibrary2 env)
		: base(context, content, FunctionKind)
	{
		this.owner = parent;
		SetEngine(new ResolvedSymbol(context, content, this, env));
		// Same setup order as the other function nodes: the engine must exist before endBuffer
		// wraps it. Here startBuffer holds the number 2.
		this.startBuffer = new CellValue((Value)2, BindingMode.Configurable);
		this.endBuffer = new CellValue((Value)this.GetEngine(), BindingMode.ReadOnly);
	}

	static RegexFunctions()
	{
		FunctionKind = new StringValue2(StringTable.foup(618870148));
	}

	internal ResolvedSymbol GetEngine()
	{
		return engine;
	}

	internal void SetEngine(ResolvedSymbol v)
	{
		engine = v;
	}

	protected override void RegisterFunctions()
	{
		var properties = new AttributeList(1);
		// The single attribute, keyed by AttributeKeys.edct, is a zero-argument function that
		// returns its receiver unchanged.
		properties[AttributeKeys.edct] = new PropertyDescriptor(new NativeFunction(Globals, StringTable.foup(620531033), delegate(Value x, Value[] y)
		{
			return x;
		}, 0, BindingMode.Configurable), Value.fxtt, BindingMode.Configurable);
		hkxy(properties);
	}

	public override Value Invoke(Value e, Value[] args)
	{
		// Invoke passes the caller's receiver as self, while Evaluate always passes this node.
		return this.EvaluateWithTarget(args, e);
	}

	public dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd Evaluate(Value[] args)
	{
		return this.EvaluateWithTarget(args, this);
	}

	public override dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd EvaluateWithTarget(Value[] initargs, Value self)
	{
		Value currentObj = ArgumentHelper.eyqe(initargs, 0);
		Value currentFilter = ArgumentHelper.eyqe(initargs, 1);
		bool isObject = Comparer.cswo(currentObj);
		// When Comparer.cswi holds for self, this node becomes the target. In that case, an object
		// first argument with a cswi second argument whose rsg.ejcl value is this same node is
		// returned as is, with nothing new built.
		if (Comparer.cswi(self))
		{
			self = this;
			if (isObject && Comparer.cswi(currentFilter))
			{
				Value rootObj = currentObj.fxug(rsg.ejcl);
				if (ReferenceEquals(self, rootObj))
				{
					return (dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd)currentObj;
				}
			}
		}

		// The pattern and flags come from one of three places: an existing regex object's name and
		// flags, an object's ggmp and ggmr values, or the two arguments as given. In the first two
		// cases an explicit second argument overrides the stored flags.
		dje_zRAX48ZP3DNEM2N84ZBAT8HZM49TA_ejd regexObj = currentObj as dje_zRAX48ZP3DNEM2N84ZBAT8HZM49TA_ejd;
		Value pattern;
		Value flags;
		if (regexObj != null)
		{
			pattern = (Value)regexObj.GetName();
			flags = currentFilter;
			if (Comparer.cswi(currentFilter))
			{
				flags = (Value)regexObj.GetFlags();
			}
		}
		else if (isObject)
		{
			pattern = currentObj.fxug(ResolvedSymbol.ggmp);
			flags = currentFilter;
			if (Comparer.cswi(currentFilter))
			{
				flags = currentObj.fxug(ResolvedSymbol.ggmr);
			}
		}
		else
		{
			pattern = currentObj;
			flags = currentFilter;
		}

		// cuzh creates the result object for the chosen target, and BuildRegex then fills it in.
		dje_zRAX48ZP3DNEM2N84ZBAT8HZM49TA_ejd ret = cuzh(self);
		return this.BuildRegex(ret, pattern, flags);
	}

	private dje_zRAX48ZP3DNEM2N84ZBAT8HZM49TA_ejd BuildRegex(dje_zRAX48ZP3DNEM2N84ZBAT8HZM49TA_ejd regexObj, Value pattern, Value flags)
	{
		string source = string.Empty;
		if (!Comparer.cswi(pattern))
		{
			source = NumberMath.asgw(pattern);
		}

		// A missing or empty pattern is replaced by a fixed table string, so the name set below is
		// never empty.
		if (string.IsNullOrEmpty(source))
		{
			source = StringTable.foup(620522150);
		}

		string flagText = string.Empty;
		if (!Comparer.cswi(flags))
		{
			flagText = NumberMath.asgw(flags);
		}

		try
		{
			SymbolOwner result;
			// The pattern is compiled with a timeout taken from the global settings chain. A
			// result that fails bsko is reported with its bskp detail, and the matcher and owner
			// are still set from it.
			result = TemplateRenderer.byzr(source, flagText, false, new System.TimeSpan?(Globals.bdxx().bvlj().bvpy()), false);
			if (!result.bsko())
			{
				Logger3.ecmk(hmmo, string.Format(StringTable.foup(620518129), result.bskp().bizo()));
			}

			regexObj.SetMatcher(result.bskq());
			regexObj.SetOwner(result);
		}
		catch (System.Exception x)
		{
			// An exception from compiling is only reported, which skips SetMatcher and SetOwner;
			// the flags, name and state steps below still run.
			Logger3.ecmk(hmmo, x.Message);
		}

		regexObj.ParseFlags(flagText);
		regexObj.SetName(source);
		InitializeState(regexObj);
		return regexObj;
	}

	private static dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd GetEngineOf(Frame x)
	{
		return x.dwkn().GetEngine();
	}

	private static dje_zRAX48ZP3DNEM2N84ZBAT8HZM49TA_ejd CreateRegexObject(Context context, ExecutionAgent content, object o)
	{
		return new dje_zRAX48ZP3DNEM2N84ZBAT8HZM49TA_ejd(context);
	}

	public dje_zRAX48ZP3DNEM2N84ZBAT8HZM49TA_ejd EvaluateRegex(System.Text.RegularExpressions.Regex matcher, string source, string flags, SymbolOwner result)
	{
		// Wraps a Regex that has already been compiled: no compile step and no fallback for an
		// empty source, but the same final setup as BuildRegex.
		dje_zRAX48ZP3DNEM2N84ZBAT8HZM49TA_ejd ret = cuzh(this);
		ret.SetMatcher(matcher);
		ret.SetName(source);
		ret.ParseFlags(flags);
		ret.SetOwner(result);
		InitializeState(ret);
		return ret;
	}

	private static void InitializeState(dje_zRAX48ZP3DNEM2N84ZBAT8HZM49TA_ejd regexObj)
	{
		// Every regex object built here gets hnty defined as the constant 0.
		regexObj.Define(dje_zRAX48ZP3DNEM2N84ZBAT8HZM49TA_ejd.hnty, new CellValue((Value)0, BindingMode.Constant));
	}
}
