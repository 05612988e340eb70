/*
 * Builds the base object prototype from twelve string-keyed entries: instanceTemplate, ten native
 * callbacks and one LinkedShape accessor pair built from GetProto and SetProto. Definitions made
 * through TryDefineOwnProperty or DefineOwnPropertyCore record in flags whether an array-index,
 * symbol or string key was added. Most callbacks first turn thisValue into an object with
 * Checks.ToObject. The getter and setter lookups walk the chain through GetPrototypeOf, while
 * IsPrototypeOf walks through GetParent.
 */
using System;

internal sealed class ObjectPrototype : ProxyBase2
{
	/// <summary>
	/// Comes from the constructor and becomes the value of the first property, configurable and
	/// writable.
	/// </summary>
	private readonly FunctionModule instanceTemplate;

	/// <summary>
	/// Bits are only ever added here, never cleared.
	/// </summary>
	private PrototypeFlags flags;

	internal ObjectPrototype(Context6 realm, ContextState state, FunctionModule proxy)
		: base(realm, state)
	{
		instanceTemplate = proxy;
	}

	protected override void DefineInitialProperties()
	{
		ArgumentList properties = new ArgumentList(12, false);
		properties[(CachedString)StringDecoder2.GetString(1580891039)] = new ValueDescriptor(instanceTemplate, BindingFlags2.Configurable | BindingFlags2.Writable);
		properties[(CachedString)StringDecoder2.GetString(1579508208)] = new ValueDescriptor(new CallbackFunction(GetEngine(), StringDecoder2.GetString(1579508208), DefineGetter, 2, BindingFlags2.Configurable), BindingFlags2.Configurable | BindingFlags2.Writable);
		properties[(CachedString)StringDecoder2.GetString(1579508121)] = new ValueDescriptor(new CallbackFunction(GetEngine(), StringDecoder2.GetString(1579508121), DefineSetter, 2, BindingFlags2.Configurable), BindingFlags2.Configurable | BindingFlags2.Writable);
		properties[(CachedString)StringDecoder2.GetString(1580838142)] = new ValueDescriptor(new CallbackFunction(GetEngine(), StringDecoder2.GetString(1580838142), LookupGetter, 1, BindingFlags2.Configurable), BindingFlags2.Configurable | BindingFlags2.Writable);
		properties[(CachedString)StringDecoder2.GetString(1580838023)] = new ValueDescriptor(new CallbackFunction(GetEngine(), StringDecoder2.GetString(1580838023), LookupSetter, 1, BindingFlags2.Configurable), BindingFlags2.Configurable | BindingFlags2.Writable);
		// The accessor pair passes false, true as its last two flags, whereas DefineGetter and
		// DefineSetter pass true, true.
		properties[(CachedString)StringDecoder2.GetString(1579555935)] = new LinkedShape(new CallbackFunction(GetEngine(), StringDecoder2.GetString(1579508134), GetProto, 0, BindingFlags2.Configurable), new CallbackFunction(GetEngine(), StringDecoder2.GetString(1579508146), SetProto, 0, BindingFlags2.Configurable), false, true);
		properties[(CachedString)StringDecoder2.GetString(1580888417)] = new ValueDescriptor(new CallbackFunction(GetEngine(), StringDecoder2.GetString(1580888417), ObjectToString, 0, BindingFlags2.Configurable), BindingFlags2.Configurable | BindingFlags2.Writable);
		properties[(CachedString)StringDecoder2.GetString(1580888438)] = new ValueDescriptor(new CallbackFunction(GetEngine(), StringDecoder2.GetString(1580888438), ToLocaleString, 0, BindingFlags2.Configurable), BindingFlags2.Configurable | BindingFlags2.Writable);
		properties[(CachedString)StringDecoder2.GetString(1580889037)] = new ValueDescriptor(new CallbackFunction(GetEngine(), StringDecoder2.GetString(1580889037), ValueOf, 0, BindingFlags2.Configurable), BindingFlags2.Configurable | BindingFlags2.Writable);
		properties[(CachedString)StringDecoder2.GetString(1580837896)] = new ValueDescriptor(new CallbackFunction(GetEngine(), StringDecoder2.GetString(1580837896), HasOwnProperty, 1, BindingFlags2.Configurable), BindingFlags2.Configurable | BindingFlags2.Writable);
		properties[(CachedString)StringDecoder2.GetString(1580837911)] = new ValueDescriptor(new CallbackFunction(GetEngine(), StringDecoder2.GetString(1580837911), IsPrototypeOf, 1, BindingFlags2.Configurable), BindingFlags2.Configurable | BindingFlags2.Writable);
		properties[(CachedString)StringDecoder2.GetString(1580837923)] = new ValueDescriptor(new CallbackFunction(GetEngine(), StringDecoder2.GetString(1580837923), PropertyIsEnumerable, 1, BindingFlags2.Configurable), BindingFlags2.Configurable | BindingFlags2.Writable);
		SetProperties(properties);
	}

