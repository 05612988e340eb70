/*
 * Implements a callable function object that takes source text, parses it, checks it against the
 * scope it was called from, and runs it in a new scope. Call takes the caller's ContextState and
 * the first argument and passes them to EvaluateValue as an indirect call from a non-strict
 * caller. EvaluateValue parses with this instance's Compiler2 and walks the tree once with
 * UsageScanner to set four flags. It rejects constructs that the calling scope does not allow,
 * enters an environment on the engine, declares bindings, and translates and runs the program. The
 * context is left again in a finally block.
 */
using System;

internal sealed class ExpressionFunction2 : BindingResult2
{
	private static readonly InternedText ResultType;
	/// <summary>
	/// Built once in the static constructor with options locked by ConfigureOptions, and shared by
	/// the Compiler2 of every instance.
	/// </summary>
	private static readonly RenderSettings ConfigureAction;
	private readonly Compiler2 Compiler2;

	/// <summary>
	/// The Priority2 given to the base depends on whether a ThreadScope is active when the object
	/// is built; the length property is fixed at one and is configurable.
	/// </summary>
	internal ExpressionFunction2(Context6 host, ContextState state, FunctionPrototype prototype) : base(host, state, ResultType, ThreadScope.IsActive() ? Priority2.Strict : Priority2.Global, ScriptValueType.Function)
	{
		Compiler2 = new Compiler2(ConfigureAction);
		Context2 = prototype;
		LengthProperty = new ValueDescriptor((ScriptValue2)CachedNumber.One, BindingFlags2.Configurable);
	}

	static ExpressionFunction2()
	{
		ResultType = new InternedText(StringDecoder2.GetString(1580890557));
		ConfigureAction = RenderSettings.Create(new Action<RenderSettings>(ConfigureOptions.Instance2.ApplyConfiguration));
	}

	public override ScriptValue2 Call(ScriptValue2 thisObject, ScriptValue2[] arguments)
	{
		ContextState callerState = AppHost.GetExecutionContext().Context;
		// Only the first argument is read; any further arguments are ignored.
		ScriptValue2 source = MfnArrayExtensions.ElementAt(arguments, 0);
		// Call always passes strictCaller and direct as false, so the direct-scope branches below
		// run only when EvaluateValue is called from elsewhere.
		return EvaluateValue(source, callerState, false, false);
	}

