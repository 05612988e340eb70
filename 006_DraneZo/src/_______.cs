/*
 * Exposes element objects to a script engine and converts packed pixel data. The ElementBinding
 * subclasses register named properties, constants and methods through a builder in DefineMembers.
 * Each getter turns an element field into a script value, either directly through CreateValue or,
 * for element references, through ValueConverter with the binding's context, with null passed back
 * as null. Each setter converts the incoming script value with Convert.ChangeType before assigning
 * it. The schema classes set their target type in a static constructor and register read-write
 * property names read from StringTable, and two of them also route calls through InvokeMethod. The
 * unpackers map 24- or 32-bit pixels to palette indices packed several per byte, while
 * ByteLookupBuilder builds a table from every byte value to its pixel colors, and ObjectHandler
 * creates or wraps an object, stores it in its scope and may run a resolved initializer on it.
 */
using System;

/// <summary>
/// Script binding for EncodedElement with one read-write property. ItemName, AlternateName and the
/// property name are all looked up from StringTable by key.
/// </summary>
internal sealed class EncodingBinding : ElementBinding<EncodedElement>
{
	public EncodingBinding(BindingContext context) :
		base(context)
	{
	}
	public override string ItemName =>
	    StringTable.GetString(-881248277);
	public override string AlternateName =>
	    StringTable.GetString(-881248258);
	protected override void DefineMembers(AttributeRegistry<EncodedElement>.Builder builder)
	{
		builder.AddProperty(StringTable.GetString(-881141795), MemberKind.ReadWrite, new Func<EncodedElement, ScriptValue2>(GetEncoding), new Action<EncodedElement, ScriptValue2>(SetEncoding));
	}
	
	private ScriptValue2 GetEncoding(EncodedElement element)
	{
		return CreateValue(element.Encoding);
	}
	
	private void SetEncoding(EncodedElement element, ScriptValue2 value)
	{
		// Convert.ChangeType to string yields null for a null primitive and otherwise uses
		// IConvertible, so a number 5 becomes the text 5 rather than failing.
		element.Encoding = (string)Convert.ChangeType(value.ToPrimitive(), typeof(string));
	}
}

internal sealed partial class PackedBitUnpacker : PixelPackerBase
{
	public PackedBitUnpacker()
	{
	}
	/// <summary>
	/// Walks the source row by row and pixel by pixel, finds each pixel's palette index and packs
	/// the indices into destination bytes from the high bits down. A byte is written when it is
	/// full or when a row ends, so every row starts on a fresh destination byte.
	/// </summary>
	protected override void UnpackSamples(byte[] source, int sourceOffset, int sourceCount, int width, int rows, byte[] destination, int destinationOffset, int destinationStride, int initialShift)
	{
		for (int row = 0; row < rows; row++)
		{
			// Rows are located with RowStride rather than width times BytesPerPixel, so any
			// padding at the end of a source row is skipped.
			int rowStart = sourceOffset + RowStride * row;
			int shift;
			int position;
			int column;
			int pixelPosition;
			int index;
			int destinationIndex;
			
			// Each destination row starts at row times destinationStride plus destinationOffset,
			// independent of how many bytes the previous row produced.
			destinationIndex = row * destinationStride + destinationOffset;
			// Every row restarts at initialShift, but after the first flush the shift goes back to
			// StartShift. initialShift therefore only affects the first packed byte of each row.
			shift = initialShift;
			pixelPosition = rowStart;
			for (column = 0; column < width; column++)
			{
				position = pixelPosition;
				// Pixel bytes are read in blue, green, red order, and only three bytes are read
				// even when BytesPerPixel is larger.
				byte blue = source[position++];
				byte green = source[position++];
				byte red = source[position];
				// The constant fills the top byte, so the color is built with a full alpha byte
				// before lookup. For example, blue 0x10, green 0x20 and red 0x30 give 0xFF302010.
				int color = -16777216 | ((int)red << 16) | ((int)green << 8) | (int)blue;
				index = Palette.IndexOf(color);
				// A color missing from the palette returns a negative index and is replaced by
				// DefaultIndex. So is any index above MaxIndex, which keeps every packed value
				// inside the range the bit width allows.
				if (index < 0 || index > MaxIndex)
				{
					index = DefaultIndex;
				}
				// The cast keeps only the low 8 bits. With a 2-bit index of 3 and a shift of 6
				// this gives 0xC0.
				byte bits = (byte)(index << shift);
				// currentByte is a field, so the partly filled byte survives between loop
				// iterations. It is cleared after every write so that bits from one byte never
				// leak into the next.
				currentByte |= bits;
				shift -= BitsPerSample;
				// Assuming BitsPerSample 2 and StartShift 6, the shifts run 6, 4, 2, 0 and then
				// -2, which writes the byte after the fourth sample. With width 5, a second byte
				// holding only the fifth sample in its top bits is written because column plus one
				// equals width.
				if (shift < 0 || column + 1 == width)
				{
					shift = StartShift;
					destination[destinationIndex++] = currentByte;
					currentByte = 0;
				}
				// Advancing by BytesPerPixel steps over any bytes beyond the three that were read.
				pixelPosition += BytesPerPixel;
			}
		}
	}
}

