/// <summary>
/// Models, wraps and parses values for a script, rendering and style engine, in several small types
/// that work independently. CharSpan2 is a validated start-and-length range with union, ordering
/// and equality. IWrappedAdapter builds its filtered member list once and keeps it in a shared
/// cache field, while ForwardingNodeVisitor passes every traversal call to an inner traversal.
/// DynamicValueNode2 and ChildElement2 store values reached through hashed field access or read
/// from XML. The remaining types map colour-space names, create disposables, and parse or normalize
/// style values through token chains and shared defaults.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Priority(PriorityLevel.Normal)]
internal struct CharSpan2 : System.IEquatable<CharSpan2>, System.IComparable<CharSpan2>
{
	private int start;

	private int length;

	public CharSpan2(int start, int length)
	{
		this = default(CharSpan2);
		// Negative starts are rejected before the length check, so the sum below only has to guard
		// the end.
		if (start < 0)
		{
			throw new System.ArgumentOutOfRangeException(StringTable5.Lookup(-845062310));
		}
		// With default unchecked arithmetic this catches both a negative length (5 + -1 = 4 < 5)
		// and an overflowing end (int.MaxValue + 1 wraps to int.MinValue).
		if (start + length < start)
		{
			throw new System.ArgumentOutOfRangeException(StringTable5.Lookup(-845062289));
		}
		SetStart(start);
		SetLength(length);
	}

	public int GetStart()
	{
		return start;
	}

	private void SetStart(int value)
	{
		start = value;
	}

	/// <summary>
	/// The end is exclusive: start 3 and length 4 cover positions 3 to 6 and give 7.
	/// </summary>
	public int GetEnd()
	{
		return GetStart() + GetLength();
	}

	public int GetLength()
	{
		return length;
	}

	private void SetLength(int value)
	{
		length = value;
	}

	public bool IsEmpty()
	{
		return GetLength() == 0;
	}

	public static bool operator ==(CharSpan2 left, CharSpan2 right)
	{
		return left.Equals(right);
	}

	public static bool operator !=(CharSpan2 left, CharSpan2 right)
	{
		return !left.Equals(right);
	}

	/// <summary>
	/// The result also covers any gap between the inputs: [2,5) and [7,8) give start 2 and length
	/// 6.
	/// </summary>
	public static CharSpan2 Union(CharSpan2 first, CharSpan2 second)
	{
		int unionStart = System.Math.Min(first.GetStart(), second.GetStart());
		int unionEnd = System.Math.Max(first.GetEnd(), second.GetEnd());
		return new CharSpan2(unionStart, unionEnd - unionStart);
	}

	public static CharSpan2 FromStartLength(int start, int length)
	{
		return new CharSpan2(start, length);
	}

	/// <summary>
	/// An end before the start gives a negative length, which the constructor rejects.
	/// </summary>
	public static CharSpan2 FromStartEnd(int start, int end)
	{
		return new CharSpan2(start, end - start);
	}

	public static CharSpan2 Empty()
	{
		return AtPosition(0);
	}

	public static CharSpan2 AtPosition(int position)
	{
		return new CharSpan2(position, 0);
	}

	/// <summary>
	/// Orders by start first, then shorter before longer: (2,5) sorts before (3,1), and (2,1)
	/// before (2,5).
	/// </summary>
	public int CompareTo(CharSpan2 other)
	{
		int num = GetStart() - other.GetStart();
		if (num != 0)
		{
			return num;
		}
		return GetLength() - other.GetLength();
	}

	public bool Equals(CharSpan2 other)
	{
		return GetStart() == other.GetStart() && GetLength() == other.GetLength();
	}

	public override bool Equals(object obj)
	{
		// Any object that is not a CharSpan2, null included, compares unequal.
		if (!(obj is CharSpan2 span))
		{
			return false;
		}
		return Equals(span);
	}

	public override int GetHashCode()
	{
		// Hashes the same two values that Equals compares, so equal spans hash alike.
		return HashHelper.Combine(GetStart(), GetLength());
	}

	public override string ToString()
	{
		string format = StringTable5.Lookup(-845064700);
		// The string shows start and end, not the length.
		return string.Format(format, GetStart(), (object)GetEnd());
	}
}
internal abstract class IWrappedAdapter : Value2, INamed3
{
	/// <summary>
	/// Holds the filter that CreateFilter assigns; it stays null until GetOrCreateCache first runs.
	/// </summary>
	private ArgumentNode cache;

