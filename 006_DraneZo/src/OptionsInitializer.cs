/*
 * Builds a plain object whose Context2 is the given ArrayObject. When its properties are defined,
 * it fills four decoded keys: a non-enumerable reference to the constructor function, a
 * configurable writable empty string, the stored name, and a callback bound to ToStringCallback.
 */
using System;

internal sealed partial class OptionsInitializer : ObjectInstanceBase
{
	private readonly ContextState ownerState;
	private readonly InternedText nameValue;
	private readonly ElementRenderer2 constructorValue;

	internal OptionsInitializer(Context6 host, ContextState state, ElementRenderer2 constructorFunction, ArrayObject prototype, InternedText name) : base(host, ScriptValueType.Object)
	{
		ownerState = state;
		nameValue = name;
		constructorValue = constructorFunction;
		Context2 = prototype;
	}

	protected override void DefineInitialProperties()
	{
		var tmp = new ArgumentList(3, false);

		tmp[(CachedString)StringDecoder2.GetString(1580891039)] = new ValueDescriptor((ScriptValue2)constructorValue, BindingFlags2.NonEnumerable);
		tmp[(CachedString)StringDecoder2.GetString(1580488351)] = new ValueDescriptor((ScriptValue2)string.Empty, BindingFlags2.ConfigurableWritable);
		tmp[(CachedString)StringDecoder2.GetString(1580696750)] = new ValueDescriptor((ScriptValue2)nameValue, BindingFlags2.ConfigurableWritable);
		// The callback is named after the same decoded key it is stored under and declares a
		// length of 0. The callback itself is configurable, while the property holding it is
		// configurable and writable.
		tmp[(CachedString)StringDecoder2.GetString(1580888417)] = new ValueDescriptor(new CallbackFunction(GetEngine(), StringDecoder2.GetString(1580888417), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(ToStringCallback), 0, BindingFlags2.Configurable), BindingFlags2.ConfigurableWritable);

		SetProperties(tmp);
	}
}
