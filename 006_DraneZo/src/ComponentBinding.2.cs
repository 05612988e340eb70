/*
 * Script function object whose constructor builds an msr component set tied to itself and exposes
 * it through two value wrappers. Calling the object directly reports an error and returns null. A
 * nested serializable holder offers a shared instance, two helper methods and two static delegate
 * slots.
 */
using System;
internal sealed class ComponentBinding : FunctionBase, IPathCombiner
{
	private readonly msr componentSet;
	private static readonly global::StringValue functionName=new global::StringValue(StringTable2.GetString2(2121120240));
	internal ComponentBinding(EvaluationContext2 context, CellReference reference, ExpressionFunctionLibrary library, ObjectPrototype prototype)
		: base(context, reference, functionName)
	{
		doqz = library;
		// The binding passes this to the component set it creates. This must run before dgxc wraps
		// GetComponentSet(), which would otherwise wrap null.
		componentSet = new msr(context, reference, this, prototype);
		dgxd = new ValueWrapper2(null, (ValueKind2)16);
		dgxc = new ValueWrapper2(GetComponentSet(), (ValueKind2)42);
	}
	public msr GetComponentSet()
	{
		return componentSet;
	}
	public override ScriptValue Execute(ScriptValue thisValue, ScriptValue[] arguments)
	{
		ErrorReporter.bvpl(dgxk, StringTable2.GetString2(2121114906));
		return null;
	}
	[Serializable]
	private sealed class ComponentFactories
	{
		public static Func<ServiceHub, ResultValue2> SelectComponent;
		public static Func<EvaluationContext2, CellReference, object, WeakNodeTracker> CreateBindingFunc;
		public static readonly ComponentFactories Instance = new ComponentFactories();
		internal ResultValue2 SelectComponentSet(ServiceHub hub)
		{
			// Goes through the hub's log writer to reach the component set.
			return hub.GetLogWriter().GetComponentSet();
		}
		internal WeakNodeTracker CreateBinding(EvaluationContext2 context, CellReference reference, object state)
		{
			// The reference and state arguments are not used; only the context reaches the
			// tracker.
			return new WeakNodeTracker(context);
		}
	}
}