internal partial class ObjectHandler : HandlerBase
{
	/// <summary>
	/// All constructors chain to this one, so elementName is always set. The type and source fields
	/// keep their defaults unless a longer overload supplies them.
	/// </summary>
	public ObjectHandler(string name)
	{
		elementName = name;
	}
	public ObjectHandler(string name, string type) :
		this(name)
	{
		handlerType = type;
	}
	public ObjectHandler(string name, object source) :
		this(name)
	{
		sourceObject = source;
	}
	public ObjectHandler(string name, object source, string type) :
		this(name, source)
	{
		handlerType = type;
	}
	/// <summary>
	/// Assigns the instance through the scope's indexer under ElementName, the same name that
	/// ElementName returns.
	/// </summary>
	protected void StoreInstance(ScriptValue instance)
	{
		GetScope()[ElementName] = instance;
	}
	/// <summary>
	/// Builds the script-side instance in one of two ways, stores it, and then optionally runs an
	/// initializer resolved from handlerType on it.
	/// </summary>
	public override void Initialize()
	{
		ScriptValue instance;
		if (sourceObject != null)
		{
			// The binder is chosen by the runtime type of sourceObject, not by any declared type,
			// so a subclass instance is wrapped by its own binder.
			InvokeBinderBase binder = GetScope().GetBinder(sourceObject.GetType());
			instance = binder.Wrap(sourceObject);
		}
		else
		{
			// Without a source object, a fresh object is created from the scope's realm instead.
			instance = GetScope().GetRealm().CreateObject();
		}
		// The instance is stored before the initializer runs, so the initializer can already find
		// it in the scope under ElementName.
		StoreInstance(instance);
		if (!string.IsNullOrEmpty(handlerType))
		{
			// Any exception from resolving or running the initializer is discarded. Initialize
			// still finishes normally, with the instance stored and no initialization applied.
			// This also covers the cast below failing when the instance is not a ScriptObject.
			try
			{
				// Resolve is called with false. A null result simply means there is no
				// initializer, and nothing runs.
				ScriptInitializer initializer = ScriptTypeResolver.Resolve(handlerType, false);
				if (initializer != null)
				{
					initializer.Run(new InitializerContext((ScriptObject)(object)instance, GetScope()));
				}
			}
			catch (Exception)
			{
			}
		}
	}
	public override string ElementName =>
	    elementName;
}

internal sealed partial class StyleSchemaA : TypeRegistrationBase
{
	/// <summary>
	/// A static constructor runs once before the class is first used, so elementType is set before
	/// TargetType can return it.
	/// </summary>
	static StyleSchemaA()
	{
		elementType = typeof(StyledElementA);
	}
	/// <summary>
	/// Registers three read-write names. StyleSchemaD uses the same three keys, and StyleSchemaC
	/// differs only in its first key.
	/// </summary>
	public override void DefineProperties()
	{
		RegisterProperty(StringTable.GetString(-881136263), RegistrationKind.ReadWrite);
		RegisterProperty(StringTable.GetString(-880829839), RegistrationKind.ReadWrite);
		RegisterProperty(StringTable.GetString(-881743377), RegistrationKind.ReadWrite);
	}
	
	public override Type TargetType
	{
		get { return elementType; }
	}
	/// <summary>
	/// Every schema in this file reports HostObjectBridge.objectType as its base type.
	/// </summary>
	protected override Type BaseType
	{
		get { return HostObjectBridge.objectType; }
	}
}

internal sealed partial class StyleSchemaB : TypeRegistrationBase
{
	static StyleSchemaB()
	{
		elementType = typeof(StyledElementB);
	}
	/// <summary>
	/// Registers no properties of its own; the schema only supplies its target and base types.
	/// </summary>
	public override void DefineProperties()
	{
	}
	
	public override Type TargetType
	{
		get { return elementType; }
	}
	protected override Type BaseType
	{
		get { return HostObjectBridge.objectType; }
	}
}

internal sealed partial class StyleSchemaC : TypeRegistrationBase
{
	static StyleSchemaC()
	{
		elementType = typeof(StyledElementC);
	}
	public override void DefineProperties()
	{
		// Shares its last two keys with StyleSchemaA and StyleSchemaD, and its first key is its
		// own.
		RegisterProperty(StringTable.GetString(-881072983), RegistrationKind.ReadWrite);
		RegisterProperty(StringTable.GetString(-880829839), RegistrationKind.ReadWrite);
		RegisterProperty(StringTable.GetString(-881743377), RegistrationKind.ReadWrite);
	}
	
	public override Type TargetType
	{
		get { return elementType; }
	}
	protected override Type BaseType
	{
		get { return HostObjectBridge.objectType; }
	}
}

/// <summary>
/// Script binding for PathElement: one read-only property plus two methods. Its AlternateName key
/// matches the one used by ViewportBinding.
/// </summary>
internal sealed class PathLengthBinding : ElementBinding<PathElement>
{
	public PathLengthBinding(BindingContext context) :
		base(context)
	{
	}
	public override string ItemName =>
	    StringTable.GetString(-880875708);
	public override string AlternateName =>
	    StringTable.GetString(-880874744);
	protected override void DefineMembers(AttributeRegistry<PathElement>.Builder builder)
	{
		// The setter is null, matching MemberKind.ReadOnly, so scripts can read this value but not
		// assign it.
		builder.AddProperty(StringTable.GetString(-880871996), MemberKind.ReadOnly, new Func<PathElement, ScriptValue2>(GetPathLength), null);
		builder.AddMethod(StringTable.GetString(-880871977), new Func<PathElement, ScriptValue2[], ScriptValue2>(GetTotalLength));
		builder.AddMethod(StringTable.GetString(-880872006), new Func<PathElement, ScriptValue2[], ScriptValue2>(GetPointAtLength));
	}
	
	/// <summary>
	/// Returns null when the element has no reference; otherwise ValueConverter wraps the reference
	/// with this binding's context.
	/// </summary>
	private ScriptValue2 GetPathLength(PathElement element)
	{
		ElementReference pathLength = element.PathLength;
		if (pathLength == null)
		{
			return null;
		}
		return ValueConverter.Create(pathLength, GetContext()).ToScriptValue();
	}
	
	private ScriptValue2 GetTotalLength(PathElement element, ScriptValue2[] arguments)
	{
		// Any script arguments are ignored, and the float result is boxed before CreateValue.
		float value = element.GetTotalLength();
		return CreateValue((object)value);
	}
	
	private ScriptValue2 GetPointAtLength(PathElement element, ScriptValue2[] arguments)
	{
		// Expects at least one argument; an empty array throws IndexOutOfRangeException.
		// Convert.ChangeType turns a double 12.5 into 12.5f and parses a string with the current
		// culture. A null value cannot become a float and throws InvalidCastException.
		float distance = (float)Convert.ChangeType(arguments[0].Unwrap(), typeof(float));
		ElementReference reference = element.GetPointAtLength(distance);
		if (reference == null)
		{
			return null;
		}
		return ValueConverter.Create(reference, GetContext()).ToScriptValue();
	}
}