	internal ScriptValue2 EvaluateValue(ScriptValue2 input, ContextState callerState, bool strictCaller, bool direct)
	{
		PatternBinder binder = default;

		// Non-string input comes back unchanged, before any compile check; a number 5, for
		// example, is returned as 5.
		if (!BigNumberHelper.IsStringValue(input))
			return input;

		ContextState state = OwnerState;

		// The host permission check runs before parsing, so a refusal stops evaluation before any
		// source is compiled.
		AppHost.Host.EnsureCanCompileStrings(callerState, state);

		bool inFunction = false;
		bool inMethod = false;
		bool inDerivedConstructor = false;
		bool inClassFieldInitializer = false;

		// Only a direct evaluation inspects the current scope. Otherwise all four flags stay
		// false, and every scanned construct except the special call is then rejected.
		if (direct)
		{
			DataValueBase currentScope = AppHost.GetExecutionContext().FindMatchingNode();
			binder = currentScope as PatternBinder;
			if (binder != null)
			{
				BindingResult2 function = binder.FunctionObject;
				inFunction = true;
				// IsReadOnly on the current scope is what counts as being inside a method here.
				inMethod = currentScope.IsReadOnly();
				if (function.Kind == ConstructorKind.Derived)
					inDerivedConstructor = true;
				ScriptEvaluator evaluator = function as ScriptEvaluator;
				// A ScriptEvaluator whose cachedResult has non-empty text marks the call as coming
				// from a class field initializer.
				ScriptValue2 fieldName = evaluator != null ? evaluator.cachedResult : null;
				if (fieldName != null && !string.IsNullOrEmpty(fieldName.ToString()))
					inClassFieldInitializer = true;
			}
		}

		ActiveFlag program = null;
		try
		{
			program = Compiler2.Parse(input.ToString(), null, strictCaller);
		}
		catch (ErrorContextException ex)
		{
			// One decoded reason maps to ThrowNodeError with no message; every other parse failure
			// goes to ThrowError with the exception's message. Both are raised against the
			// caller's state.
			if (string.Equals(ex.GetReason(), StringDecoder2.GetString(1579556439), StringComparison.Ordinal))
				ThrowHelper2.ThrowNodeError(callerState, (string)null);
			else
				ThrowHelper2.ThrowError(callerState, ex.Message);
		}

		// A program with no items yields Undefined without scanning it or entering any context.
		if (program.GetItems().Count == 0)
			return ScriptValue2.Undefined;

		var scanner = new UsageScanner();
		scanner.Dispatch(program);

		// These errors are raised against the function's own state, unlike the parse errors, which
		// use the caller's state.
		if (!inFunction && scanner.HasRangeReference) ThrowHelper2.ThrowError(state, StringDecoder2.GetString(1579555883));
		if (!inMethod && scanner.HasRowReference) ThrowHelper2.ThrowError(state, StringDecoder2.GetString(1579556004));
		if (!inDerivedConstructor && scanner.HasColumnReference) ThrowHelper2.ThrowError(state, StringDecoder2.GetString(1579556004));
		if (inClassFieldInitializer && scanner.HasSpecialCall) ThrowHelper2.ThrowError(state, StringDecoder2.GetString(1579553351));

		// Strict mode comes from the parsed program or from the host. When strict, the variable
		// environment is replaced by the new lexical scope, so declarations go into that scope and
		// not into the outer one.
		var strict = program.IsReady() || AppHost.IsStrict;
		var context = AppHost.GetExecutionContext();
		using (var scope = new ThreadScope(strict, false))
		{
			DataValueBase lexicalEnvironment;
			DataValueBase variableEnvironment;
			Scope3 privateEnvironment;
			if (direct)
			{
				// A direct call nests the new scope inside the running context's FirstNode and
				// reuses its SecondNode and Level. An indirect call nests under the session of the
				// function's own state and has no private environment.
				lexicalEnvironment = BinderFactory.CreateScope(AppHost, context.FirstNode, false);
				variableEnvironment = context.SecondNode;
				privateEnvironment = context.Level;
			}
			else
			{
				lexicalEnvironment = BinderFactory.CreateScope(AppHost, state.GetSession(), false);
				variableEnvironment = state.GetSession();
				privateEnvironment = null;
			}

			if (strict)
				variableEnvironment = lexicalEnvironment;

			// EnterContext is paired with LeaveContext in the finally block, so an exception from
			// DeclareBindings or Translate still restores the previous context.
			GetEngine().EnterContext(lexicalEnvironment, variableEnvironment, state, privateEnvironment);
			try
			{
				GetEngine().DeclareBindings(program, variableEnvironment, lexicalEnvironment, privateEnvironment, strict);
				var adapter = new ResourceAdapter(program);
				GraphicsState6 completion = adapter.Translate(AppHost.ExecutionState);
				ScriptValue2 value = completion.GetRegion();
				// A Throw completion is passed to ThrowWrapped; the null return after it is
				// reached only if that helper returns.
				if (completion.mode == ResultKind2.Throw)
				{
					ThrowHelper2.ThrowWrapped(AppHost, value, completion);
					return null;
				}
				return value;
			}
			finally
			{
				GetEngine().LeaveContext();
			}
		}
	}

	/// <summary>
	/// Holds a single instance whose ApplyConfiguration locks the RenderSettings it receives; the
	/// static constructor above builds ConfigureAction from it.
	/// </summary>
	[Serializable]
	private sealed class ConfigureOptions
	{
		internal static readonly ConfigureOptions Instance2;

		static ConfigureOptions()
		{
			Instance2 = new ConfigureOptions();
		}

		internal void ApplyConfiguration(RenderSettings options)
		{
			options.SetLocked(true);
		}
	}

	/// <summary>
	/// Each visit ORs into its flag, so a flag that becomes true stays true for the rest of the
	/// walk. VisitMemberAccess and VisitSwitch pass their node on to the base visitor after
	/// checking it, while the other two return the node at once.
	/// </summary>
	private sealed class UsageScanner : NodeVisitor
	{
		internal bool HasSpecialCall;
		internal bool HasRangeReference;
		internal bool HasColumnReference;
		internal bool HasRowReference;

		protected internal override object VisitComment(IdentifierExpression2 node)
		{
			HasSpecialCall |= string.Equals(node.GetIdentifierName(), StringDecoder2.GetString(1580890550), StringComparison.Ordinal);
			return node;
		}

		protected internal override object VisitConditionalExpression(BinaryOperandPair node)
		{
			// Set only when both the left and the right identifier names match their decoded
			// strings, compared ordinally.
			HasRangeReference |= string.Equals(node.GetLeft().GetIdentifierName(), StringDecoder2.GetString(1580650739), StringComparison.Ordinal) && string.Equals(node.GetRight().GetIdentifierName(), StringDecoder2.GetString(1580434782), StringComparison.Ordinal);
			return node;
		}

		protected internal override object VisitMemberAccess(BinaryOperation node)
		{
			// Flags any member-access node whose left side is of kind Super.
			HasRowReference |= node.GetLeft().GetKind() == NodeKind5.Super;
			return base.VisitMemberAccess(node);
		}

		protected internal override object VisitSwitch(Switch node)
		{
			// Flags any Switch node whose callee is of kind Super.
			HasColumnReference |= node.GetCallee().GetKind() == NodeKind5.Super;
			return base.VisitSwitch(node);
		}
	}
}
