/*
 * Runs script text or pre-parsed instructions against a stored ContextState, treating the engine's
 * current context as the caller. CompileScript links the two contexts and parses with a Compiler2
 * built from the engine's timeout. Execute then pushes a frame, declares bindings, evaluates and
 * pops the frame. RunWithArguments instead loads the code as a module and awaits one named export.
 * Results that cross contexts go through WrapResult, so callable objects come back as
 * ApplyFunction wrappers.
 */
using System;

internal sealed class ScriptContext : ArrayObject
{
	private readonly Compiler2 compiler;

	/// <summary>
	/// Its session supplies the scope in Execute, and its connection receives SetParameter values.
	/// </summary>
	internal readonly ContextState context;

	private readonly RenderRequest moduleRequest;

	internal ScriptContext(Context6 engine, RenderRequest moduleRequest, ContextState context)
		: base(engine)
	{
		RenderSettings settings = new RenderSettings();
		settings.SetLocked(false);
		settings.SetTimeout(engine.GetOptions().GetConstraints().GetTimeout());
		compiler = new Compiler2(settings);
		this.moduleRequest = moduleRequest;
		this.context = context;
	}

	public ScriptValue2 Run(string code)
	{
		// The current context is the caller: errors are raised there and results are wrapped for
		// it.
		ContextState temporaryMembers = Engine.GetCurrentContext();
		return CompileScript(code, temporaryMembers);
	}

	public ScriptValue2 Run(ActiveFlag code)
	{
		ContextState temporaryMembers = Engine.GetCurrentContext();
		return CompileScript(code, temporaryMembers);
	}

	public ScriptValue2 RunWithArguments(string code, string sourceFilePath)
	{
		ContextState temporaryMembers = Engine.GetCurrentContext();
		ScriptValue2 result = CreateFunctionFromSource(code, sourceFilePath, temporaryMembers);
		// Pending engine jobs run after the await is set up and before the result is returned.
		Engine.RunPendingJobs();
		return result;
	}

	public ScriptContext SetParameter(string paramName, string paramValue)
	{
		return SetParameter(paramName, (ScriptValue2)InternedText.FromString(paramValue));
	}

	public ScriptContext SetParameter(string paramName, double paramValue)
	{
		return SetParameter(paramName, (ScriptValue2)CachedNumber.Create(paramValue));
	}

	public ScriptContext SetParameter(string paramName, int paramValue)
	{
		return SetParameter(paramName, (ScriptValue2)CachedNumber.Create(paramValue));
	}

	public ScriptContext SetParameter(string paramName, bool paramValue)
	{
		return SetParameter(paramName, paramValue ? CachedBoolean.True : CachedBoolean.False);
	}

	/// <summary>
	/// Every typed overload ends here and sets a property named paramName on the connection;
	/// returning this allows chained calls.
	/// </summary>
	public ScriptContext SetParameter(string paramName, ScriptValue2 classExpr)
	{
		context.GetConnection().SetProperty((ScriptValue2)paramName, classExpr);
		return this;
	}

	public ScriptContext SetParameter(string paramName, object paramValue)
	{
		ScriptValue2 classExpr = ScriptValue2.FromObject(Engine, paramValue);
		return SetParameter(paramName, classExpr);
	}

	internal ScriptValue2 CompileScript(string code, ContextState temporaryMembers)
	{
		ContextState objectMembers = context;
		// Linking happens before parsing, so the link is in place even when parsing fails.
		Engine.Modules.Link(temporaryMembers, objectMembers);
		ActiveFlag parsedInstructions;
		try
		{
			parsedInstructions = compiler.Parse(code, null, Engine.ParserOptions);
		}
		catch (ErrorContextException ex)
		{
			// One specific reason is rethrown as a node error that keeps that reason; any other
			// parse error is rethrown with its message.
			if (string.Equals(ex.GetReason(), StringDecoder2.GetString(1579556439), StringComparison.Ordinal))
			{
				ThrowHelper2.ThrowNodeError(temporaryMembers, StringDecoder2.GetString(1579556439));
			}
			else
			{
				ThrowHelper2.ThrowError(temporaryMembers, ex.Message);
			}
			return null;
		}
		return Execute(parsedInstructions, temporaryMembers);
	}

	internal ScriptValue2 CompileScript(ActiveFlag instructions, ContextState temporaryMembers)
	{
		ContextState objectMembers = context;
		Engine.Modules.Link(temporaryMembers, objectMembers);
		return Execute(instructions, temporaryMembers);
	}