	protected readonly ExecutionContext context;

	protected readonly ConverterContext converter;

	internal AdapterFlags flags;

	private string name;

	public abstract System.Collections.Generic.List<string> GetMemberNames(System.Collections.Generic.List<SccNode> nodes);

	internal abstract MemberDescriptor FindMember(string memberName, System.Collections.Generic.List<MemberLookupEntry> entries);

	public abstract void Prepare();

	public abstract Value2 Copy();

	protected internal abstract int EvaluateSize(System.Collections.Generic.Stack<SccNode> stack, int index);

	protected internal abstract ValueBinding2 ParseNext(System.Collections.Generic.Stack<SccNode> stack, int index, ref int position);

	internal IWrappedAdapter(ExecutionContext context, ConverterContext converter, string name)
		: base(JsValueFlags.Module)
	{
		this.context = context;
		this.converter = converter;
		SetName(name);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public string GetName()
	{
		return name;
	}

	private void SetName(string value)
	{
		name = value;
	}

	/// <summary>
	/// The first call builds the filter from the adapter's member names, and CreateFilter stores it
	/// in the cache field. Later calls return that stored instance without asking the adapter
	/// again.
	/// </summary>
	public static ArgumentNode GetOrCreateCache(IWrappedAdapter adapter)
	{
		ArgumentNode node = adapter.cache;
		if (node == null)
		{
			System.Collections.Generic.List<string> list = adapter.GetMemberNames(null);
			System.Collections.Generic.List<string> list2 = new System.Collections.Generic.List<string>();
			for (int i = 0; i < list.Count; i++)
			{
				string text = list[i];
				MemberDescriptor member = adapter.FindMember(text, null);
				// A name is kept only when FindMember returns a descriptor whose kind differs from
				// the looked-up string. An empty result still creates and caches a filter.
				if (member != null && member.GetKind() != StringTable5.Lookup(-843790724))
				{
					list2.Add(text);
				}
			}
			node = CreateFilter(adapter, list2);
		}
		return node;
	}

	private static AllowListFilter CreateFilter(IWrappedAdapter adapter, System.Collections.Generic.List<string> memberNames)
	{
		AllowListFilter filter = new AllowListFilter(adapter.context, adapter, memberNames);
		adapter.cache = filter;
		return filter;
	}

	/// <summary>
	/// This kind of value has no CLR form. The call is reported to diagnostics and null comes back.
	/// </summary>
	public override object ToClrObject()
	{
		Diagnostics2.ReportUnsupported(null);
		return null;
	}

	public override string ToString()
	{
		return string.Format(StringTable5.Lookup(-845015902), (object)GetTypeName(), (object)GetName());
	}
}
/// <summary>
/// Forwards the context, the enter and leave hooks, and enumeration to the wrapped traversal. The
/// base is constructed with null.
/// </summary>
internal abstract class ForwardingNodeVisitor : TraversalBase
{
	private readonly TraversalBase inner;

	[System.Runtime.CompilerServices.SpecialName]
	public override DocumentContext GetContext()
	{
		return inner.GetContext();
	}

	public override void OnEnter(IRenderContext context)
	{
		inner.OnEnter(context);
	}

	public override void OnLeave(IRenderContext context)
	{
		inner.OnLeave(context);
	}

	public override System.Collections.Generic.IEnumerable<RenderBase3> Enumerate(IRenderContext context, TraversalBase parent)
	{
		// Enumeration is answered by the inner traversal's Traverse, which receives the same
		// parent.
		return inner.Traverse(context, parent);
	}

	protected ForwardingNodeVisitor(TraversalBase inner)
		: base(null)
	{
		this.inner = inner;
	}
}
internal class DynamicValueNode2 : ExceptionWrapper
{
	/// <summary>
	/// Backing slot for the field whose hash is 1512997393. Both the object and the number setters
	/// write it.
	/// </summary>
	public object value;