	public override bool TryDefineOwnProperty(ScriptValue2 propertyName, ValueDescriptor desc)
	{
		// Both define paths record the key kind before delegating, so flags covers keys added by
		// either route.
		TrackPropertyKey(propertyName);
		return base.TryDefineOwnProperty(propertyName, desc);
	}

	protected internal override void DefineOwnPropertyCore(ScriptValue2 propertyName, ValueDescriptor desc)
	{
		TrackPropertyKey(propertyName);
		base.DefineOwnPropertyCore(propertyName, desc);
	}

	private void TrackPropertyKey(ScriptValue2 propertyName)
	{
		// EnsureInitialized is called before any flag is recorded. An array-index key sets only
		// ArrayIndexKey; any other key sets SymbolKey or StringKey depending on IsSymbol.
		EnsureInitialized();
		if (ArrayIndexHelper.TryGetIndex(propertyName, out uint _))
		{
			flags |= PrototypeFlags.ArrayIndexKey;
			return;
		}
		flags |= BigNumberHelper.IsSymbol(propertyName) ? PrototypeFlags.SymbolKey : PrototypeFlags.StringKey;
	}

	/// <summary>
	/// Installs an accessor that has only a getter and is enumerable and configurable; it is merged
	/// with any existing own property, and a refused define throws. A non-callable getter throws.
	/// </summary>
	private ScriptValue2 DefineGetter(ScriptValue2 thisValue, ScriptValue2[] args)
	{
		ArrayObject obj = Checks.ToObject(target, thisValue);
		ScriptValue2 property = MfnArrayExtensions.ElementAt(args, 0);
		ScriptValue2 getter = MfnArrayExtensions.ElementAt(args, 1);
		if (!getter.IsCached())
		{
			ThrowHelper2.ThrowNotAllowed(target, StringDecoder2.GetString(1579507806));
		}
		// A null setter here is treated as absent, so an existing setter on the property is kept.
		LinkedShape descriptor = new LinkedShape(getter, null, true, true);
		// The key is converted only after the getter check, so a rejected getter never reaches
		// ToPropertyKey.
		ScriptValue2 key = Checks.ToPropertyKey(property);
		obj.DefinePropertyOrThrow(key, descriptor);
		return ScriptValue2.Undefined;
	}

	/// <summary>
	/// Mirrors DefineGetter with the getter slot left null, so the define supplies only a setter.
	/// </summary>
	private ScriptValue2 DefineSetter(ScriptValue2 thisValue, ScriptValue2[] args)
	{
		ArrayObject obj = Checks.ToObject(target, thisValue);
		ScriptValue2 property = MfnArrayExtensions.ElementAt(args, 0);
		ScriptValue2 setter = MfnArrayExtensions.ElementAt(args, 1);
		if (!setter.IsCached())
		{
			ThrowHelper2.ThrowNotAllowed(target, StringDecoder2.GetString(1579507806));
		}
		LinkedShape descriptor = new LinkedShape(null, setter, true, true);
		ScriptValue2 key = Checks.ToPropertyKey(property);
		obj.DefinePropertyOrThrow(key, descriptor);
		return ScriptValue2.Undefined;
	}