	internal ScriptValue2 Execute(ActiveFlag instructions, ContextState temporaryMembers)
	{
		ContextState objectMembers = context;
		// An empty program returns Undefined without resetting the engine or entering a frame.
		if (instructions.GetItems().Count == 0)
		{
			return ScriptValue2.Undefined;
		}
		// Rejects return-null nodes before any engine state changes.
		new LogVisitor(temporaryMembers).Dispatch(instructions);
		// When the instructions are ready, the new registry becomes the scope; otherwise the
		// stored session is the scope.
		bool flag = instructions.IsReady();
		Engine.ResetExecution();
		KeyedRegistry2 registry = BinderFactory.CreateBinder(Engine, objectMembers.GetSession(), false);
		DataValueBase scope = objectMembers.GetSession();
		if (flag)
		{
			scope = registry;
		}
		RenderRequest frameInfo = new RenderRequest(null, registry, scope, null, objectMembers, null, null);
		Engine.EnterFrame(frameInfo);
		GraphicsState6 state;
		try
		{
			Engine.DeclareBindings(instructions, scope, registry, null, flag);
			using (ThreadScope threadScope = new ThreadScope(flag, true))
			{
				state = new ResourceAdapter(instructions).Translate(new EvaluationContext2(Engine));
			}
			if (state.mode == ResultKind2.Throw)
			{
				ReportRuntimeError(temporaryMembers, state.GetRegion().ToString());
			}
		}
		finally
		{
			// Leaving in finally keeps the frame stack balanced if declaration or evaluation
			// throws.
			Engine.LeaveFrame();
		}
		return WrapResult(temporaryMembers, temporaryMembers, state.result);
	}

	/// <summary>
	/// Non-objects pass through unchanged. A non-callable ArrayObject reports a runtime error in
	/// resultMembers. Any ArrayObject that is returned comes back as an ApplyFunction bound to
	/// asyncResultMembers, not as the object itself.
	/// </summary>
	private static ScriptValue2 WrapResult(ContextState resultMembers, ContextState asyncResultMembers, ScriptValue2 mfnResult)
	{
		if (!(mfnResult is ArrayObject value))
		{
			return mfnResult;
		}
		if (!value.IsCallable())
		{
			ReportRuntimeError(resultMembers, StringDecoder2.GetString(1579510337));
		}
		return CreateApplyFunction(resultMembers, asyncResultMembers, value);
	}

	private static ApplyFunction CreateApplyFunction(ContextState resultMembers, ContextState asyncResultMembers, ArrayObject task)
	{
		ApplyFunction obj = new ApplyFunction(asyncResultMembers.GetSession().Scope, asyncResultMembers, task);
		try
		{
			ApplyTimeoutAndError(obj, task);
		}
		catch (WrappedException2 ex)
		{
			ReportRuntimeError(resultMembers, ex.Message);
		}
		return obj;
	}

	/// <summary>
	/// Copies a number property and the error property onto the wrapper. The only call here passes
	/// two arguments, so errorMessage is null and timeoutCompensation is 0.
	/// </summary>
	private static void ApplyTimeoutAndError(ApplyFunction syncedTask, ArrayObject asyncTask, string errorMessage = null, int timeoutCompensation = 0)
	{
		CachedNumber result = CachedNumber.Zero;
		if (asyncTask.HasProperty((ScriptValue2)StringDecoder2.GetString(1580726757)))
		{
			ScriptValue2 timeoutValue = asyncTask.GetProperty((ScriptValue2)StringDecoder2.GetString(1580726757));
			if (timeoutValue is CachedNumber timeout && (ScriptValue2)timeout != (ScriptValue2)null)
			{
				// A missing or non-number value stays 0. +Infinity is kept and −Infinity becomes
				// 0. A finite value drops by the compensation and clamps at 0, so 1500 less 200
				// gives 1300.
				if (timeout.IsPositiveInfinity())
				{
					result = timeout;
				}
				else if (timeout.IsNegativeInfinity())
				{
					result = CachedNumber.Zero;
				}
				else
				{
					result = CachedNumber.Create(Math.Max(Checks.ToNumber(timeoutValue) - timeoutCompensation, 0d));
				}
			}
		}
		syncedTask.SetLength(result);
		ScriptValue2 error = asyncTask.GetProperty((ScriptValue2)BindFlags.Error);
		// A non-object error value is replaced with empty text.
		if (!BigNumberHelper.IsObject(error))
		{
			error = InternedText.Empty;
		}
		syncedTask.SetErrorHandler(error, errorMessage, false);
	}

