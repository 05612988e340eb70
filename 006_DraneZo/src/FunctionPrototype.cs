/*
 * Builds the prototype shared by script functions, with the given ObjectPrototype as its own
 * prototype. DefineInitialProperties installs seven string-keyed entries: a value from the context
 * config, four native callbacks and two ShapeProxy slots. It also adds one symbol-keyed
 * HasInstance callback. Apply and CallFunction both end in IColorMixer.Mix and differ only in how
 * they build the argument list. Bind wraps its target in a BoundMethodProxy and derives the
 * proxy's length and name.
 */
using System;

internal sealed class FunctionPrototype : BindingResult2
{
	internal FunctionPrototype(Context6 realm, ContextState intrinsics, ObjectPrototype typedProto)
		: base(realm, intrinsics, InternedText.Empty)
	{
		objectPrototype = typedProto;
		// The own value is zero and flagged only as configurable, not as writable or enumerable.
		ownDescriptor = new ValueDescriptor(CachedNumber.Zero, BindingFlags2.Configurable);
	}

	protected override void DefineInitialProperties()
	{
		ArgumentList properties = new ArgumentList(7, false);
		properties[(CachedString)StringDecoder2.GetString(1580891039)] = new ValueDescriptor(contextState.GetConfig().DataContextGetter(), BindingFlags2.Configurable | BindingFlags2.Writable | BindingFlags2.EnumerableSet);
		properties[(CachedString)StringDecoder2.GetString(1580888417)] = new ValueDescriptor(new CallbackFunction(Engine, StringDecoder2.GetString(1580888417), FunctionToString, 0, BindingFlags2.Configurable), BindingFlags2.Configurable | BindingFlags2.Writable);
		properties[(CachedString)StringDecoder2.GetString(1580891019)] = new ValueDescriptor(new CallbackFunction(Engine, StringDecoder2.GetString(1580891019), Apply, 2, BindingFlags2.Configurable), BindingFlags2.Configurable | BindingFlags2.Writable);
		properties[(CachedString)StringDecoder2.GetString(1580244356)] = new ValueDescriptor(new CallbackFunction(Engine, StringDecoder2.GetString(1580244356), CallFunction, 1, BindingFlags2.Configurable), BindingFlags2.Configurable | BindingFlags2.Writable);
		properties[(CachedString)StringDecoder2.GetString(1580232925)] = new ValueDescriptor(new CallbackFunction(Engine, StringDecoder2.GetString(1580232925), Bind, 1, BindingFlags2.Configurable), BindingFlags2.Configurable | BindingFlags2.Writable);
		properties[(CachedString)StringDecoder2.GetString(1580890550)] = new LinkedShape.ShapeProxy(Engine, BindingFlags2.Configurable);
		properties[(CachedString)StringDecoder2.GetString(1579487008)] = new LinkedShape.ShapeProxy(Engine, BindingFlags2.Configurable);
		SetProperties(properties);
		ExportTable symbols = new ExportTable(1);
		// This symbol entry uses the Set flag variants, not the plain flags used on the
		// string-keyed entries.
		symbols[NameRegistry3.Builtin02] = new ValueDescriptor(new CallbackFunction(Engine, StringDecoder2.GetString(1579487031), HasInstance, 1, BindingFlags2.Configurable), BindingFlags2.ConfigurableSet | BindingFlags2.WritableSet | BindingFlags2.EnumerableSet);
		SetSymbols(symbols);
	}

	private static ScriptValue2 HasInstance(ScriptValue2 thisValue, ScriptValue2[] args)
	{
		// The bool from Accepts is converted to a script value; a missing first argument is
		// whatever ElementAt yields for index 0.
		return (ScriptValue2)thisValue.Accepts(MfnArrayExtensions.ElementAt(args, 0));
	}