/// <summary>
/// Registers no members; scripts see only the two names.
/// </summary>
internal sealed class EmptyBinding2 : ElementBinding<ScriptableElement>
{
	public EmptyBinding2(BindingContext context) :
		base(context)
	{
	}
	public override string ItemName =>
	    StringTable.GetString(-880894616);
	public override string AlternateName =>
	    StringTable.GetString(-880894851);
	protected override void DefineMembers(AttributeRegistry<ScriptableElement>.Builder builder)
	{
	}
}

/// <summary>
/// Overrides only ItemName, so whatever AlternateName the base class gives applies here.
/// </summary>
internal sealed class BaseValueBinding : ElementBinding<AnimatedValue>
{
	public BaseValueBinding(BindingContext context) :
		base(context)
	{
	}
	public override string ItemName =>
	    StringTable.GetString(-880875968);
	protected override void DefineMembers(AttributeRegistry<AnimatedValue>.Builder builder)
	{
		// The base value can be read and written, while the animated value is read-only.
		builder.AddProperty(StringTable.GetString(-880876167), MemberKind.ReadWrite, new Func<AnimatedValue, ScriptValue2>(GetBaseValue), new Action<AnimatedValue, ScriptValue2>(SetBaseValue));
		builder.AddProperty(StringTable.GetString(-880876169), MemberKind.ReadOnly, new Func<AnimatedValue, ScriptValue2>(GetAnimatedValue), null);
	}
	
	private ScriptValue2 GetBaseValue(AnimatedValue element)
	{
		ElementReference baseVal = element.BaseVal;
		if (baseVal == null)
		{
			return null;
		}
		return ValueConverter.Create(baseVal, GetContext()).ToScriptValue();
	}
	
	private void SetBaseValue(AnimatedValue element, ScriptValue2 value)
	{
		// A direct cast, so an unwrapped object that is not a BaseValue throws
		// InvalidCastException, while a null unwrap assigns null.
		element.BaseVal = (BaseValue)value.Unwrap();
	}
	
	private ScriptValue2 GetAnimatedValue(AnimatedValue element)
	{
		ElementReference animVal = element.AnimVal;
		if (animVal == null)
		{
			return null;
		}
		return ValueConverter.Create(animVal, GetContext()).ToScriptValue();
	}
}

internal sealed partial class ColorAnimationSchema : ClassDescriptor
{
	static ColorAnimationSchema()
	{
		elementType = typeof(ColorAnimationElement);
	}
	public override void DefineProperties()
	{
		RegisterProperty(StringTable.GetString(-881566189), RegistrationKind.ReadWrite);
		RegisterProperty(StringTable.GetString(-880829839), RegistrationKind.ReadWrite);
		RegisterProperty(StringTable.GetString(-881743377), RegistrationKind.ReadWrite);
		RegisterProperty(StringTable.GetString(-881143530), RegistrationKind.ReadWrite);
	}
	
	public override Type TargetType
	{
		get { return elementType; }
	}
	protected override Type BaseType
	{
		get { return HostObjectBridge.objectType; }
	}
	/// <summary>
	/// Getter names return the wrapped color at once, and each color has two accepted names for the
	/// plain color. Setter names apply the value and then fall through to base.InvokeMethod with
	/// the same arguments. Any other name throws ScriptException, so the base class never receives
	/// unrecognized names from this schema.
	/// </summary>
	protected override ScriptValue InvokeMethod(string name, ScriptValue target, ScriptValue[] arguments)
	{
		// The cast throws InvalidCastException when the target does not unwrap to a
		// ColorAnimationElement.
		ColorAnimationElement element = (ColorAnimationElement)target.Unwrap();
		if (name == StringTable.GetString(-881565981) || name == StringTable.GetString(-880989996))
		{
			return WrapResult(element.GetColor());
		}
		if (name == StringTable.GetString(-881565961) || name == StringTable.GetString(-880990044))
		{
			// The argument's ToString form is passed, so non-string script values are set as their
			// text form.
			element.SetColor(arguments[0].ToString());
		}
		else if (name == StringTable.GetString(-881565989))
		{
			return WrapResult(element.GetFromColor());
		}
		else if (name == StringTable.GetString(-881566039))
		{
			element.SetFromColor(arguments[0].ToString());
		}
		else if (name == StringTable.GetString(-881566041))
		{
			return WrapResult(element.GetToColor());
		}
		else if (name == StringTable.GetString(-881566071))
		{
			element.SetToColor(arguments[0].ToString());
		}
		else
		{
			throw new ScriptException(StringTable.GetString(-881566053));
		}
		return base.InvokeMethod(name, target, arguments);
	}
}

internal sealed partial class ColorStopSchema : TypeRegistrationBase
{
	static ColorStopSchema()
	{
		elementType = typeof(ColorStopElement);
	}
	public override void DefineProperties()
	{
		RegisterProperty(StringTable.GetString(-881566189), RegistrationKind.ReadWrite);
		RegisterProperty(StringTable.GetString(-880829839), RegistrationKind.ReadWrite);
		RegisterProperty(StringTable.GetString(-881743377), RegistrationKind.ReadWrite);
		RegisterProperty(StringTable.GetString(-881143530), RegistrationKind.ReadWrite);
	}
	
	public override Type TargetType
	{
		get { return elementType; }
	}
	protected override Type BaseType
	{
		get { return HostObjectBridge.objectType; }
	}
	/// <summary>
	/// Handles only the color getter and setter names, which use the same keys as
	/// ColorAnimationSchema. Here the setter returns undefined, and every other name is passed to
	/// the base class instead of throwing.
	/// </summary>
	protected override ScriptValue InvokeMethod(string name, ScriptValue target, ScriptValue[] arguments)
	{
		ColorStopElement element = (ColorStopElement)target.Unwrap();
		if (name == StringTable.GetString(-881565981) || name == StringTable.GetString(-880989996))
		{
			return WrapResult(element.GetColor());
		}
		if (name == StringTable.GetString(-881565961) || name == StringTable.GetString(-880990044))
		{
			element.SetColor(arguments[0].ToString());
			return GetUndefined();
		}
		return base.InvokeMethod(name, target, arguments);
	}
}

