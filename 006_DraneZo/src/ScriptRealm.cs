/// <summary>
/// A constructor function object whose prototype is a FunctionPrototype. Its activeScope is an
/// ExpressionBinding built over the given ObjectPrototype and is also exposed through
/// prototypeDescriptor. CreateContext builds an instance from that scope, while Construct builds
/// one from newTarget and rejects an undefined newTarget.
/// </summary>
internal sealed class ScriptRealm : FunctionBase2
{
	private static readonly InternedText scriptSource;

	private ExpressionBinding activeScope;

	internal ScriptRealm(Context6 realm, ContextState intrinsics, FunctionPrototype typedProto, ObjectPrototype proxy)
		: base(realm, intrinsics, scriptSource)
	{
		objectPrototype = typedProto;
		// activeScope must be set here, before prototypeDescriptor reads it two lines below.
		SetActiveScope(new ExpressionBinding(realm, intrinsics, this, proxy));
		ownDescriptor = new ValueDescriptor((ScriptValue2)0, BindingFlags2.Configurable);
		prototypeDescriptor = new ValueDescriptor(GetActiveScope(), BindingFlags2.ConfigurableSet | BindingFlags2.WritableSet | BindingFlags2.EnumerableSet);
	}

	static ScriptRealm()
	{
		scriptSource = new InternedText(StringDecoder2.GetString(1579485599));
	}

	private ExpressionBinding GetActiveScope()
	{
		return activeScope;
	}

	private void SetActiveScope(ExpressionBinding value)
	{
		activeScope = value;
	}

	public ScriptContext CreateContext()
	{
		return CreateInstance(GetActiveScope());
	}

	public override ArrayObject Construct(ScriptValue2[] args, ScriptValue2 newTarget)
	{
		if (BigNumberHelper.IsUndefined(newTarget))
		{
			ThrowHelper2.ThrowNotAllowed(contextState, null);
		}
		return CreateInstance(newTarget);
	}
}