	/// <summary>
	/// Walks from the object up its prototype chain, and the first level holding an own descriptor
	/// for the key ends the search. That descriptor yields GetPrimary when HasAnySource is true;
	/// otherwise the result is Undefined, so such a descriptor hides any getter further up. A null
	/// prototype also ends the walk with Undefined.
	/// </summary>
	private ScriptValue2 LookupGetter(ScriptValue2 thisValue, ScriptValue2[] args)
	{
		ArrayObject obj = Checks.ToObject(target, thisValue);
		ScriptValue2 property = Checks.ToPropertyKey(MfnArrayExtensions.ElementAt(args, 0));
		do
		{
			ValueDescriptor desc = obj.GetStatus(property);
			if (!ReferenceEquals(desc, ValueDescriptor.Default))
			{
				if (desc.HasAnySource())
				{
					return desc.GetPrimary() ?? ScriptValue2.Undefined;
				}
				return ScriptValue2.Undefined;
			}
			obj = obj.GetPrototypeOf();
		}
		while (obj != null);
		return ScriptValue2.Undefined;
	}

	/// <summary>
	/// Same walk as LookupGetter, but returns GetSecondary from the first descriptor found.
	/// </summary>
	private ScriptValue2 LookupSetter(ScriptValue2 thisValue, ScriptValue2[] args)
	{
		ArrayObject obj = Checks.ToObject(target, thisValue);
		ScriptValue2 property = Checks.ToPropertyKey(MfnArrayExtensions.ElementAt(args, 0));
		do
		{
			ValueDescriptor desc = obj.GetStatus(property);
			if (!ReferenceEquals(desc, ValueDescriptor.Default))
			{
				if (desc.HasAnySource())
				{
					return desc.GetSecondary() ?? ScriptValue2.Undefined;
				}
				return ScriptValue2.Undefined;
			}
			obj = obj.GetPrototypeOf();
		}
		while (obj != null);
		return ScriptValue2.Undefined;
	}

	private ScriptValue2 PropertyIsEnumerable(ScriptValue2 thisValue, ScriptValue2[] args)
	{
		ScriptValue2 property = Checks.ToPropertyKey(args[0]);
		// Only the object's own descriptor is checked, not the prototype chain; the shared Default
		// sentinel means absent and gives false.
		ValueDescriptor desc = Checks.ToObject(target, thisValue).GetStatus(property);
		if (ReferenceEquals(desc, ValueDescriptor.Default))
		{
			return CachedBoolean.False;
		}
		return (ScriptValue2)desc.IsEnabled();
	}

	private ScriptValue2 ValueOf(ScriptValue2 thisValue, ScriptValue2[] args)
	{
		// Returns the object conversion of thisValue itself, not a primitive.
		return Checks.ToObject(target, thisValue);
	}

	/// <summary>
	/// Starts at the argument's parent, not the argument itself, so an object is never reported as
	/// its own prototype. Example: if a's parent is p and p's parent is q, calling this on q
	/// returns true after two steps. A null parent ends with false. A non-object argument returns
	/// false before thisValue is converted.
	/// </summary>
	private ScriptValue2 IsPrototypeOf(ScriptValue2 thisValue, ScriptValue2[] args)
	{
		ScriptValue2 value = args[0];
		if (!BigNumberHelper.IsObject(value))
		{
			return CachedBoolean.False;
		}
		ArrayObject current = BigNumberHelper.AsObject(value);
		ArrayObject obj = Checks.ToObject(target, thisValue);
		do
		{
			current = current.GetParent();
			if ((object)current == null)
			{
				return CachedBoolean.False;
			}
		}
		while (!ReferenceEquals(obj, current));
		return CachedBoolean.True;
	}

