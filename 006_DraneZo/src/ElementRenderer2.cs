/*
 * A callable script function object that produces array objects. The constructor wires up a
 * prototype, an instance initializer, and the length and prototype descriptors. Both call entry
 * points pass their arguments to Evaluate with this function as the target.
 */
using System;

internal sealed partial class ElementRenderer2 : FunctionBase2
{
	internal ElementRenderer2(Context6 context, ContextState state, ArrayObject prototype, ArrayObject instancePrototype, InternedText name, Func<ServiceFactory4, ArrayObject> factory)
		: base(context, state, name)
	{
		arrayFactory = factory;
		prototypeObject = prototype;
		SetContext(new OptionsInitializer(context, state, this, instancePrototype, name));
		// Length is exposed as the read-only number one.
		lengthDescriptor = new ValueDescriptor((ScriptValue2)CachedNumber.One, BindingFlags2.ReadOnly);
		// This must follow SetContext, because the descriptor captures the initializer stored
		// there.
		prototypeDescriptor = new ValueDescriptor((ScriptValue2)GetContext(), BindingFlags2.NonEnumerable);
	}

	internal OptionsInitializer GetContext()
	{
		return initializer;
	}

	internal void SetContext(OptionsInitializer value)
	{
		initializer = value;
	}

	public override ScriptValue2 ReportError(ScriptValue2 target, ScriptValue2[] arguments)
	{
		return Evaluate(arguments, this);
	}

	public ArrayObject EvaluateName(string name)
	{
		ScriptValue2[] array;
		// A null name yields an empty argument list, and any other name becomes the single
		// argument.
		if (((name != null) ? 1 : 0) == 0)
		{
			ScriptValue2[] empty = Array.Empty<ScriptValue2>();
			array = empty;
		}
		else
		{
			array = new ScriptValue2[1] { (ScriptValue2)name };
		}
		return Evaluate(array, this);
	}

	private ScriptValue2 GetStackTrace()
	{
		PropertyBagBase scope = AppHost.GetActiveScope();
		if (scope == null)
		{
			return null;
		}
		CallStack stack = AppHost.Stack;
		BindingResult2 caller = stack.TryPop(out Frame2 frame) ? frame.Source : null;
		// Passes 1 instead of 0 when the taken frame's source is this function itself.
		return (ScriptValue2)stack.FormatStackTrace(scope.Parent, ((ScriptValue2)caller == (ScriptValue2)this) ? 1 : 0);
	}
}
