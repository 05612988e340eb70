/*
 * Script-facing object built on ProxyBase2. It exposes the loader binding as a data property, adds
 * a zero-argument native method that returns the target of a WeakTargetWrapper receiver, and sets
 * one symbol-keyed string property that is neither writable nor enumerable.
 */
using System;

internal sealed class ValueTransformDescriptor : ProxyBase2
{
	private readonly LoaderBinding binding;

	internal ValueTransformDescriptor(Context6 context, ContextState state, LoaderBinding binding, ObjectPrototype prototype) : base(context, state)
	{
		this.prototype = prototype;
		this.binding = binding;
	}

	protected override void DefineProperties()
	{
		ArgumentList properties = new ArgumentList(5, false);
		properties[(CachedString)StringDecoder2.GetString(1580891039)] = new ValueDescriptor(binding, BindingFlags2.Configurable | BindingFlags2.Writable | BindingFlags2.EnumerableSet);
		// The method is installed as a configurable and writable property whose function has arity
		// 0.
		properties[(CachedString)StringDecoder2.GetString(1579512370)] = new ValueDescriptor(new CallbackFunction(GetFunctionPrototype(), StringDecoder2.GetString(1579512370), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(GetWrappedTarget), 0, BindingFlags2.Configurable), BindingFlags2.Configurable | BindingFlags2.Writable);
		SetProperties(properties);
		ExportTable symbols = new ExportTable(1);
		symbols[NameRegistry3.Builtin12] = new ValueDescriptor((ScriptValue2)StringDecoder2.GetString(1579485255), false, false, true);
		SetSymbols(symbols);
	}

	private ScriptValue2 GetWrappedTarget(ScriptValue2 thisObject, ScriptValue2[] arguments)
	{
		// Only a WeakTargetWrapper receiver resolves; any other receiver is reported through
		// ThrowNotAllowed with the inherited target and a fixed message, and null is returned if
		// that call comes back.
		WeakTargetWrapper wrapper = thisObject as WeakTargetWrapper;
		if (wrapper != null)
		{
			return wrapper.ResolveTarget();
		}
		ThrowHelper2.ThrowNotAllowed(target, StringDecoder2.GetString(1579512518));
		return null;
	}
}