	/// <summary>
	/// Awaits the first value of the module's capability, and ArgumentFunction then picks the
	/// export named by sourceFilePath.
	/// </summary>
	internal ScriptValue2 CreateFunctionFromSource(string code, string sourceFilePath, ContextState temporaryMembers)
	{
		LayoutParts rootNode = PromiseConstructor.CreateCapability(Engine, Engine.GetCurrentContext().GetConfig().GetStorageService());
		StringPair[] arguments = Array.Empty<StringPair>();
		// Only the load runs inside moduleRequest's frame; the await follows after the frame is
		// left.
		Engine.EnterFrame(moduleRequest);
		Engine.Modules.Load(null, new NamedSet(code, arguments), rootNode);
		Engine.LeaveFrame();
		ArgumentFunction argumentFunction = new ArgumentFunction(Engine, temporaryMembers, sourceFilePath);
		LayoutParts rejectNode = PromiseConstructor.CreateCapability(Engine, Engine.GetCurrentContext().GetConfig().GetStorageService());
		return PromiseContinuations.Await(Engine, (PendingPromise)(object)rootNode.GetFirst(), argumentFunction, temporaryMembers.GetConfig().GetBridgeContext(), rejectNode);
	}

	private static void ReportRuntimeError(ContextState members, string errorMsg)
	{
		ThrowHelper2.ThrowNotAllowed(members, StringDecoder2.GetString(1579510273) + errorMsg);
	}

	/// <summary>
	/// Handler of length 1 whose first argument is a ResultTable. A missing export raises a
	/// not-allowed error naming it, and a found export is wrapped for CallerContext.
	/// </summary>
	private sealed class ArgumentFunction : BindingResult2
	{
		private readonly string exportName;

		public ArgumentFunction(Context6 engine, ContextState members, string exportName)
			: base(engine, members, InternedText.Empty)
		{
			this.exportName = exportName;
			SetLength(CachedNumber.One);
		}

		public override ScriptValue2 Invoke(ScriptValue2 thisArg, ScriptValue2[] args)
		{
			ResultTable table = (ResultTable)(object)MfnArrayExtensions.ElementAt(args, 0);
			string name = exportName;
			if (!table.HasProperty((ScriptValue2)name))
			{
				ThrowHelper2.ThrowNotAllowed(CallerContext, string.Format(StringDecoder2.GetString(1579510691), name));
			}
			ScriptValue2 value = table.GetProperty((ScriptValue2)name);
			return WrapResult(Engine.GetCurrentContext(), CallerContext, value);
		}
	}

	private sealed class ApplyFunction : BindingResult2
	{
		private readonly ArrayObject target;

		public ApplyFunction(Context6 engine, ContextState members, ArrayObject target)
			: base(engine, members, (InternedText)null)
		{
			this.target = target;
			Prototype = members.GetConfig().DataContextGetter().GetFunctionPrototype();
		}

		public override ScriptValue2 Invoke(ScriptValue2 thisArg, ScriptValue2[] args)
		{
			ArrayObject function = target;
			ContextState targetContext = GetContextOf(function);
			ContextState callerContext = GetContextOf(this);
			ScriptValue2[] arguments = new ScriptValue2[args.Length];
			// Arguments and this are wrapped for the target's context, with errors reported in the
			// caller's context, so callables passed in also arrive as wrappers.
			for (int i = 0; i < args.Length; i++)
			{
				arguments[i] = WrapResult(callerContext, targetContext, args[i]);
			}
			ScriptValue2 thisValue = WrapResult(callerContext, targetContext, thisArg);
			ScriptValue2 result;
			// A WrappedException2 becomes a runtime error in CallerContext; otherwise the result
			// is wrapped back for the caller.
			try
			{
				result = BigNumberHelper.Call(function, thisValue, arguments);
			}
			catch (WrappedException2 ex)
			{
				ReportRuntimeError(CallerContext, ex.Message);
				return null;
			}
			return WrapResult(callerContext, callerContext, result);
		}
	}

	/// <summary>
	/// Overrides only return-null nodes, and each one raises a not-allowed error.
	/// </summary>
	private sealed class LogVisitor : NodeVisitor
	{
		private readonly ContextState members;

		public LogVisitor(ContextState members)
		{
			this.members = members;
		}

		protected internal override object VisitReturnNull(ReturnNullVisitorNode node)
		{
			ThrowHelper2.ThrowNotAllowed(members, StringDecoder2.GetString(1579510668));
			return null;
		}
	}
}