	private ScriptValue2 Bind(ScriptValue2 thisValue, ScriptValue2[] args)
	{
		// thisValue must be both IColorMixer and ArrayObject; anything else goes to
		// ThrowNotAllowed and null is returned.
		if (!(thisValue is IColorMixer) || !(thisValue is ArrayObject))
		{
			ThrowHelper2.ThrowNotAllowed(contextState, StringDecoder2.GetString(1579487192));
			return null;
		}
		ArrayObject function = (ArrayObject)thisValue;
		ScriptValue2 boundThis = MfnArrayExtensions.ElementAt(args, 0);
		BoundMethodProxy bound = CreateBoundFunction(function, boundThis, MfnArrayExtensions.SliceFrom(args, 1));
		// Length comes from the target's own length. A non-number or negative infinity gives 0,
		// positive infinity is kept, and otherwise it is the integer minus the bound-argument
		// count, floored at 0. Example: target length 3 with args (t, a, b) gives argCount 2 and
		// length 1; with six args, 3 − 5 is clamped to 0. A target without its own length gives 0.
		CachedNumber length;
		if (function.ContainsOwnProperty(BindFlags.Length))
		{
			ScriptValue2 targetLength = function.Get(BindFlags.Length);
			if (!(targetLength is CachedNumber number))
			{
				length = CachedNumber.Zero;
			}
			else if (number.IsPositiveInfinity())
			{
				length = number;
			}
			else if (number.IsNegativeInfinity())
			{
				length = CachedNumber.Zero;
			}
			else
			{
				long value = (long)Checks.ToInteger(targetLength);
				int argCount = Math.Max(0, args.Length - 1);
				length = CachedNumber.Create((ulong)Math.Max(value - argCount, 0L));
			}
		}
		else
		{
			length = CachedNumber.Zero;
		}
		bound.SetOwnProperty(BindFlags.Length, new ValueDescriptor(length, BindingFlags2.Configurable));
		ScriptValue2 name = function.Get(BindFlags.Name);
		// A non-string name becomes the empty text before SetFunctionName combines it with a
		// decoded string.
		if (!BigNumberHelper.IsString(name))
		{
			name = InternedText.Empty;
		}
		bound.SetFunctionName(name, StringDecoder2.GetString(1579487216));
		return bound;
	}

	private BoundMethodProxy CreateBoundFunction(ArrayObject function, ScriptValue2 boundThis, ScriptValue2[] boundArgs)
	{
		// The bound proxy takes the target's prototype, not this FunctionPrototype.
		ArrayObject prototype = function.GetPrototypeOf();
		return new BoundMethodProxy(Engine, contextState, prototype, function, boundThis, boundArgs);
	}

	private ScriptValue2 FunctionToString(ScriptValue2 thisValue, ScriptValue2[] args)
	{
		// Only an object whose IsCached is true is converted through its own ToString; other
		// values go to ThrowNotAllowed.
		if (BigNumberHelper.IsObject(thisValue) && thisValue.IsCached())
		{
			return (ScriptValue2)thisValue.ToString();
		}
		ThrowHelper2.ThrowNotAllowed(contextState, StringDecoder2.GetString(1579487108));
		return null;
	}

	private ScriptValue2 Apply(ScriptValue2 thisValue, ScriptValue2[] args)
	{
		IColorMixer function = thisValue as IColorMixer;
		if (function == null)
		{
			ThrowHelper2.ThrowNotAllowed(contextState, null);
		}
		ScriptValue2 thisArg = MfnArrayExtensions.ElementAt(args, 0);
		ScriptValue2 argArray = MfnArrayExtensions.ElementAt(args, 1);
		// A null or undefined second argument gives Mix an empty list. Otherwise the array-like is
		// expanded with no element-type filter.
		if (BigNumberHelper.IsNullOrUndefined(argArray))
		{
			return function.Mix(thisArg, MfnArrayExtensions.Empty);
		}
		ScriptValue2[] argList = CreateListFromArrayLike(contextState, argArray, null);
		return function.Mix(thisArg, argList);
	}

	/// <summary>
	/// Accepts only an ArrayObject. A null elementTypes admits every JsValueType listed below, so
	/// callers pass a value only to restrict the types.
	/// </summary>
	internal static ScriptValue2[] CreateListFromArrayLike(ContextState state, ScriptValue2 value, JsValueType? elementTypes)
	{
		ArrayObject obj = value as ArrayObject;
		if (obj == null)
		{
			ThrowHelper2.ThrowNotAllowed(state, null);
		}
		ArrayLikeReader reader = ArrayLikeReader.Create(obj, false);
		if (elementTypes.HasValue)
		{
			return reader.ToArray(elementTypes.Value, false);
		}
		return reader.ToArray(JsValueType.Undefined | JsValueType.Null | JsValueType.Boolean | JsValueType.String | JsValueType.Number | JsValueType.Symbol | JsValueType.Object, false);
	}

	private ScriptValue2 CallFunction(ScriptValue2 thisValue, ScriptValue2[] args)
	{
		IColorMixer function = thisValue as IColorMixer;
		if (!(thisValue is IColorMixer))
		{
			ThrowHelper2.ThrowNotAllowed(contextState, null);
		}
		ScriptValue2[] callArgs = Array.Empty<ScriptValue2>();
		// Arguments after the first are copied to callArgs; with zero or one argument it stays
		// empty. Example: args (t, x, y) calls Mix(t, [x, y]).
		if (args.Length > 1)
		{
			callArgs = new ScriptValue2[args.Length - 1];
			Array.Copy(args, 1, callArgs, 0, args.Length - 1);
		}
		return function.Mix(MfnArrayExtensions.ElementAt(args, 0), callArgs);
	}

	public override ScriptValue2 Call(ScriptValue2 thisValue, ScriptValue2[] args)
	{
		// Calling the prototype itself ignores all arguments and returns Undefined.
		return ScriptValue2.Undefined;
	}
}