internal sealed partial class GradientSchema : TypeRegistrationBase
{
	static GradientSchema()
	{
		elementType = typeof(GradientElement);
	}
	public override void DefineProperties()
	{
		// Registers four read-write names, and the last two keys are shared with most other
		// schemas here.
		RegisterProperty(StringTable.GetString(-881739233), RegistrationKind.ReadWrite);
		RegisterProperty(StringTable.GetString(-881736985), RegistrationKind.ReadWrite);
		RegisterProperty(StringTable.GetString(-880829839), RegistrationKind.ReadWrite);
		RegisterProperty(StringTable.GetString(-881743377), RegistrationKind.ReadWrite);
	}
	
	public override Type TargetType
	{
		get { return elementType; }
	}
	protected override Type BaseType
	{
		get { return HostObjectBridge.objectType; }
	}
}

internal sealed class ByteLookupBuilder : LookupTableBuilder
{
	public ByteLookupBuilder()
	{
	}
	/// <summary>
	/// Builds one entry per possible byte value. Each entry holds the colors of the PixelsPerByte
	/// palette indices packed in that byte, so decoding a byte becomes a single table lookup.
	/// </summary>
	protected override byte[][] BuildLookupTable(int[] palette)
	{
		int value;
		int offset;
		// 256 entries cover every byte value, so a source byte can index the table directly.
		byte[][] table = new byte[256][];
		int entrySize = ComponentsPerPixel * PixelsPerByte;
		for (value = 0; value < 256; value++)
		{
			table[value] = new byte[entrySize];
			offset = 0;
			for (int i = 0; i < PixelsPerByte; i++)
			{
				// Shift binds looser than arithmetic and & looser than shift, so this is (value >>
				// (8 - (i+1)*BitsPerIndex)) & IndexMask, reading indices from the high bits first.
				// Taking BitsPerIndex 2 and IndexMask 3, byte 0xB4 yields 2, 3, 1 and 0 in that
				// order.
				int index = value >> 8 - (i + 1) * BitsPerIndex & IndexMask;
				// The palette must hold at least IndexMask plus one colors, or a large index
				// throws IndexOutOfRangeException.
				int color = palette[index];
				byte red = (byte)(color >> 16 & 255);
				byte green = (byte)(color >> 8 & 255);
				byte blue = (byte)(color & 255);
				// Components are stored blue, green, red, the same byte order the unpackers read
				// pixels in.
				table[value][offset++] = blue;
				table[value][offset++] = green;
				table[value][offset++] = red;
			}
		}
		return table;
	}
}

internal sealed partial class FilterSchema : TypeRegistrationBase
{
	static FilterSchema()
	{
		elementType = typeof(FilterElement);
	}
	public override void DefineProperties()
	{
		// Registers seven read-write names, ending with the two keys most schemas here share.
		RegisterProperty(StringTable.GetString(-881155770), RegistrationKind.ReadWrite);
		RegisterProperty(StringTable.GetString(-881742957), RegistrationKind.ReadWrite);
		RegisterProperty(StringTable.GetString(-880878384), RegistrationKind.ReadWrite);
		RegisterProperty(StringTable.GetString(-881744800), RegistrationKind.ReadWrite);
		RegisterProperty(StringTable.GetString(-881192857), RegistrationKind.ReadWrite);
		RegisterProperty(StringTable.GetString(-880829839), RegistrationKind.ReadWrite);
		RegisterProperty(StringTable.GetString(-881743377), RegistrationKind.ReadWrite);
	}
	
	public override Type TargetType
	{
		get { return elementType; }
	}
	protected override Type BaseType
	{
		get { return HostObjectBridge.objectType; }
	}
}

internal sealed class PointBinding2 : ElementBinding<PointPairElement>
{
	public PointBinding2(BindingContext context) :
		base(context)
	{
	}
	public override string ItemName =>
	    StringTable.GetString(-880899826);
	public override string AlternateName =>
	    StringTable.GetString(-880900055);
	/// <summary>
	/// Four read-write float properties. The first two keys are the same X and Y keys used by
	/// PointTransformBinding and ViewportBinding.
	/// </summary>
	protected override void DefineMembers(AttributeRegistry<PointPairElement>.Builder builder)
	{
		builder.AddProperty(StringTable.GetString(-881148683), MemberKind.ReadWrite, new Func<PointPairElement, ScriptValue2>(GetX), new Action<PointPairElement, ScriptValue2>(SetX));
		builder.AddProperty(StringTable.GetString(-881148712), MemberKind.ReadWrite, new Func<PointPairElement, ScriptValue2>(GetY), new Action<PointPairElement, ScriptValue2>(SetY));
		builder.AddProperty(StringTable.GetString(-880873131), MemberKind.ReadWrite, new Func<PointPairElement, ScriptValue2>(GetX1), new Action<PointPairElement, ScriptValue2>(SetX1));
		builder.AddProperty(StringTable.GetString(-880873172), MemberKind.ReadWrite, new Func<PointPairElement, ScriptValue2>(GetY1), new Action<PointPairElement, ScriptValue2>(SetY1));
	}
	
	private ScriptValue2 GetX(PointPairElement element)
	{
		return CreateValue((object)element.X);
	}
	
	private void SetX(PointPairElement element, ScriptValue2 value)
	{
		// A script number such as 0.1 becomes the nearest float, about 0.100000001. Non-numeric
		// text throws FormatException, and null throws InvalidCastException.
		element.X = (float)Convert.ChangeType(value.ToPrimitive(), typeof(float));
	}
	
	private ScriptValue2 GetY(PointPairElement element)
	{
		return CreateValue((object)element.Y);
	}
	
	private void SetY(PointPairElement element, ScriptValue2 value)
	{
		element.Y = (float)Convert.ChangeType(value.ToPrimitive(), typeof(float));
	}
	
	private ScriptValue2 GetX1(PointPairElement element)
	{
		return CreateValue((object)element.X1);
	}
	
	private void SetX1(PointPairElement element, ScriptValue2 value)
	{
		element.X1 = (float)Convert.ChangeType(value.ToPrimitive(), typeof(float));
	}
	
