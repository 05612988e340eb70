/*
 * Declares four internal classes. A member binder registers six names that accept any number of
 * arguments, reports fixed binding and base types, and hands resolution to its base. A component
 * host builds its option context first and then two bindings, one of which reads that context. A
 * loader element forwards visitors and deep-clones itself. A converter creates one shared function
 * registry.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed partial class ApplyDefaultsResolver : BaseMemberBinder
{
	public override void ApplyDefaults()
	{
		// Each name is registered with Arity.Any, so this registration places no limit on argument
		// count.
		Register(StringTable.Lookup(-1427997928), Arity.Any);
		Register(StringTable.Lookup(-1427998482), Arity.Any);
		Register(StringTable.Lookup(-1427883579), Arity.Any);
		Register(StringTable.Lookup(-1427998425), Arity.Any);
		Register(StringTable.Lookup(-1427503291), Arity.Any);
		Register(StringTable.Lookup(-1427998415), Arity.Any);
	}

	static ApplyDefaultsResolver()
	{
		// The static constructor runs once per type, so BindingType always returns DefaultsTarget.
		TargetType = typeof(DefaultsTarget);
	}

	[SpecialName]
	public override Type BindingType()
	{
		return TargetType;
	}

	[SpecialName]
	protected override Type BaseType()
	{
		return RootObjectBinder.ObjectType;
	}

	protected override CallResult ResolveBinding(string name, CallResult target, CallResult[] arguments)
	{
		// Every binding request is passed on unchanged.
		return base.ResolveBinding(name, target, arguments);
	}
}
internal sealed partial class ComponentHost : ComponentBase
{
	static ComponentHost()
	{
		DefaultKey = new Descriptor(StringTable.Lookup(-1426221504));
	}

	public ComponentHost(BindingContext context, Scope scope, CallContext callContext, FunctionTable functions)
		: base(context, scope, DefaultKey)
	{
		Settings = callContext;
		// This must run before the SecondaryBinding line, because that binding reads Context
		// through GetContext.
		SetContext(new FlagOptionHost(context, scope, this, functions));
		PrimaryBinding = new Binding(CoreNames.Host, ValueFlags.Hidden);
		SecondaryBinding = new Binding(GetContext(), ValueFlags.ReadOnlyInternal);
	}

	internal FlagOptionHost GetContext()
	{
		return Context;
	}

	private void SetContext(FlagOptionHost context)
	{
		Context = context;
	}

	private static EvaluationScope CreateScope(BindingContext context, Scope scope, object o)
	{
		return new EvaluationScope(context);
	}

	private static ScriptObject GetScriptObject(CallTarget2 target)
	{
		return target.GetHost().GetContext();
	}

	private static void ApplyAccess(EvaluationScope scope, ScriptValue fileAccessMode, ScriptValue fileAccess)
	{
	}
}
internal sealed partial class TextLoader : ElementBase
{
	internal override void Accept(IVisitor visitor)
	{
		visitor.Visit(this);
	}

	[SpecialName]
	internal override int Rank()
	{
		return 4;
	}

	public TextLoader CloneNode()
	{
		// Always makes a deep copy into the same owner document. The cast holds because
		// CreateClone returns a new TextLoader.
		return (TextLoader)Clone(true, OwnerDocument);
	}

	internal override IElement CreateClone(bool deep, Document document)
	{
		// The state check runs before any copy is made.
		CheckState();
		TextLoader textLoader = new TextLoader(document);
		textLoader.CopyFrom(this);
		return textLoader;
	}
}
internal sealed partial class DefaultConfig : ConverterBase
{
	static DefaultConfig()
	{
		// Created once per type and shared by all uses.
		Registry = new ConstantFunctions();
	}
}
