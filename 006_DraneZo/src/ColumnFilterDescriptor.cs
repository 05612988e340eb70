/*
 * Script object built on TypedValue2 with CachedBoolean.False as its wrapped value. It publishes
 * the item binding as a data property and two zero-argument native methods. One method unwraps its
 * receiver to a boolean. The other turns that boolean into one of two interned texts, and rejects
 * receivers that are neither booleans nor TypedValue2 wrappers.
 */
using System;

internal sealed class ColumnFilterDescriptor : TypedValue2
{
	private readonly ContextState state;
	private readonly ItemBinding binding;

	internal ColumnFilterDescriptor(Context6 context, ContextState state, ItemBinding binding, ObjectPrototype prototype) : base(context, CachedBoolean.False)
	{
		this.prototype = prototype;
		this.state = state;
		this.binding = binding;
	}

	protected override void BuildPropertyMap()
	{
		ArgumentList properties = new ArgumentList(3, false);
		properties[(CachedString)StringDecoder2.GetString(1580891039)] = new ValueDescriptor(binding, BindingFlags2.Configurable | BindingFlags2.Writable | BindingFlags2.EnumerableSet);
		// Both methods are wrapped in configurable function objects with arity 0 and share the
		// current function prototype.
		properties[(CachedString)StringDecoder2.GetString(1580888417)] = new ValueDescriptor(new CallbackFunction(GetFunctionPrototype(), StringDecoder2.GetString(1580888417), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(ToBooleanString), 0, BindingFlags2.Configurable), true, false, true);
		properties[(CachedString)StringDecoder2.GetString(1580889037)] = new ValueDescriptor(new CallbackFunction(GetFunctionPrototype(), StringDecoder2.GetString(1580889037), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(GetBooleanValue), 0, BindingFlags2.Configurable), true, false, true);
		SetProperties(properties);
	}

	private ScriptValue2 GetBooleanValue(ScriptValue2 thisObject, ScriptValue2[] arguments)
	{
		// A primitive boolean receiver is returned as it is; a wrapper object yields its stored
		// target instead.
		if (thisObject.Kind == ValueKind4.Boolean)
		{
			return thisObject;
		}
		TypedValue2 typed = thisObject as TypedValue2;
		if (typed != null)
		{
			return typed.GetTarget();
		}
		// Any other receiver is rejected through the shared state; if the helper returns,
		// Undefined is the result.
		ThrowHelper2.ThrowNotAllowed(state, null);
		return ScriptValue2.Undefined;
	}

	private InternedText ToBooleanString(ScriptValue2 thisObject, ScriptValue2[] arguments)
	{
		// The cast assumes GetBooleanValue produced a CachedBoolean, so a wrapper holding some
		// other target throws InvalidCastException; true maps to WellKnownText13 and false to
		// WellKnownText14.
		if (((CachedBoolean)GetBooleanValue(thisObject, MfnArrayExtensions.Empty)).Value)
		{
			return InternedText.WellKnownText13;
		}
		return InternedText.WellKnownText14;
	}
}