	private ScriptValue2 GetY1(PointPairElement element)
	{
		return CreateValue((object)element.Y1);
	}
	
	private void SetY1(PointPairElement element, ScriptValue2 value)
	{
		element.Y1 = (float)Convert.ChangeType(value.ToPrimitive(), typeof(float));
	}
}

internal sealed class PointTransformBinding : ElementBinding<PointElement>
{
	public PointTransformBinding(BindingContext context) :
		base(context)
	{
	}
	public override string ItemName =>
	    StringTable.GetString(-880900720);
	protected override void DefineMembers(AttributeRegistry<PointElement>.Builder builder)
	{
		builder.AddProperty(StringTable.GetString(-881148683), MemberKind.ReadWrite, new Func<PointElement, ScriptValue2>(GetX), new Action<PointElement, ScriptValue2>(SetX));
		builder.AddProperty(StringTable.GetString(-881148712), MemberKind.ReadWrite, new Func<PointElement, ScriptValue2>(GetY), new Action<PointElement, ScriptValue2>(SetY));
		// Besides X and Y, registers one method that applies a matrix to the point.
		builder.AddMethod(StringTable.GetString(-880900511), new Func<PointElement, ScriptValue2[], ScriptValue2>(MatrixTransform));
	}
	
	private ScriptValue2 GetX(PointElement element)
	{
		return CreateValue((object)element.X);
	}
	
	private void SetX(PointElement element, ScriptValue2 value)
	{
		element.X = (float)Convert.ChangeType(value.ToPrimitive(), typeof(float));
	}
	
	private ScriptValue2 GetY(PointElement element)
	{
		return CreateValue((object)element.Y);
	}
	
	private void SetY(PointElement element, ScriptValue2 value)
	{
		element.Y = (float)Convert.ChangeType(value.ToPrimitive(), typeof(float));
	}
	
	private ScriptValue2 MatrixTransform(PointElement element, ScriptValue2[] arguments)
	{
		// Expects a first argument that unwraps to a MatrixElement; otherwise the cast throws
		// InvalidCastException. A missing argument throws IndexOutOfRangeException.
		MatrixElement matrix = (MatrixElement)arguments[0].Unwrap();
		ElementReference reference = element.MatrixTransform(matrix);
		if (reference == null)
		{
			return null;
		}
		return ValueConverter.Create(reference, GetContext()).ToScriptValue();
	}
}

internal sealed class TimedRangeSegment : BlockBitReader
{
	/// <summary>
	/// Passes the read flag and a zero last argument to the base reader, together with the profile
	/// and buffer size.
	/// </summary>
	public TimedRangeSegment(ProfileReference profile, int size) :
		base(profile, size, ActionFlags.Read, 0)
	{
	}
	
	protected override BlockResult ReadBlock()
	{
		// Asks for a whole buffer but keeps whatever count Read returns, which can be smaller than
		// the buffer length.
		int count = GetStream().Read(GetBuffer(), 0, GetBuffer().Length);
		BlockResult result = default(BlockResult);
		// HasData is set true regardless of the count, so callers can tell how much was read only
		// from Count.
		result.HasData = true;
		result.Count = count;
		return result;
	}
}

internal sealed partial class PackedBitUnpackerAlt : PixelPackerBase
{
	public PackedBitUnpackerAlt()
	{
	}
	/// <summary>
	/// Same packing as PackedBitUnpacker, but it recomputes each pixel's position from the column
	/// and takes the fourth pixel byte as the color's top byte instead of a fixed full value.
	/// </summary>
	protected override void UnpackSamples(byte[] source, int sourceOffset, int sourceCount, int width, int rows, byte[] destination, int destinationOffset, int destinationStride, int initialShift)
	{
		int position;
		for (int row = 0; row < rows; row++)
		{
			int shift;
			int column;
			int index;
			int destinationIndex;
			int rowStart = sourceOffset + RowStride * row;
			destinationIndex = row * destinationStride + destinationOffset;
			shift = initialShift;
			for (column = 0; column < width; column++)
			{
				position = column * BytesPerPixel + rowStart;
				byte blue = source[position++];
				byte green = source[position++];
				byte red = source[position++];
				// For example, bytes 0x10, 0x20, 0x30, 0x80 give 0x80302010. Matching against the
				// palette therefore also depends on the top byte.
				int color = (int)source[position] << 24 | ((int)red << 16) | ((int)green << 8) | (int)blue;
				index = Palette.IndexOf(color);
				if (index < 0 || index > MaxIndex)
				{
					index = DefaultIndex;
				}
				byte bits = (byte)(index << shift);
				currentByte |= bits;
				shift -= BitsPerSample;
				if (shift < 0 || column + 1 == width)
				{
					shift = StartShift;
					destination[destinationIndex++] = currentByte;
					currentByte = 0;
				}
			}
		}
	}
}

