/*
 * Turns a script value into text in a structured, quoted notation, with optional replacer and
 * indentation. Expand sets up the run: a fresh ScopeStack, either a replacer function or a
 * deduplicated property list, and a gap string taken from space. It then wraps the value in a new
 * object under the empty key and serializes that property. SerializeProperty calls a function
 * found under toJsonKey, then the replacer. It unwraps boxed primitives and maps each kind to
 * text, recursing through SerializeArray and SerializeObject. Those two share the indent, gap and
 * stack fields, extending indent for their children and restoring it before they return.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class ValueSerializer2
{
	private readonly EvaluationContext2 context;

	private ScopeStack stack;

	private string indent;

	private string gap;

	private List<ScriptValue> propertyList;

	private ScriptValue replacerFunction = NoValue.Instance;

	private static readonly StringValue toJsonKey = new StringValue(StringTable2.GetString2(2122050362));

	public ValueSerializer2(EvaluationContext2 context)
	{
		this.context = context;
	}

	public ScriptValue Expand(ScriptValue value, ScriptValue replacer, ScriptValue space)
	{
		stack = new ScopeStack(context);
		// A reference value with no replacer returns NoValue right away, before any gap or
		// replacer setup.
		if (value.IsReferenceValue() && replacer == NoValue.Instance)
		{
			return NoValue.Instance;
		}
		if (replacer is ResultValue2 replacerObject)
		{
			if (replacerObject.IsReferenceValue())
			{
				replacerFunction = replacer;
			}
			else if (replacerObject.IsArray())
			{
				propertyList = new List<ScriptValue>();
				uint length = replacerObject.GetLength();
				// Strings are kept, and numbers or BoundExpression and NumericHelpers objects
				// become strings; other elements are skipped and repeats are dropped, so ["a", 1,
				// "a"] gives "a", "1".
				for (int i = 0; i < length; i++)
				{
					StringValue index = StringValue.Create(i);
					ScriptValue element = replacer.GetProperty(index);
					ScriptValue item = ScriptValue.Undefined;
					if (ValueChecks.IsString(element))
					{
						item = element;
					}
					else if (ValueChecks.IsNumber(element))
					{
						item = (ScriptValue)ValueConverter.ConvertToString(element);
					}
					else if (element.IsObject() && (element is BoundExpression || element is NumericHelpers))
					{
						item = (ScriptValue)ValueConverter.ConvertToString(element);
					}
					if (!ValueChecks.IsUndefined(item) && !propertyList.Contains(item))
					{
						propertyList.Add(item);
					}
				}
			}
		}
		// Number and string wrapper objects are first turned into primitives, so they reach the
		// number and string branches below.
		if (space.IsObject())
		{
			ResultValue2 spaceObject = ValueChecks.AsObject(space);
			if (spaceObject.GetClassKind() == JsValueKind.Number)
			{
				space = (ScriptValue)ValueConverter.ToNumberValue(spaceObject);
			}
			else if (spaceObject.GetClassKind() == JsValueKind.String)
			{
				space = ValueConverter.ToStringValue(spaceObject);
			}
		}
		if (ValueChecks.IsNumber(space))
		{
			double count = ((NumberValue)space).Value;
			// A positive count gives that many spaces, capped at 10 and truncated: 4 gives four,
			// 2.7 gives two, 25 gives ten; zero, negative or NaN gives no gap.
			if (count > 0.0)
			{
				gap = new string(' ', (int)Math.Min(10.0, count));
			}
			else
			{
				gap = string.Empty;
			}
		}
		else if (ValueChecks.IsString(space))
		{
			string text = space.ToString();
			// A string space keeps only its first 10 characters.
			gap = ((text.Length <= 10) ? text : text.Substring(0, 10));
		}
		else
		{
			gap = string.Empty;
		}
		// The wrapper lets the top-level value go through the same property path, with the empty
		// key and the wrapper as holder for the replacer.
		ResultValue2 wrapper = context.GetEngine().GetRealm().GetObjectConstructor().Construct(ValueArrayExtensions.EmptyValues);
		wrapper.Assign(StringValue.Empty, new ValueWrapper2(value, ValueKind2.Default));
		return SerializeProperty(StringValue.Empty, wrapper);
	}

	private ScriptValue SerializeProperty(ScriptValue key, ScriptValue holder)
	{
		ScriptValue value = holder.GetPropertyWithReceiver(key, holder);
		bool isBigInt = value is ArrayTag || ValueChecks.IsBigInt(value);
		if (value.IsObject() | isBigInt)
		{
			ScriptValue toJson = value.GetPropertyWithReceiver(toJsonKey, value);
			// A big-int value with nothing under toJsonKey falls back to the property of that name
			// on the BigInt prototype.
			if (ValueChecks.IsUndefined(toJson) & isBigInt)
			{
				toJson = context.GetEngine().GetRealm().GetBigIntConstructor().GetPrototype().GetProperty(toJsonKey);
			}
			if (toJson.IsObject())
			{
				// Only a callable result replaces the value; it is called with the value as this
				// and the key as its one argument.
				if (ValueChecks.AsObject(toJson) is IFunctionApplier function)
				{
					value = function.Apply(value, ValueArrayExtensions.Normalize(new ScriptValue[] { ValueConverter.ToKey(key) }));
				}
			}
		}
		if (!ValueChecks.IsUndefined(replacerFunction))
		{
			// The replacer is called with the holder as this and with the key and current value,
			// after the toJsonKey step.
			value = ((IFunctionApplier)ValueChecks.AsObject(replacerFunction)).Apply(holder, ValueArrayExtensions.Normalize(new ScriptValue[] { ValueConverter.ToKey(key), value }));
		}
		// Boxed numbers, strings and other primitive wrappers are unwrapped here, so the checks
		// below see primitives.
		if (value.IsObject())
		{
			if (value is NumericHelpers)
			{
				value = (ScriptValue)ValueConverter.ToNumberValue(value);
			}
			else if (value is BoundExpression)
			{
				value = (ScriptValue)ValueConverter.ConvertToString(value);
			}
			else if (value is ReferenceValue reference)
			{
				value = reference.GetPrimitiveValue();
			}
			else if (value is ArrayTag bigInt)
			{
				value = bigInt.GetPrimitiveValue();
			}
		}
		// Null and non-finite numbers both give StringValue.PresetF, and booleans give one of two
		// fixed preset strings.
		if (value == JsonNull.Instance)
		{
			return StringValue.PresetF;
		}
		if (ValueChecks.IsBoolean(value))
		{
			if (!((BooleanValue)value).Value)
			{
				return StringValue.PresetS;
			}
			return StringValue.PresetR;
		}
		if (ValueChecks.IsString(value))
		{
			return (ScriptValue)Quote(value.ToString());
		}
		if (ValueChecks.IsNumber(value))
		{
			if (((BooleanValue)Operators2.IsFinite(NoValue.Instance, ValueArrayExtensions.Normalize(new ScriptValue[] { value }))).Value)
			{
				return ValueConverter.ToStringValue(value);
			}
			return StringValue.PresetF;
		}
		if (ValueChecks.IsBigInt(value))
		{
			// A big int that survives the steps above raises a type error instead of producing
			// text.
			ErrorReporter.ThrowTypeError(context.GetEngine(), StringTable2.GetString2(2121121119));
		}
		ResultValue2 obj = value as ResultValue2;
		// Only objects that are not reference values produce structured text; anything else falls
		// through to Undefined, which SerializeObject drops and SerializeArray replaces.
		if (obj != null && !obj.IsReferenceValue())
		{
			if (IsArrayLike(obj))
			{
				return (ScriptValue)SerializeArray(obj);
			}
			// When the interop options supply a serializer, an object holding a host value is
			// serialized by it, and its string is used as returned.
			Func<object, string> serializer = context.GetOptions().GetInteropOptions().GetObjectSerializer();
			IValueHolder3 valueHolder = obj as IValueHolder3;
			if (valueHolder != null && serializer != null)
			{
				return (ScriptValue)serializer(valueHolder.GetValue());
			}
			return (ScriptValue)SerializeObject(obj);
		}
		return ScriptValue.Undefined;
	}

	/// <summary>
	/// Array-like means an ArgumentBuilder, a ConstraintCheckedType whose target is array-like
	/// (checked recursively), or a CachedWrapper that wraps an array.
	/// </summary>
	private static bool IsArrayLike(ResultValue2 value)
	{
		if (value is ArgumentBuilder)
		{
			return true;
		}
		if (value is ConstraintCheckedType checkedType)
		{
			if (IsArrayLike(checkedType.Target))
			{
				return true;
			}
		}
		if (value is CachedWrapper cached)
		{
			if (cached.WrapsArray())
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Wraps the text in double quotes and replaces the quote, the backslash and five control
	/// characters with table strings. Other characters below space and lone surrogates are written
	/// as a prefix plus a formatted code, and everything else is copied unchanged.
	/// </summary>
	private static string Quote(string text)
	{
		using (StringBuilderPool.PooledBuilder pooled = StringBuilderPool.Rent())
		{
			StringBuilder builder = pooled.Builder;
			builder.Append('"');
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				switch (c)
				{
				case '"':
					builder.Append(StringTable2.GetString2(2121172584));
					break;
				case '\\':
					builder.Append(StringTable2.GetString2(2122278373));
					break;
				case '\b':
					builder.Append(StringTable2.GetString2(2122058003));
					break;
				case '\f':
					builder.Append(StringTable2.GetString2(2122044249));
					break;
				case '\n':
					builder.Append(StringTable2.GetString2(2122304199));
					break;
				case '\r':
					builder.Append(StringTable2.GetString2(2122304825));
					break;
				case '\t':
					builder.Append(StringTable2.GetString2(2122304816));
					break;
				default:
					if (char.IsSurrogatePair(text, i))
					{
						builder.Append(text[i]);
						// A valid pair is copied as both halves, and the index skips the low half
						// so it is not handled again.
						i++;
						builder.Append(text[i]);
					}
					else if (c < ' ' || char.IsSurrogate(c))
					{
						builder.Append(StringTable2.GetString2(2122044226));
						builder.Append(((int)c).ToString(StringTable2.GetString2(2122044235)));
					}
					else
					{
						builder.Append(c);
					}
					break;
				}
			}
			builder.Append('"');
			return builder.ToString();
		}
	}

	private string SerializeArray(ResultValue2 array)
	{
		// Each container is pushed before its children are serialized and popped on every return
		// path, including the empty case.
		stack.Push(array);
		string stepback = indent;
		indent += gap;
		List<string> list = new List<string>();
		// Each index from 0 to the converted length is serialized with the array as holder, so the
		// replacer sees the array and the index.
		uint length = ValueConverter.ToUInt32(array.GetPropertyWithReceiver((ScriptValue)Constant.Length, array));
		for (int i = 0; i < length; i++)
		{
			ScriptValue item = SerializeProperty((ScriptValue)i, array);
			if (ValueChecks.IsUndefined(item))
			{
				// An undefined element becomes PresetF so later items keep their positions.
				item = StringValue.PresetF;
			}
			list.Add(item.ToString());
		}
		if (list.Count == 0)
		{
			stack.Pop();
			indent = stepback;
			return StringTable2.GetString2(2122305689);
		}
		string result;
		if (gap == string.Empty)
		{
			result = StringTable2.GetString2(2122302539) + string.Join(StringTable2.GetString2(2122303845), list) + StringTable2.GetString2(2122303913);
		}
		else
		{
			// With a gap, each item goes after a separator and the deeper indent, and the closing
			// part follows the parent's indent. For a two-space gap at top level, items use "  "
			// and the close uses "".
			string str = string.Join(StringTable2.GetString2(2122287161) + indent, list);
			result = StringTable2.GetString2(2121124603) + indent + str + StringTable2.GetString2(2122307293) + stepback + StringTable2.GetString2(2122303913);
		}
		stack.Pop();
		indent = stepback;
		return result;
	}

	private string SerializeObject(ResultValue2 value)
	{
		stack.Push(value);
		List<string> list = new List<string>();
		string stepback = indent;
		indent += gap;
		// A property list from a replacer array replaces the own keys of every object at every
		// depth.
		IEnumerable<ScriptValue> keys = propertyList ?? value.GetOwnPropertyKeys(ResultValue2.TraversalMode.Keys);
		foreach (ScriptValue key in keys)
		{
			ScriptValue item = SerializeProperty(key, value);
			// Members that serialize to undefined are left out entirely, key included.
			if (!ValueChecks.IsUndefined(item))
			{
				string member = Quote(key.ToString()) + StringTable2.GetString2(2122307321);
				if (gap != string.Empty)
				{
					member += StringTable2.GetString2(2122307402);
				}
				member += ValueChecks.ToDisplayString(item);
				list.Add(member);
			}
		}
		string result;
		if (list.Count == 0)
		{
			result = StringTable2.GetString2(2121778096);
		}
		else if (gap == string.Empty)
		{
			result = StringTable2.GetString2(2122302431) + string.Join(StringTable2.GetString2(2122303845), list) + StringTable2.GetString2(2122301679);
		}
		else
		{
			string str = string.Join(StringTable2.GetString2(2122287161) + indent, list);
			result = StringTable2.GetString2(2122314957) + indent + str + StringTable2.GetString2(2122307293) + stepback + StringTable2.GetString2(2122301679);
		}
		stack.Pop();
		indent = stepback;
		return result;
	}
}