	public override string GetMessageText()
	{
		string text = string.Empty;
		// Appends, in order: the base message, then three members read from value, each after its
		// own label and converted to text. A fourth label ends the text, followed by a numeric
		// member truncated to int.
		return ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(text, base.GetMessageText()), StringTable5.Lookup(-845038020)), ValueConverter2.ToText(ValueConverter2.GetMember(value, StringTable5.Lookup(-845011199), 1547539107, used: true))), StringTable5.Lookup(-844757322)), ValueConverter2.ToText(ValueConverter2.GetMember(value, StringTable5.Lookup(-843929570), 302979532, used: true))), StringTable5.Lookup(-844756303)), ValueConverter2.ToText(ValueConverter2.GetMember(value, StringTable5.Lookup(-844749187), 1648581351, used: true))), StringTable5.Lookup(-844756051)), ValueConverter2.ToText((int)ValueConverter2.GetNumber(value, StringTable5.Lookup(-845011444), 1981972957, used: true)));
	}

	public override double SetNumberField(string name, int hash, double number, bool strict)
	{
		if (hash == 1512997393)
		{
			// The number is boxed into the object slot, so a later GetField returns it as a
			// double.
			value = number;
			return number;
		}
		return base.SetNumberField(name, hash, number, strict);
	}

	public override object SetField(string name, int hash, object fieldValue, bool strict)
	{
		if (hash == 1512997393)
		{
			value = fieldValue;
			return fieldValue;
		}
		return base.SetField(name, hash, fieldValue, strict);
	}

	public override object GetField(string name, int hash, bool strict, bool inherited, bool asProperty)
	{
		switch (hash)
		{
		case 946786476:
			// A new accessor for this object is built on every read of this hash.
			return new PropertyAccessor(this, StringTable5.Lookup(-844386471), 946786476);
		default:
			if (hash != 1512997393)
			{
				return base.GetField(name, hash, strict, inherited, asProperty);
			}
			return value;
		}
	}

	public override double GetNumberField(string name, int hash, bool strict, bool inherited)
	{
		if (hash == 1512997393)
		{
			// The stored object is converted on each read, so a value stored as text still yields
			// a number.
			return (double)ValueConverter2.ToNumber(value);
		}
		return base.GetNumberField(name, hash, strict, inherited);
	}

	public override void ListProperties(ElementList3<string> names)
	{
		// This object's property name comes before the names the base adds.
		names.Add(StringTable5.Lookup(-843929555));
		base.ListProperties(names);
	}
}
internal sealed class ChildElement2 : ElementInfoBase
{
	private uint version;

	internal uint GetVersion()
	{
		return version;
	}

	internal void SetVersion(uint value)
	{
		version = value;
	}

	/// <summary>
	/// Child elements are read before attributes. The names of both are matched by local name with
	/// case ignored.
	/// </summary>
	internal static ChildElement2 FromXml(System.Xml.XmlNode node)
	{
		ChildElement2 element = new ChildElement2();
		ReadChildNodes(node, element);
		ReadAttributes(node, element);
		return element;
	}

	private static void ReadChildNodes(System.Xml.XmlNode node, ChildElement2 element)
	{
		foreach (System.Xml.XmlNode xmlNode in node.ChildNodes)
		{
			if (xmlNode.LocalName.Equals(StringTable5.Lookup(-844454573), System.StringComparison.OrdinalIgnoreCase))
			{
				// Text that does not parse as uint leaves the count unchanged. A later matching
				// child overwrites an earlier one.
				if (uint.TryParse(xmlNode.InnerText, out var result))
				{
					element.SetFirstCount(result);
				}
			}
			else if (xmlNode.LocalName.Equals(StringTable5.Lookup(-844455771), System.StringComparison.OrdinalIgnoreCase))
			{
				if (uint.TryParse(xmlNode.InnerText, out var result2))
				{
					element.SetSecondCount(result2);
				}
			}
			else if (xmlNode.LocalName.Equals(StringTable5.Lookup(-844181835), System.StringComparison.OrdinalIgnoreCase))
			{
				element.SetText(xmlNode.InnerText);
			}
		}
	}

	private static void ReadAttributes(System.Xml.XmlNode node, ChildElement2 element)
	{
		foreach (System.Xml.XmlAttribute xmlAttribute in node.Attributes)
		{
			if (xmlAttribute.LocalName.Equals(StringTable5.Lookup(-845035548), System.StringComparison.OrdinalIgnoreCase))
			{
				if (uint.TryParse(xmlAttribute.Value, out var result))
				{
					element.SetVersion(result);
				}
			}
			else if (xmlAttribute.LocalName.Equals(StringTable5.Lookup(-844737428), System.StringComparison.OrdinalIgnoreCase))
			{
				// AllowDecimalPoint alone permits no sign, exponent or surrounding whitespace.
				// With the invariant culture, "1.5" parses but "-1.5" and "1,5" leave the offset
				// unset.
				if (double.TryParse(xmlAttribute.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out var result2))
				{
					element.SetFirstOffset(result2);
				}
			}
			else if (xmlAttribute.LocalName.Equals(StringTable5.Lookup(-844739764), System.StringComparison.OrdinalIgnoreCase) && double.TryParse(xmlAttribute.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out var result3))
			{
				element.SetSecondOffset(result3);
			}
		}
	}
}
internal static class DisposableFactory3
{
	public static System.IDisposable GetEmptyDisposable()
	{
		return Disposable.Empty;
	}

