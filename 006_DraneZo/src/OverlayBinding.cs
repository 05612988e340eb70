/// <summary>
/// Builds a function object that owns a fresh FunctionPrototype and turns accessor specs into
/// script evaluators. CreateRequest picks one of three builders from the host's ready and locked
/// flags. Each builder takes its evaluator prototype from a different config service and gives the
/// evaluator a name, with a decoded fallback when none is known.
/// </summary>
internal sealed class OverlayBinding : FunctionBase2
{
	internal OverlayBinding(Context6 context, ContextState state, ObjectPrototype objectPrototype)
		: base(context, state, OverlayBinding.nameText)
	{
		// The same FunctionPrototype is both this object's base prototype and its published
		// prototype, so the two always point at one object.
		this.SetPanel(new FunctionPrototype(context, state, objectPrototype));
		this.basePrototype = this.GetPanel();
		this.prototypeDescriptor = new ValueDescriptor(this.GetPanel(), BindingFlags2.AllForbidden);
		// Length is 1 here, unlike the zero-length bindings.
		this.lengthDescriptor = new ValueDescriptor(CachedNumber.One, BindingFlags2.Configurable);
	}

	internal FunctionPrototype GetPanel()
	{
		FunctionPrototype result = this.panel;
		return result;
	}

	private void SetPanel(FunctionPrototype value)
	{
		this.panel = value;
	}

	public override ScriptValue2 ReportError(ScriptValue2 thisValue, ScriptValue2[] arguments)
	{
		// The incoming this value is passed on as the new target, so a plain call and a construct
		// call both reach CreateFunction.
		ArrayObject result = this.Evaluate(arguments, thisValue);
		return result;
	}

	public override ArrayObject Evaluate(ScriptValue2[] arguments, ScriptValue2 newTarget)
	{
		BindingResult2 result = this.CreateFunction(this, newTarget, FunctionKind.Normal, arguments);
		return result;
	}

	internal BindingResult2 CreateRequest(AccessorSpec spec, DataValueBase value, Scope3 scope)
	{
		IStateHost stateHost = spec.Host;
		// Ready hosts get the ready variant; hosts that are not ready get the locked variant if
		// locked, otherwise the default one.
		if (!stateHost.IsReady())
		{
			if (!stateHost.IsLocked())
			{
				return this.CreateDefaultRequest(spec, value, scope);
			}
			return this.CreateLockedRequest(spec, value, scope);
		}
		else
		{
			BindingResult2 result = this.CreateReadyRequest(spec, value, scope);
			return result;
		}
	}

	/// <summary>
	/// Uses the auth service builder and the spec's own this mode, and does not mark the result as
	/// a constructor.
	/// </summary>
	private ScriptEvaluator CreateLockedRequest(AccessorSpec spec, DataValueBase value, Scope3 scope)
	{
		EvwgOptionsBuilder builder = this.state.GetConfig().GetAuthService().GetBuilder();
		ScriptEvaluator evaluator = this.CreateEvaluator(builder, spec, spec.GetThisMode(), value, scope);
		string text = spec.Name ?? StringDecoder2.DecodeString(1580708682);
		evaluator.SetFunctionName(text, null, false);
		return evaluator;
	}

	private ScriptEvaluator CreateDefaultRequest(AccessorSpec spec, DataValueBase value, Scope3 scope)
	{
		ScriptEvaluator evaluator = this.CreateEvaluator(this.state.GetConfig().DataContextGetter().GetPanel(), spec, spec.GetThisMode(), value, scope);
		string text = spec.Name;
		if (text == null)
		{
			text = StringDecoder2.DecodeString(1580708682);
		}
		evaluator.SetFunctionName(text, null, false);
		// Only this variant makes the evaluator a constructor.
		evaluator.MakeConstructor(true, null);
		return evaluator;
	}

	private ScriptEvaluator CreateReadyRequest(AccessorSpec spec, DataValueBase value, Scope3 scope)
	{
		// Strict if either the spec or the host is strict, otherwise global.
		Priority2 mode = (spec.IsStrict() || this.host.IsStrict) ? Priority2.Strict : Priority2.Global;
		string text;
		// The name comes from the host's target; a missing target or a null target name both fall
		// back to the decoded default.
		if (spec.Host.GetTarget() == null)
		{
			text = StringDecoder2.DecodeString(1580708682);
		}
		else
		{
			text = (spec.Host.GetTarget().GetName() ?? StringDecoder2.DecodeString(1580708682));
		}
		ScriptEvaluator evaluator = this.CreateEvaluator(this.state.GetConfig().GetRecommendationService().GetPrototype(), spec, mode, value, scope);
		evaluator.SetFunctionName(text, null, false);
		// A new object in the recommendation prototype's realm is installed as a writable
		// prototype property, so each evaluator gets its own prototype object.
		ScriptObjectMap prototypeObject = ArrayObject.CreateObject(this.host, this.state.GetConfig().GetRecommendationService().GetPrototype().GetRealm());
		evaluator.DefineOwnProperty(BindFlags.Prototype, new ValueDescriptor(prototypeObject, BindingFlags2.Writable));
		return evaluator;
	}

	private static InternedText nameText = new InternedText(StringDecoder2.DecodeString(1580461394));

	private FunctionPrototype panel;
}