internal sealed class ViewportBinding : ElementBinding<ViewportElement>
{
	public ViewportBinding(BindingContext context) :
		base(context)
	{
	}
	public override string ItemName =>
	    StringTable.GetString(-880901709);
	public override string AlternateName =>
	    StringTable.GetString(-880874744);
	/// <summary>
	/// Most properties are read-only wrappers around element references. CurrentScale and
	/// ZoomAndPan are the two writable ones, and the methods forward straight to the element.
	/// </summary>
	protected override void DefineMembers(AttributeRegistry<ViewportElement>.Builder builder)
	{
		builder.AddProperty(StringTable.GetString(-881148683), MemberKind.ReadOnly, new Func<ViewportElement, ScriptValue2>(GetX), null);
		builder.AddProperty(StringTable.GetString(-881148712), MemberKind.ReadOnly, new Func<ViewportElement, ScriptValue2>(GetY), null);
		builder.AddProperty(StringTable.GetString(-881162750), MemberKind.ReadOnly, new Func<ViewportElement, ScriptValue2>(GetWidth), null);
		builder.AddProperty(StringTable.GetString(-881163022), MemberKind.ReadOnly, new Func<ViewportElement, ScriptValue2>(GetHeight), null);
		// The inline getter boxes CurrentScale the same way the named getters box their floats.
		builder.AddProperty(StringTable.GetString(-880901753), MemberKind.ReadWrite, new Func<ViewportElement, ScriptValue2>((ViewportElement element) => CreateValue((object)element.CurrentScale)), new Action<ViewportElement, ScriptValue2>(SetCurrentScale));
		builder.AddProperty(StringTable.GetString(-880901528), MemberKind.ReadOnly, new Func<ViewportElement, ScriptValue2>(GetCurrentTranslate), null);
		builder.AddProperty(StringTable.GetString(-880872774), MemberKind.ReadOnly, new Func<ViewportElement, ScriptValue2>(GetViewBox), null);
		builder.AddProperty(StringTable.GetString(-880870980), MemberKind.ReadOnly, new Func<ViewportElement, ScriptValue2>(GetPreserveAspectRatio), null);
		// Convert to ushort rounds halves to even, so 1.5 becomes 2 and 2.5 becomes 2. Values such
		// as -1 or 70000 throw OverflowException.
		builder.AddProperty(StringTable.GetString(-880901519), MemberKind.ReadWrite, new Func<ViewportElement, ScriptValue2>(GetZoomAndPan), new Action<ViewportElement, ScriptValue2>((ViewportElement element, ScriptValue2 value) => { element.ZoomAndPan = (ushort)Convert.ChangeType(value.ToPrimitive(), typeof(ushort)); }));
		// These three are registered as Actions, so scripts get no return value from them.
		builder.AddMethod(StringTable.GetString(-880901568), new Action<ViewportElement, ScriptValue2[]>(PauseAnimations));
		builder.AddMethod(StringTable.GetString(-880901546), new Action<ViewportElement, ScriptValue2[]>(UnpauseAnimations));
		builder.AddMethod(StringTable.GetString(-880901570), new Func<ViewportElement, ScriptValue2[], ScriptValue2>(AnimationsPaused));
		builder.AddMethod(StringTable.GetString(-880901625), new Func<ViewportElement, ScriptValue2[], ScriptValue2>(GetCurrentTime));
		builder.AddMethod(StringTable.GetString(-880901398), new Action<ViewportElement, ScriptValue2[]>(SetCurrentTime));
		builder.AddMethod(StringTable.GetString(-880901391), new Func<ViewportElement, ScriptValue2[], ScriptValue2>(CreateNumber));
		builder.AddMethod(StringTable.GetString(-880901433), new Func<ViewportElement, ScriptValue2[], ScriptValue2>(CreateLength));
		builder.AddMethod(StringTable.GetString(-880901459), new Func<ViewportElement, ScriptValue2[], ScriptValue2>(CreateAngle));
		// Same null-or-convert pattern as the named creator methods, written inline; arguments are
		// ignored.
		builder.AddMethod(StringTable.GetString(-880901456), new Func<ViewportElement, ScriptValue2[], ScriptValue2>((ViewportElement element, ScriptValue2[] arguments) =>
		{
			ElementReference reference = element.CreatePoint();
			if (reference == null)
			{
				return null;
			}
			return ValueConverter.Create(reference, GetContext()).ToScriptValue();
		}));
		builder.AddMethod(StringTable.GetString(-880901497), new Func<ViewportElement, ScriptValue2[], ScriptValue2>(CreateMatrix));
		builder.AddMethod(StringTable.GetString(-880901267), new Func<ViewportElement, ScriptValue2[], ScriptValue2>(CreateRect));
		builder.AddMethod(StringTable.GetString(-880901263), new Func<ViewportElement, ScriptValue2[], ScriptValue2>((ViewportElement element, ScriptValue2[] arguments) =>
		{
			ElementReference reference = element.CreateTransform();
			if (reference == null)
			{
				return null;
			}
			return ValueConverter.Create(reference, GetContext()).ToScriptValue();
		}));
		builder.AddMethod(StringTable.GetString(-880901288), new Func<ViewportElement, ScriptValue2[], ScriptValue2>((ViewportElement element, ScriptValue2[] arguments) =>
		{
			// Expects a first argument that unwraps to a MatrixElement; otherwise the cast throws
			// before the element is called.
			MatrixElement matrix = (MatrixElement)arguments[0].Unwrap();
			ElementReference reference = element.CreateTransformFromMatrix(matrix);
			if (reference == null)
			{
				return null;
			}
			return ValueConverter.Create(reference, GetContext()).ToScriptValue();
		}));
		// Both lookups take a single string argument.
		builder.AddMethod(StringTable.GetString(-880885606), new Func<ViewportElement, ScriptValue2[], ScriptValue2>(GetElementById));
		builder.AddMethod(StringTable.GetString(-880885537), new Func<ViewportElement, ScriptValue2[], ScriptValue2>(FindAllowedElements));
	}
	
	private ScriptValue2 GetX(ViewportElement element)
	{
		ElementReference x = element.X;
		if (x == null)
		{
			return null;
		}
		return ValueConverter.Create(x, GetContext()).ToScriptValue();
	}
	
	private ScriptValue2 GetY(ViewportElement element)
	{
		ElementReference y = element.Y;
		if (y == null)
		{
			return null;
		}
		return ValueConverter.Create(y, GetContext()).ToScriptValue();
	}
	
	private ScriptValue2 GetWidth(ViewportElement element)
	{
		ElementReference width = element.Width;
		if (width == null)
		{
			return null;
		}
		return ValueConverter.Create(width, GetContext()).ToScriptValue();
	}
	
	private ScriptValue2 GetHeight(ViewportElement element)
	{
		ElementReference height = element.Height;
		if (height == null)
		{
			return null;
		}
		return ValueConverter.Create(height, GetContext()).ToScriptValue();
	}
	
	private void SetCurrentScale(ViewportElement element, ScriptValue2 value)
	{
		element.CurrentScale = (float)Convert.ChangeType(value.ToPrimitive(), typeof(float));
	}
	
	private ScriptValue2 GetCurrentTranslate(ViewportElement element)
	{
		ElementReference currentTranslate = element.CurrentTranslate;
		if (currentTranslate == null)
		{
			return null;
		}
		return ValueConverter.Create(currentTranslate, GetContext()).ToScriptValue();
	}
	