	public static System.IDisposable CreateScope(System.Action action)
	{
		// A null action fails here, not later when the scope is disposed.
		ArgumentGuard.ThrowIfNull(action, StringTable5.Lookup(-844999511));
		return new ActionDisposable(action);
	}

	public static CompositeDisposable CreateBuilder()
	{
		return new CompositeDisposable();
	}
}
internal sealed class ColorSpaceConverter3
{
	/// <summary>
	/// Only the two device spaces have names; any other value throws. ParseColorSpace uses the same
	/// two strings, so a name produced here parses back to the same value.
	/// </summary>
	public static string ToName(DraneZo.ColorSpace colorSpace)
	{
		if (colorSpace == DraneZo.ColorSpace.DeviceRGB)
		{
			return StringTable5.Lookup(-844685064);
		}
		if (colorSpace == DraneZo.ColorSpace.DeviceCMYK)
		{
			return StringTable5.Lookup(-844685094);
		}
		throw new System.NotSupportedException(StringTable5.Lookup(-844188936));
	}

	public static DraneZo.ColorSpace ParseColorSpace(string name)
	{
		// The comparison is ordinal and case-sensitive, so a name that differs only in case is
		// unsupported.
		if (name == StringTable5.Lookup(-844685064))
		{
			return DraneZo.ColorSpace.DeviceRGB;
		}
		if (name == StringTable5.Lookup(-844685094))
		{
			return DraneZo.ColorSpace.DeviceCMYK;
		}
		throw new System.NotSupportedException(StringTable5.Lookup(-844188936));
	}
}
internal sealed partial class LookupNode : ElementBase6
{
	public int LookupIndex(int index)
	{
		// Resolves the index through the element's cursor, not through its child list.
		return cursor.Lookup(index);
	}

	public int GetCount()
	{
		return GetChildCount();
	}

	internal sealed partial class LookupNodeFactory : ElementFactoryBase
	{
		public static LookupNode.LookupNodeFactory Create(Device2 device, ByteBuffer buffer)
		{
			return new LookupNode.LookupNodeFactory(device, buffer);
		}

		protected override ElementResult CreateNode(ElementCursor elementCursor)
		{
			// Each node is bound to the factory's device and the cursor it is given.
			return new LookupNode(GetDevice(), elementCursor);
		}
	}
}
/// <summary>
/// Immutable pair of two struct values fixed at construction.
/// </summary>
internal sealed class ObjectCache<T> where T : struct
{
	public readonly T first;

	public readonly T second;

