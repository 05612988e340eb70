/*
 * Defines a quantity type that turns its amount into a comparable base value, plus several small
 * classes that plug into surrounding frameworks through overrides. Quantity2 gets its amount from
 * a QuantityBuilder, but its ordering, equality and hash reflect that amount only after Initialize
 * runs. QuantityOps does the normalizing and the arithmetic on base values. ObjectSurrogate and
 * AngleSurrogate read operands from an ExecutionContext and push their results back onto it.
 * XmlWriterVisitor turns visited nodes into tagged text, and the remaining classes store or format
 * SVG segment coordinates or forward reads to other objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

[ComVisible(true)]
[Scope(ElementKind.Class)]
internal abstract class Quantity2 : Measurement
{
	/// <summary>
	/// Amount after normalizing by QuantityOps.Convert. Every comparison, equality check and the
	/// hash use this rather than amount, and it stays 0 until Initialize runs.
	/// </summary>
	private double baseValue;
	/// <summary>
	/// Cached by Initialize, so GetHashCode returns 0 until then.
	/// </summary>
	private int hashCode;
	private readonly double amount;
	/// <summary>
	/// The builder this quantity was made from, kept as its ValueHolder and handed back by
	/// GetSourceData.
	/// </summary>
	private Measurement.ValueHolder sourceData;

	/// <summary>
	/// Subclasses supply the conversion rule. QuantityOps.Convert calls it toward the parent kind,
	/// and ConvertTo calls it from the parent kind outward.
	/// </summary>
	protected abstract double ConvertValue(double value, TagKind source, TagKind target);

	/// <summary>
	/// Copies the builder's stored value into amount without normalizing it, so Initialize must be
	/// called before comparing or hashing.
	/// </summary>
	internal Quantity2(Quantity2.QuantityBuilder builder) : base(builder)
	{
		this.SetSourceData(builder);
		this.amount = builder.GetStoredValue();
	}

	internal Measurement.ValueHolder GetSourceData()
	{
		return this.sourceData;
	}

	private void SetSourceData(Measurement.ValueHolder holder)
	{
		this.sourceData = holder;
	}

	public double GetAmount()
	{
		return this.amount;
	}

	internal void Initialize(Measurement.ValueHolder holder)
	{
		Quantity2 self = this;
		// self is passed by ref only because Convert's signature requires it. Example: if
		// ConvertValue turns the amount into 0.12345, rounding keeps 0.123 and a parent level of
		// 1000 gives a base value of 123.
		this.baseValue = Quantity2.QuantityOps.Convert(this.amount, ref self);
		// Combines the token's hash with the base value's hash once, so later changes show up only
		// if Initialize runs again.
		this.hashCode = HashCombiner2.Combine(this.Token().GetHashCode(), this.baseValue.GetHashCode());
	}

	public int CompareTo(Quantity2 other)
	{
		// A null argument throws instead of being ordered first.
		if (other == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580340764));
		}
		// Quantities whose tokens carry different codes can't be ordered and throw an
		// ArgumentException.
		if (this.Token().GetCode() != other.Token().GetCode())
		{
			throw new ArgumentException(String.Format(StringDecoder2.GetString(1580340753), (object)other));
		}
		// Ordering looks at baseValue alone. A NaN base value fails both tests and returns 1.
		if (this.baseValue < other.baseValue)
		{
			return -1;
		}
		if (this.baseValue == other.baseValue)
		{
			return 0;
		}
		return 1;
	}

	public override bool Equals(Measurement other)
	{
		Quantity2 target = other as Quantity2;
		if (target == null)
		{
			return false;
		}
		// The same instance returns true before the code check runs.
		if ((object)this == (object)target)
		{
			return true;
		}
		if (this.Token().GetCode() != target.Token().GetCode())
		{
			return false;
		}
		// This is an exact double comparison, so base values that differ only by floating error
		// count as unequal.
		return this.baseValue == target.baseValue;
	}

	public override int GetHashCode()
	{
		return this.hashCode;
	}

	public override string ToString()
	{
		// Shows the original amount, not the normalized base value, formatted with
		// Resources2.Culture.
		return this.GetAmount().ToString((IFormatProvider)Resources2.Culture);
	}

	public double ConvertTo(TagKind target)
	{
		// A null target throws before any conversion happens.
		if ((object)target == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580340785));
		}
		// Divides out the parent's level and converts from the parent kind to the target. Example:
		// a base value of 123 with parent level 1000 passes 0.123 into ConvertValue.
		return this.ConvertValue(this.baseValue / this.Token().GetParent().GetLevel(), this.Token().GetParent(), target);
	}

	internal sealed class QuantityOps
	{
		public static double Convert(double value, ref Quantity2 quantity)
		{
			// A token that is its own parent is only scaled. Any other token is first converted
			// into its parent's kind.
			if (quantity.Token().GetParent() != quantity.Token())
			{
				value = quantity.ConvertValue(value, quantity.Token(), quantity.Token().GetParent());
				// Rounds to three decimals, with midpoints going away from zero, before scaling by
				// the parent's level.
				value = System.Math.Round(value, 3, System.MidpointRounding.AwayFromZero);
			}
			return value * quantity.Token().GetParent().GetLevel();
		}

		public static double Add(Quantity2 left, Quantity2 right)
		{
			// The result is expressed in the left operand's parent unit. Example: base values 123
			// and 877 with level 1000 give 1.0.
			return (left.baseValue + right.baseValue) / left.Token().GetParent().GetLevel();
		}

		public static double Subtract(Quantity2 left, Quantity2 right)
		{
			// Uses the same scaling as Add. Base values 877 and 123 with level 1000 give 0.754.
			return (left.baseValue - right.baseValue) / left.Token().GetParent().GetLevel();
		}

		/// <summary>
		/// These comparisons read base values directly and skip the code check that CompareTo
		/// makes.
		/// </summary>
		public static bool Equal(Quantity2 left, Quantity2 right)
		{
			return left.baseValue == right.baseValue;
		}

		public static bool Less(Quantity2 left, Quantity2 right)
		{
			return left.baseValue < right.baseValue;
		}

		public static bool LessOrEqual(Quantity2 left, Quantity2 right)
		{
			return left.baseValue <= right.baseValue;
		}

		public static bool Greater(Quantity2 left, Quantity2 right)
		{
			return left.baseValue > right.baseValue;
		}

		public static bool GreaterOrEqual(Quantity2 left, Quantity2 right)
		{
			return left.baseValue >= right.baseValue;
		}
	}

	/// <summary>
	/// Carries the raw amount into the Quantity2 constructor and also becomes that quantity's
	/// ValueHolder.
	/// </summary>
	internal class QuantityBuilder : Measurement.ValueHolder
	{
		private double storedValue;

		public double GetStoredValue()
		{
			return this.storedValue;
		}

		public void SetStoredValue(double value)
		{
			this.storedValue = value;
		}
	}
}

internal sealed class DataBlock : NamedEntry2
{
	private GlyphRangeTable table;
	private List<ushort> indices = new List<ushort>();

	internal DataBlock(long offset, int length) : base(offset, length)
	{
	}

	public GlyphRangeTable GetTable()
	{
		return this.table;
	}

	public int GetIndexCount()
	{
		return this.indices.Count;
	}

	public ushort[] ToIndexArray()
	{
		// ToArray returns a copy, so changes to the array don't reach the stored list.
		return this.indices.ToArray();
	}

	internal override string GetName()
	{
		return StringDecoder2.GetString(1580480215);
	}
}

internal sealed class ElementCollection2 : ItemList10, IOptionList, IEnumerable<Element6>, IEnumerable
{
	/// <summary>
	///     Gets item directly from list.
	/// </summary>
	Element6 IOptionList.this[string name]
	{
		get
		{
			// Name lookups go through NamedItem2, which defers to the base list.
			return this.NamedItem2(name);
		}
	}

	/// <summary>
	///     Gets item at the specified position.
	/// </summary>
	Element6 IOptionList.this[int index]
	{
		get
		{
			return this[index];
		}
	}

	public Element6 NamedItem2(string name)
	{
		return base.NamedItem2(name);
	}

	int IOptionList.Length2
	{
		get
		{
			return this.Length;
		}
	}

	public override Type GetContractType()
	{
		// Reports IOptionList as the contract this collection exposes.
		return typeof(IOptionList);
	}
}

internal sealed class OpaqueValue : ProtocolMessage
{
	/// <summary>
	/// The wrapped object, which SetValue can replace later.
	/// </summary>
	private object value;

	public OpaqueValue(object value) : base(StringDecoder2.GetString(1580693739), true)
	{
		this.value = value;
	}

	public object GetValue()
	{
		return this.value;
	}

	public void SetValue(object value)
	{
		this.value = value;
	}

	/// <summary>
	/// Hashing, equality, cloning, processing and summary all throw for this message, so it can't
	/// act as a dictionary key or be copied.
	/// </summary>
	public override int GetHashCode()
	{
		throw new Exception(StringDecoder2.GetString(1580234195));
	}

	public override bool Equals(object obj)
	{
		throw new Exception(StringDecoder2.GetString(1580234195));
	}

	public override object Clone()
	{
		throw new Exception(StringDecoder2.GetString(1580234195));
	}

	public override ProtocolMessage CloneMessage()
	{
		throw new Exception(StringDecoder2.GetString(1580234195));
	}

	public override string GetDescription()
	{
		return StringDecoder2.GetString(1580693739);
	}

	public override bool Process(ExecutionContext context)
	{
		throw new Exception(StringDecoder2.GetString(1580234195));
	}

	public bool Execute(ExecutionContext context)
	{
		// Forwards to Process, which throws.
		return this.Process(context);
	}

	public override string GetSummary()
	{
		throw new Exception(StringDecoder2.GetString(1580234195));
	}

	public override string ToString()
	{
		// Delegates to the wrapped object, so a null value raises NullReferenceException here and
		// in DescribeText.
		return this.value.ToString();
	}

	public string DescribeText()
	{
		return this.ToString();
	}
}

[Serializable]
internal sealed class ObjectSurrogate : ProviderRegistry4
{
	private bool initialized = false;

	public ObjectSurrogate()
	{
		if (!this.initialized)
		{
			this.InitializeTypes();
			this.initialized = true;
		}
	}

	public ObjectSurrogate(SerializationInfo info, StreamingContext context)
	{
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580380893);
	}

	private void InitializeTypes()
	{
		// Lists a single ProtocolMessage as the allowed type.
		this.allowedTypes = new Type[] { typeof(ProtocolMessage) };
	}

	public override bool Process(ExecutionContext context)
	{
		// Takes the lookup key off the context before searching the binding table.
		ProtocolMessage key = context.PopTyped();
		ConfigTable entry = context.GetBindingTable().GetItem(key);
		if (entry == null)
		{
			// A miss pushes only false, while a hit pushes the entry and then true. Callers
			// therefore read the flag first and read the entry beneath it only when the flag is
			// true.
			context.Append(false);
		}
		else
		{
			context.Append((ProtocolMessage)entry);
			context.Append(true);
		}
		return true;
	}
}

[Serializable]
internal sealed class AngleSurrogate : BuiltinObjectList
{
	private bool initialized = false;

	public AngleSurrogate()
	{
		if (!this.initialized)
		{
			this.InitializeTypes();
			this.initialized = true;
		}
	}

	public AngleSurrogate(SerializationInfo info, StreamingContext context)
	{
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580232775);
	}

	private void InitializeTypes()
	{
		this.allowedTypes = new Type[] { typeof(NumericValue3), typeof(NumericValue3) };
	}

	public override bool Process(ExecutionContext context)
	{
		// The first value read serves as the x component for Atan2, and the second as the y
		// component.
		NumericValue3 denominator = context.PeekDnh();
		NumericValue3 numerator = context.PeekDnh();
		// When both components are zero there is no direction, so an error is sent instead of a
		// result.
		if (denominator.ToDouble() == 0d && numerator.ToDouble() == 0d)
		{
			ProtocolMessage.SendError(context, new NamedTypeInfo2());
		}
		else
		{
			// 57.29577951308232 is 180 divided by pi and turns Atan2's radians into degrees.
			// Example: numerator -1 and denominator 0 give -pi/2, which is -90.
			double angle = System.Math.Atan2(numerator.ToDouble(), denominator.ToDouble()) * 57.29577951308232;
			// Negative angles move up a full turn so results lie from 0 up to below 360, and the
			// -90 above becomes 270.
			if (angle < 0d)
			{
				angle += 360d;
			}
			context.Append(angle);
		}
		return true;
	}
}

internal sealed class XmlWriterVisitor : NodeWriter2
{
	/// <summary>
	/// Writes a start tag on a new line, then the text exactly as given, then the closing tag on
	/// the same line. Callers escape text themselves where that is needed.
	/// </summary>
	private void WriteElement(string name, string text, ExecutionScope scope)
	{
		this.WriteStartTag(name, scope);
		this.Write(text);
		this.Write(StringDecoder2.GetString(1580446660), new object[] { '<', '/', name, '>' });
	}

	private void WriteStartTag(string name, ExecutionScope scope)
	{
		// Every tag starts on a new line taken from the engine's NewLine.
		this.Write(scope.GetEngine().NewLine);
		this.Write(StringDecoder2.GetString(1580446467), '<', name, '>');
	}

	private void WriteEndTag(string name, ExecutionScope scope)
	{
		this.Write(scope.GetEngine().NewLine);
		this.Write(StringDecoder2.GetString(1580446660), new object[] { '<', '/', name, '>' });
	}

	public override void Enter(Document3 document, ExecutionScope scope)
	{
		// Enter and Exit write the same name, so nested visits produce nested tags.
		this.WriteStartTag(StringDecoder2.GetString(1580446586), scope);
	}

	public override void Exit(Document3 document, ExecutionScope scope)
	{
		this.WriteEndTag(StringDecoder2.GetString(1580446586), scope);
	}

	public override void EnterChildren(IList<ResultFilter> filters, ExecutionScope scope)
	{
		this.WriteStartTag(StringDecoder2.GetString(1580445864), scope);
	}

	public override void ExitChildren(IList<ResultFilter> filters, ExecutionScope scope)
	{
		this.WriteEndTag(StringDecoder2.GetString(1580445864), scope);
	}

	public override void Enter(IHandler handler, ExecutionScope scope)
	{
		this.WriteStartTag(StringDecoder2.GetString(1580446673), scope);
	}

	public override void Exit(IHandler handler, ExecutionScope scope)
	{
		this.WriteEndTag(StringDecoder2.GetString(1580446673), scope);
	}

	public override void Enter(ContentWrapper2 content, ExecutionScope scope)
	{
		this.WriteStartTag(StringDecoder2.GetString(1580442238), scope);
	}

	public override void Exit(ContentWrapper2 content, ExecutionScope scope)
	{
		this.WriteEndTag(StringDecoder2.GetString(1580442238), scope);
	}

	public override void Visit(Document3 document, ExecutionScope scope)
	{
		string name = StringDecoder2.GetString(1580445886);
		bool valid = document.AllValid();
		// bool.ToString gives True or False, and lowercasing turns these into true or false.
		string text = valid.ToString().ToLower();
		this.WriteElement(name, text, scope);
	}

	public override void Visit(IIdentityProvider provider, ExecutionScope scope)
	{
		this.WriteElement(StringDecoder2.GetString(1580486918), provider.GetNamespaceUri(), scope);
	}

	public override void Visit(NamedItemSet items, ExecutionScope scope)
	{
		this.WriteElement(StringDecoder2.GetString(1580446540), items.GetNamespaceUri(), scope);
	}

	public override void Visit(IFormatOptions options, ExecutionScope scope)
	{
		this.WriteElement(StringDecoder2.GetString(1580698809), options.GetName(), scope);
		// Only the option's text goes through EscapeXml. Its name and the namespace URIs are
		// written raw.
		this.WriteElement(StringDecoder2.GetString(1580670824), this.EscapeXml(options.GetText()), scope);
	}

	public override void WriteNode(ContentWrapper2 content, ExecutionScope scope)
	{
		this.Write(StringDecoder2.GetString(1580446719));
		// Surrounds the base output with two fixed strings.
		base.WriteNode(content, scope);
		this.Write(StringDecoder2.GetString(1580446607));
	}

	private string EscapeXml(string text)
	{
		// The first pass works out the exact output size. '&' adds 4 characters for "&amp;", and
		// '<' or '>' add 3 each for "&lt;" and "&gt;".
		int length = text.Length;
		foreach (char c in text)
		{
			if (c == '&')
			{
				length += 4;
			}
			else if (c == '<' || c == '>')
			{
				length += 3;
			}
		}
		// When nothing needs escaping, the same string comes back without any allocation.
		if (length == text.Length)
		{
			return text;
		}
		// The second pass fills the buffer exactly, so both loops must test the same characters.
		// Example: a<b&c has length 5 + 3 + 4 = 12 and becomes a&lt;b&amp;c. Quotes pass through
		// unchanged.
		char[] buffer = new char[length];
		int position = 0;
		foreach (char c in text)
		{
			if (c == '&')
			{
				buffer[position++] = '&';
				buffer[position++] = 'a';
				buffer[position++] = 'm';
				buffer[position++] = 'p';
				buffer[position++] = ';';
			}
			else if (c == '<')
			{
				buffer[position++] = '&';
				buffer[position++] = 'l';
				buffer[position++] = 't';
				buffer[position++] = ';';
			}
			else if (c == '>')
			{
				buffer[position++] = '&';
				buffer[position++] = 'g';
				buffer[position++] = 't';
				buffer[position++] = ';';
			}
			else
			{
				buffer[position++] = c;
			}
		}
		return new string(buffer);
	}
}

internal sealed class SqrtAbsOperator : IScaler
{
	public double Scale(double value)
	{
		// Taking the absolute value first keeps negatives from producing NaN, so -9 scales to 3. A
		// NaN input still returns NaN.
		return System.Math.Sqrt(System.Math.Abs(value));
	}
}

/// <summary>
/// A mutable value type grouping a start, a length and an owning JoiningType. Copies change
/// independently.
/// </summary>
internal struct IndexedEntry
{
	public int Start;
	public int Length;
	public JoiningType Owner;

	public IndexedEntry(int start, int length, JoiningType owner)
	{
		this.Start = start;
		this.Length = length;
		this.Owner = owner;
	}
}

internal sealed class QuantityFactory : ObjectValueParser
{
	internal override string GetTypeName()
	{
		return StringDecoder2.GetString(1580378968);
	}

	internal override Quantity2 ReadValue(Canvas canvas)
	{
		// The current quantity comes from the canvas's surface, and ReadDefaultValue reads the
		// default from that same surface.
		return canvas.GetSurface().GetQuantity();
	}

	internal override Quantity2 ReadDefaultValue(Canvas canvas)
	{
		return canvas.GetSurface().GetDefaultQuantity();
	}
}

[ComVisible(true)]
[Scriptable]
[Tag("SVGPathSegCurvetoQuadraticRel")]
[Scope(ElementKind.Class)]
internal sealed class QuadraticRelSegment : PathSeg
{
	/// <summary>
	/// In SVG's relative quadratic segment, x and y are the end point and x1 and y1 are the control
	/// point.
	/// </summary>
	private float x;
	private float y;
	private float x1;
	private float y1;

	internal QuadraticRelSegment(float x, float y, float x1, float y1) : base(9, StringDecoder2.GetString(1580565555))
	{
		this.x = x;
		this.y = y;
		this.x1 = x1;
		this.y1 = y1;
	}

	[Tag("x")]
	public float X
	{
		get
		{
			return this.x;
		}
		set
		{
			// A shared segment goes to ThrowHelper before any update. Otherwise SetProperty
			// updates the field by reference and receives the property's name.
			if (this.IsShared())
			{
				ThrowHelper.ThrowError7();
			}
			ObservableModel.ObservableExtensions.SetProperty<float>(this, ref this.x, value, StringDecoder2.GetString(1580565930));
		}
	}

	[Tag("y")]
	public float Y
	{
		get
		{
			return this.y;
		}
		set
		{
			if (this.IsShared())
			{
				ThrowHelper.ThrowError7();
			}
			ObservableModel.ObservableExtensions.SetProperty<float>(this, ref this.y, value, StringDecoder2.GetString(1580565922));
		}
	}

	[Tag("x1")]
	public float X1
	{
		get
		{
			return this.x1;
		}
		set
		{
			if (this.IsShared())
			{
				ThrowHelper.ThrowError7();
			}
			ObservableModel.ObservableExtensions.SetProperty<float>(this, ref this.x1, value, StringDecoder2.GetString(1580336893));
		}
	}

	[Tag("y1")]
	public float Y1
	{
		get
		{
			return this.y1;
		}
		set
		{
			if (this.IsShared())
			{
				ThrowHelper.ThrowError7();
			}
			ObservableModel.ObservableExtensions.SetProperty<float>(this, ref this.y1, value, StringDecoder2.GetString(1580336884));
		}
	}

	internal override object CreateInstance()
	{
		// Builds a separate segment holding the same four float coordinates.
		return new QuadraticRelSegment(this.x, this.y, this.x1, this.y1);
	}

	[DebuggerStepThrough]
	internal override QuadraticRelSegment AsArcRel()
	{
		return this;
	}
}

internal sealed class QuadraticAbsFormatter : TypedHandler<PathSegCubicSmoothAbs>
{
	public override string Format(PathSegCubicSmoothAbs segment, TextState2 state)
	{
		// Seven arguments fill the format: a comma, a fixed string, the segment letter, the X2 and
		// Y2 pair, then the X and Y pair. Each coordinate is serialized separately.
		string format = StringDecoder2.GetString(1580335680);
		object[] args = new object[7];
		args[0] = ',';
		args[1] = StringDecoder2.GetString(1580706615);
		args[2] = segment.PathSegTypeAsLetter;
		args[3] = SerializerRegistry.Serialize<float>(segment.X2);
		args[4] = SerializerRegistry.Serialize<float>(segment.Y2);
		args[5] = SerializerRegistry.Serialize<float>(segment.X);
		args[6] = SerializerRegistry.Serialize<float>(segment.Y);
		return string.Format(format, args);
	}
}

internal sealed class QuadraticRelFormatter : TypedHandler<QuadraticRelSegment>
{
	public override string Format(QuadraticRelSegment segment, TextState2 state)
	{
		// Uses the same argument layout as QuadraticAbsFormatter, with X1 and Y1 placed before X
		// and Y.
		string format = StringDecoder2.GetString(1580335680);
		object[] args = new object[7];
		args[0] = ',';
		args[1] = StringDecoder2.GetString(1580706615);
		args[2] = segment.PathSegTypeAsLetter;
		args[3] = SerializerRegistry.Serialize<float>(segment.X1);
		args[4] = SerializerRegistry.Serialize<float>(segment.Y1);
		args[5] = SerializerRegistry.Serialize<float>(segment.X);
		args[6] = SerializerRegistry.Serialize<float>(segment.Y);
		return string.Format(format, args);
	}
}