	private ScriptValue2 GetViewBox(ViewportElement element)
	{
		ElementReference viewBox = element.ViewBox;
		if (viewBox == null)
		{
			return null;
		}
		return ValueConverter.Create(viewBox, GetContext()).ToScriptValue();
	}
	
	private ScriptValue2 GetPreserveAspectRatio(ViewportElement element)
	{
		ElementReference preserveAspectRatio = element.PreserveAspectRatio;
		if (preserveAspectRatio == null)
		{
			return null;
		}
		return ValueConverter.Create(preserveAspectRatio, GetContext()).ToScriptValue();
	}
	
	private ScriptValue2 GetZoomAndPan(ViewportElement element)
	{
		return CreateValue((object)element.ZoomAndPan);
	}
	
	private void PauseAnimations(ViewportElement element, ScriptValue2[] arguments)
	{
		element.PauseAnimations();
	}
	
	private void UnpauseAnimations(ViewportElement element, ScriptValue2[] arguments)
	{
		element.UnpauseAnimations();
	}
	
	private ScriptValue2 AnimationsPaused(ViewportElement element, ScriptValue2[] arguments)
	{
		bool value = element.AnimationsPaused();
		return CreateValue((object)value);
	}
	
	private ScriptValue2 GetCurrentTime(ViewportElement element, ScriptValue2[] arguments)
	{
		float value = element.GetCurrentTime();
		return CreateValue((object)value);
	}
	
	private void SetCurrentTime(ViewportElement element, ScriptValue2[] arguments)
	{
		// The first argument is converted to float with Convert.ChangeType, so null or text that
		// is not a number throws.
		float distance = (float)Convert.ChangeType(arguments[0].Unwrap(), typeof(float));
		element.SetCurrentTime(distance);
	}
	
	private ScriptValue2 CreateNumber(ViewportElement element, ScriptValue2[] arguments)
	{
		ElementReference reference = element.CreateNumber();
		if (reference == null)
		{
			return null;
		}
		return ValueConverter.Create(reference, GetContext()).ToScriptValue();
	}
	
	private ScriptValue2 CreateLength(ViewportElement element, ScriptValue2[] arguments)
	{
		ElementReference reference = element.CreateLength();
		if (reference == null)
		{
			return null;
		}
		return ValueConverter.Create(reference, GetContext()).ToScriptValue();
	}
	
	private ScriptValue2 CreateAngle(ViewportElement element, ScriptValue2[] arguments)
	{
		ElementReference reference = element.CreateAngle();
		if (reference == null)
		{
			return null;
		}
		return ValueConverter.Create(reference, GetContext()).ToScriptValue();
	}
	
	private ScriptValue2 CreateMatrix(ViewportElement element, ScriptValue2[] arguments)
	{
		ElementReference reference = element.CreateMatrix();
		if (reference == null)
		{
			return null;
		}
		return ValueConverter.Create(reference, GetContext()).ToScriptValue();
	}
	
	private ScriptValue2 CreateRect(ViewportElement element, ScriptValue2[] arguments)
	{
		ElementReference reference = element.CreateRect();
		if (reference == null)
		{
			return null;
		}
		return ValueConverter.Create(reference, GetContext()).ToScriptValue();
	}
	
	private ScriptValue2 GetElementById(ViewportElement element, ScriptValue2[] arguments)
	{
		// A direct cast, so a non-string argument throws InvalidCastException while null is passed
		// on as null.
		string elementString = (string)arguments[0].Unwrap();
		ElementReference reference = element.GetElementById(elementString);
		if (reference == null)
		{
			return null;
		}
		return ValueConverter.Create(reference, GetContext()).ToScriptValue();
	}
	
	private ScriptValue2 FindAllowedElements(ViewportElement element, ScriptValue2[] arguments)
	{
		string allowedElementsString = (string)arguments[0].Unwrap();
		ElementReference reference = element.FindAllowedElements(allowedElementsString);
		if (reference == null)
		{
			return null;
		}
		return ValueConverter.Create(reference, GetContext()).ToScriptValue();
	}
}

internal sealed class PositionBinding : ElementBinding<BlendElement>
{
	public PositionBinding(BindingContext context) :
		base(context)
	{
	}
	public override string ItemName =>
	    StringTable.GetString(-880876777);
	public override string AlternateName =>
	    StringTable.GetString(-880875790);
	protected override void DefineMembers(AttributeRegistry<BlendElement>.Builder builder)
	{
		// Six numeric constants, 0 to 5, registered as doubles before the three read-only
		// properties.
		builder.AddConstant(StringTable.GetString(-880876545), CreateConstant(0.0));
		builder.AddConstant(StringTable.GetString(-880876580), CreateConstant(1.0));
		builder.AddConstant(StringTable.GetString(-880876614), CreateConstant(2.0));
		builder.AddConstant(StringTable.GetString(-880876646), CreateConstant(3.0));
		builder.AddConstant(StringTable.GetString(-880870280), CreateConstant(4.0));
		builder.AddConstant(StringTable.GetString(-880870330), CreateConstant(5.0));
		builder.AddProperty(StringTable.GetString(-880870361), MemberKind.ReadOnly, new Func<BlendElement, ScriptValue2>(GetIn1), null);
		builder.AddProperty(StringTable.GetString(-880870351), MemberKind.ReadOnly, new Func<BlendElement, ScriptValue2>(GetIn2), null);
		builder.AddProperty(StringTable.GetString(-880870389), MemberKind.ReadOnly, new Func<BlendElement, ScriptValue2>(GetMode), null);
	}
	
	private ScriptValue2 GetIn1(BlendElement element)
	{
		ElementReference input1 = element.In1;
		if (input1 == null)
		{
			return null;
		}
		return ValueConverter.Create(input1, GetContext()).ToScriptValue();
	}
	
	private ScriptValue2 GetIn2(BlendElement element)
	{
		ElementReference input2 = element.In2;
		if (input2 == null)
		{
			return null;
		}
		return ValueConverter.Create(input2, GetContext()).ToScriptValue();
	}
	