	public ObjectCache(T first, T second)
	{
		this.first = first;
		this.second = second;
	}
}
internal sealed class ElementTokenParser : ErrorFactory
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string Name()
	{
		return StringTable5.Lookup(-844728649);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ValueKind3 Kind()
	{
		return ValueKind3.Src;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsSequence()
	{
		return false;
	}

	public override CssValue ParseList(Token4 token, ParseContext context)
	{
		// Entries are grouped in their own list. A type 24 token opens an entry, a type 0 token
		// closes it, and a second recognised function is added straight to the result.
		ValueList result = new ValueList(mutable: true);
		ValueList entry = null;
		for (; token != null; token = token.GetNext())
		{
			switch (token.GetTokenType())
			{
			case 0:
				// A closing token needs an open entry and must not be the last token, so input of
				// types [24, 0] throws. Input of types [24, 0, 24] yields two entries.
				if (entry == null || token.GetNext() == null)
				{
					throw ParseErrors.UnexpectedToken(token.GetTokenType());
				}
				result.Add(entry);
				entry = null;
				break;
			case 24:
				// A new entry cannot start while another is open, so two type 24 tokens in a row
				// throw.
				if (entry != null)
				{
					throw ParseErrors.UnexpectedToken(token.GetTokenType());
				}
				entry = new ValueList();
				entry.Add(new ImageData3(token.GetText()));
				break;
			case 41:
			{
				string text = token.GetFunctionName();
				if (text == StringTable5.Lookup(-844729575))
				{
					// The first function may only follow a lone type 24 item, which allows one
					// such call per entry.
					if (entry == null || entry.Length != 1)
					{
						throw ParseErrors.UnexpectedToken(token.GetTokenType());
					}
					Token4 argument = token.GetFirstArgument();
					if (argument == null)
					{
						throw ErrorFactory.InvalidValue(token);
					}
					System.Collections.Generic.List<CssValue> list = new System.Collections.Generic.List<CssValue>();
					for (; argument != null; argument = argument.GetNext())
					{
						if (argument.GetTokenType() != 36)
						{
							throw ParseErrors.UnexpectedToken(argument.GetTokenType());
						}
						if (argument.GetNext() == null)
						{
							list.Add(CssTextValue.Create(argument.GetText()));
						}
						else if (argument.GetNext().GetTokenType() == 0)
						{
							list.Add(CssTextValue.Create(argument.GetText()));
							argument = argument.GetNext();
						}
						else
						{
							throw ParseErrors.UnexpectedToken(argument.GetNext().GetTokenType());
						}
					}
					entry.Add(new FunctionCall(text, list.ToArray()));
					break;
				}
				if (text == StringTable5.Lookup(-844952245))
				{
					// The second function stands alone as a result item and cannot sit inside an
					// open entry.
					if (entry != null)
					{
						throw ParseErrors.UnexpectedToken(token.GetTokenType());
					}
					Token4 part = token.GetFirstArgument();
					if (part == null)
					{
						throw ErrorFactory.InvalidValue(token);
					}
					System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
					for (; part != null; part = part.GetNext())
					{
						switch (part.GetTokenType())
						{
						// Type 35 parts are joined with single spaces. A type 36 part must come
						// first, but type 35 parts may follow it.
						case 35:
							if (stringBuilder.Length != 0)
							{
								stringBuilder.Append(' ');
							}
							stringBuilder.Append(part.GetText());
							break;
						case 36:
							if (stringBuilder.Length != 0)
							{
								throw ParseErrors.UnexpectedToken(part.GetTokenType());
							}
							stringBuilder.Append(part.GetText());
							break;
						default:
							throw ParseErrors.UnexpectedToken(part.GetTokenType());
						}
					}
					if (token.GetNext() == null)
					{
						result.Add(new FunctionCall(text, new CssValue[1] { CssTextValue.Create(stringBuilder.ToString()) }));
						break;
					}
					if (token.GetNext().GetTokenType() == 0)
					{
						result.Add(new FunctionCall(text, new CssValue[1] { CssTextValue.Create(stringBuilder.ToString()) }));
						// Consumes the following type 0 token so that the next loop step does not
						// treat it as closing an entry.
						token = token.GetNext();
						break;
					}
					throw ParseErrors.UnexpectedToken(token.GetNext().GetTokenType());
				}
				throw ErrorFactory.InvalidValue(token);
			}
			default:
				throw ParseErrors.UnexpectedToken(token.GetTokenType());
			}
		}
		// The last entry has no closing token after it, so it is added here.
		if (entry != null)
		{
			result.Add(entry);
		}
		return result;
	}

	public override CssValue CreateEmpty()
	{
		return new ValueList(mutable: true);
	}
}
internal sealed class NullCheckExpression : RunBase
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string Name()
	{
		return StringTable5.Lookup(-844704389);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ValueKind3 Kind()
	{
		return ValueKind3.CaretColor;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsSequence()
	{
		return false;
	}

	public override CssValue CreateDefault()
	{
		return Registry6.Defaults.Auto;
	}

	public override CssValue Normalize(Element6 element, ParseContext context, DataType2 dataType, CssStyleDeclaration declaration, CssValue value, int index)
	{
		// A missing value, Auto or CurrentColor resolves to the element's computed value of the
		// Color property. Other values go through the base normalization.
		if (value == null || Registry6.Defaults.Auto == value || Registry6.Defaults.CurrentColor == value)
		{
			return context.GetComputedValue(element, dataType, context.GetProperty(ValueKind3.Color));
		}
		return base.Normalize(element, context, dataType, declaration, value, index);
	}
}