	private ScriptValue2 ToLocaleString(ScriptValue2 thisValue, ScriptValue2[] args)
	{
		// Invokes the member that thisValue exposes under the same decoded name used for the
		// string-conversion entry, with no arguments.
		return Invoke(thisValue, (ScriptValue2)StringDecoder2.GetString(1580888417), Array.Empty<ScriptValue2>());
	}

	internal ScriptValue2 ObjectToString(ScriptValue2 thisValue, ScriptValue2[] args)
	{
		// Undefined and null each return a fixed decoded string before any object conversion.
		// Otherwise the tag is read from NameRegistry3.Builtin12. If that tag is not a string, the
		// fallback order is: CanWrite true, then IsCached true, then the value type. The chosen
		// tag is then placed between two decoded strings.
		if (BigNumberHelper.IsUndefined(thisValue))
		{
			return (ScriptValue2)StringDecoder2.GetString(1579507837);
		}
		if (BigNumberHelper.IsNull(thisValue))
		{
			return (ScriptValue2)StringDecoder2.GetString(1579507716);
		}
		ArrayObject obj = Checks.ToObject(target, thisValue);
		bool isArray = obj.CanWrite();
		ScriptValue2 tag = obj.Get(NameRegistry3.Builtin12);
		if (!BigNumberHelper.IsString(tag))
		{
			if (isArray)
			{
				tag = (ScriptValue2)StringDecoder2.GetString(1580927358);
			}
			else if (obj.IsCached())
			{
				tag = (ScriptValue2)StringDecoder2.GetString(1580461394);
			}
			else
			{
				// A ProxyNode always reports Object rather than its own value type.
				tag = (ScriptValue2)(obj is ProxyNode ? ScriptValueType.Object : obj.GetValueType()).ToString();
			}
		}
		return (ScriptValue2)string.Concat(StringDecoder2.GetString(1580838060), tag?.ToString(), StringDecoder2.GetString(1580709332));
	}

	private ScriptValue2 HasOwnProperty(ScriptValue2 thisValue, ScriptValue2[] args)
	{
		ScriptValue2 property = Checks.ToPropertyKey(args[0]);
		// Any own descriptor other than the shared Default sentinel counts as present; inherited
		// properties are not consulted.
		return (ScriptValue2)!ReferenceEquals(Checks.ToObject(target, thisValue).GetStatus(property), ValueDescriptor.Default);
	}

	private ScriptValue2 GetProto(ScriptValue2 thisValue, ScriptValue2[] args)
	{
		ScriptValue2 prototype = Checks.ToObject(target, thisValue).GetPrototypeOf();
		// A missing prototype comes back as script Null, not as a C# null.
		return prototype ?? ScriptValue2.Null;
	}

	private ScriptValue2 SetProto(ScriptValue2 thisValue, ScriptValue2[] args)
	{
		// After the coercibility check, a proto that is neither an object nor null, or a receiver
		// that is not an ArrayObject, returns Undefined without any change. Otherwise a false
		// result from CanAdd goes to ThrowNotAllowed. Every path that returns gives Undefined.
		Checks.RequireObjectCoercible(Engine, thisValue);
		ScriptValue2 proto = MfnArrayExtensions.ElementAt(args, 0);
		if ((!BigNumberHelper.IsObject(proto) && !BigNumberHelper.IsNull(proto)) || !(thisValue is ArrayObject obj))
		{
			return ScriptValue2.Undefined;
		}
		if (!obj.CanAdd(proto))
		{
			ThrowHelper2.ThrowNotAllowed(target, StringDecoder2.GetString(1579507728));
		}
		return ScriptValue2.Undefined;
	}
}