	private ScriptValue2 GetMode(BlendElement element)
	{
		ElementReference mode = element.Mode;
		if (mode == null)
		{
			return null;
		}
		return ValueConverter.Create(mode, GetContext()).ToScriptValue();
	}
}

internal sealed class LengthBinding : ElementBinding<LengthValue>
{
	public LengthBinding(BindingContext context) :
		base(context)
	{
	}
	public override string ItemName =>
	    StringTable.GetString(-880871531);
	protected override void DefineMembers(AttributeRegistry<LengthValue>.Builder builder)
	{
		// Eleven constants, 0 to 10, registered as doubles. GetUnitType reports UnitType through
		// CreateValue without mapping it to these constants.
		builder.AddConstant(StringTable.GetString(-880873371), CreateConstant(0.0));
		builder.AddConstant(StringTable.GetString(-880873408), CreateConstant(1.0));
		builder.AddConstant(StringTable.GetString(-880873428), CreateConstant(2.0));
		builder.AddConstant(StringTable.GetString(-880873460), CreateConstant(3.0));
		builder.AddConstant(StringTable.GetString(-880873449), CreateConstant(4.0));
		builder.AddConstant(StringTable.GetString(-880873218), CreateConstant(5.0));
		builder.AddConstant(StringTable.GetString(-880873274), CreateConstant(6.0));
		builder.AddConstant(StringTable.GetString(-880873298), CreateConstant(7.0));
		builder.AddConstant(StringTable.GetString(-880873290), CreateConstant(8.0));
		builder.AddConstant(StringTable.GetString(-880873314), CreateConstant(9.0));
		builder.AddConstant(StringTable.GetString(-880873114), CreateConstant(10.0));
		builder.AddProperty(StringTable.GetString(-880876441), MemberKind.ReadOnly, new Func<LengthValue, ScriptValue2>(GetUnitType), null);
		// Value, ValueInSpecifiedUnits and ValueAsString are each read-write, with float or string
		// conversion on assignment.
		builder.AddProperty(StringTable.GetString(-881143530), MemberKind.ReadWrite, new Func<LengthValue, ScriptValue2>(GetValue), new Action<LengthValue, ScriptValue2>(SetValue));
		builder.AddProperty(StringTable.GetString(-880876428), MemberKind.ReadWrite, new Func<LengthValue, ScriptValue2>(GetValueInSpecifiedUnits), new Action<LengthValue, ScriptValue2>(SetValueInSpecifiedUnits));
		builder.AddProperty(StringTable.GetString(-880876464), MemberKind.ReadWrite, new Func<LengthValue, ScriptValue2>(GetValueAsString), new Action<LengthValue, ScriptValue2>(SetValueAsString));
		builder.AddMethod(StringTable.GetString(-880876508), new Action<LengthValue, ScriptValue2[]>(NewValueSpecifiedUnits));
		builder.AddMethod(StringTable.GetString(-880876541), new Action<LengthValue, ScriptValue2[]>(ConvertToSpecifiedUnits));
	}

	private ScriptValue2 GetUnitType(LengthValue element)
	{
		return CreateValue((object)element.UnitType);
	}
	
	private ScriptValue2 GetValue(LengthValue element)
	{
		return CreateValue((object)element.Value);
	}
	
	private void SetValue(LengthValue element, ScriptValue2 value)
	{
		element.Value = (float)Convert.ChangeType(value.ToPrimitive(), typeof(float));
	}
	
	private ScriptValue2 GetValueInSpecifiedUnits(LengthValue element)
	{
		return CreateValue((object)element.ValueInSpecifiedUnits);
	}
	
	private void SetValueInSpecifiedUnits(LengthValue element, ScriptValue2 value)
	{
		element.ValueInSpecifiedUnits = (float)Convert.ChangeType(value.ToPrimitive(), typeof(float));
	}
	
	private ScriptValue2 GetValueAsString(LengthValue element)
	{
		return CreateValue(element.ValueAsString);
	}
	
	private void SetValueAsString(LengthValue element, ScriptValue2 value)
	{
		element.ValueAsString = (string)Convert.ChangeType(value.ToPrimitive(), typeof(string));
	}
	
	private void NewValueSpecifiedUnits(LengthValue element, ScriptValue2[] arguments)
	{
		// Both arguments are required. The first must fit a ushort and the second must convert to
		// float, or Convert.ChangeType throws.
		ushort unitType = (ushort)Convert.ChangeType(arguments[0].Unwrap(), typeof(ushort));
		float valueAsString = (float)Convert.ChangeType(arguments[1].Unwrap(), typeof(float));
		element.NewValueSpecifiedUnits(unitType, valueAsString);
	}

	private void ConvertToSpecifiedUnits(LengthValue element, ScriptValue2[] arguments)
	{
		// Only the first argument is read, and it is converted to ushort the same way, so values
		// outside 0 to 65535 throw OverflowException.
		ushort unitType = (ushort)Convert.ChangeType(arguments[0].Unwrap(), typeof(ushort));
		element.ConvertToSpecifiedUnits(unitType);
	}
}

internal sealed class ScaledBlockDecoder : BitWriter
{
	/// <summary>
	/// Forwards its arguments to the base writer, inserting 1 and the read-write flag between size
	/// and scale.
	/// </summary>
	public ScaledBlockDecoder(ActionHost host, int size, int scale, ActionOwner owner, int offset) :
		base(host, size, 1, ActionFlags.ReadWrite, scale, owner, offset)
	{
	}
}

internal sealed partial class StyleSchemaD : TypeRegistrationBase
{
	static StyleSchemaD()
	{
		elementType = typeof(StyledElementD);
	}
	public override void DefineProperties()
	{
		// Registers the same three keys as StyleSchemaA, differing only in its target type.
		RegisterProperty(StringTable.GetString(-881136263), RegistrationKind.ReadWrite);
		RegisterProperty(StringTable.GetString(-880829839), RegistrationKind.ReadWrite);
		RegisterProperty(StringTable.GetString(-881743377), RegistrationKind.ReadWrite);
	}
	
	public override Type TargetType
	{
		get { return elementType; }
	}
	protected override Type BaseType
	{
		get { return HostObjectBridge.objectType; }
	}
}
