/*
 * Adapts several document object types to a scripting and style layer. Each binding class names
 * itself through ResourceStrings.yfi, then registers named properties in BuildMappings, each with
 * a getter, an optional setter and an access kind; one binding also registers callable methods.
 * Getters hand the raw property to elfy, or wrap a FormInfo value through
 * CollectionWrapperFactory.eyxp with eeiq() and return eyxn(), passing null through as null.
 * Setters read the incoming value with ajoz and coerce it with Convert.ChangeType to the
 * property's type, so conversion failures surface as exceptions from that call. YccToRgbFilter
 * walks an image row by row, turning four-byte YCC-plus-alpha pixels into inverted RGB.
 */
using System;

/// <summary>
/// Exposes the four float fields of Bounds as read-write properties. There is no BindingNamespace
/// override, so the base class decides the namespace.
/// </summary>
internal sealed class BoundsBinding : StylePropertyGroupBase<Bounds>
{
	public override string BindingName()
	{
		return ResourceStrings.yfi(990699626);
	}

	protected override void BuildMappings(PropertyCollectionBase<Bounds>.PropertyRegistrar registrar)
	{
		// Each elgc call takes a resource-string key, the access kind, the getter and the setter.
		// The width and height keys are the same ones ScriptObjectBinding registers, so both types
		// answer to the same names.
		registrar.elgc(ResourceStrings.yfi(990437358), ValueKind.ReadWrite, new PropertyGetter<Bounds, CssValue>(GetX), new PropertySetter<Bounds, CssValue>(SetX));
		registrar.elgc(ResourceStrings.yfi(990437339), ValueKind.ReadWrite, new PropertyGetter<Bounds, CssValue>(GetY), new PropertySetter<Bounds, CssValue>(SetY));
		registrar.elgc(ResourceStrings.yfi(990438813), ValueKind.ReadWrite, new PropertyGetter<Bounds, CssValue>(GetWidth), new PropertySetter<Bounds, CssValue>(SetWidth));
		registrar.elgc(ResourceStrings.yfi(990439405), ValueKind.ReadWrite, new PropertyGetter<Bounds, CssValue>(GetHeight), new PropertySetter<Bounds, CssValue>(SetHeight));
	}

	private CssValue GetX(Bounds bounds)
	{
		return elfy(bounds.X);
	}

	private void SetX(Bounds bounds, CssValue value)
	{
		// ChangeType throws when ajoz returns something not convertible to float, such as an
		// unparsable string. A null result also throws, because float is a value type. The
		// exception reaches whoever invoked the setter.
		bounds.X = (float)Convert.ChangeType(value.ajoz(), typeof(float));
	}

	private CssValue GetY(Bounds bounds)
	{
		return elfy(bounds.Y);
	}

	private void SetY(Bounds bounds, CssValue value)
	{
		bounds.Y = (float)Convert.ChangeType(value.ajoz(), typeof(float));
	}

	private CssValue GetWidth(Bounds bounds)
	{
		return elfy(bounds.Width);
	}

	private void SetWidth(Bounds bounds, CssValue value)
	{
		bounds.Width = (float)Convert.ChangeType(value.ajoz(), typeof(float));
	}

	private CssValue GetHeight(Bounds bounds)
	{
		return elfy(bounds.Height);
	}

	private void SetHeight(Bounds bounds, CssValue value)
	{
		bounds.Height = (float)Convert.ChangeType(value.ajoz(), typeof(float));
	}
}
/// <summary>
/// Maps eleven form control fields. Form and type are read-only and register a null setter; the
/// rest are read-write. The namespace key is shared with ScriptObjectBinding and
/// AspectRatioBinding.
/// </summary>
internal sealed class FormControlBinding : StylePropertyGroupBase<FormControl>
{
	public override string BindingName()
	{
		return ResourceStrings.yfi(990677957);
	}

	public override string BindingNamespace()
	{
		return ResourceStrings.yfi(990690106);
	}

	protected override void BuildMappings(PropertyCollectionBase<FormControl>.PropertyRegistrar registrar)
	{
		registrar.elgc(ResourceStrings.yfi(990687260), ValueKind.ReadWrite, new PropertyGetter<FormControl, CssValue>(GetDefaultValue), new PropertySetter<FormControl, CssValue>(SetDefaultValue));
		registrar.elgc(ResourceStrings.yfi(990690037), ValueKind.ReadOnly, new PropertyGetter<FormControl, CssValue>(GetForm), null);
		registrar.elgc(ResourceStrings.yfi(990690060), ValueKind.ReadWrite, new PropertyGetter<FormControl, CssValue>(GetAccessKey), new PropertySetter<FormControl, CssValue>(SetAccessKey));
		// Cols and tab index use inline lambdas rather than named methods, but they follow the
		// same coerce-and-assign pattern.
		registrar.elgc(ResourceStrings.yfi(990433320), ValueKind.ReadWrite, new PropertyGetter<FormControl, CssValue>((FormControl control) =>
		{
			return elfy(control.Cols);
		}), new PropertySetter<FormControl, CssValue>(SetCols));
		registrar.elgc(ResourceStrings.yfi(990690040), ValueKind.ReadWrite, new PropertyGetter<FormControl, CssValue>(GetDisabled), new PropertySetter<FormControl, CssValue>(SetDisabled));
		registrar.elgc(ResourceStrings.yfi(990426436), ValueKind.ReadWrite, new PropertyGetter<FormControl, CssValue>(GetName), new PropertySetter<FormControl, CssValue>(SetName));
		registrar.elgc(ResourceStrings.yfi(990687411), ValueKind.ReadWrite, new PropertyGetter<FormControl, CssValue>(GetReadOnly), new PropertySetter<FormControl, CssValue>(SetReadOnly));
		registrar.elgc(ResourceStrings.yfi(990687613), ValueKind.ReadWrite, new PropertyGetter<FormControl, CssValue>(GetRows), new PropertySetter<FormControl, CssValue>(SetRows));
		registrar.elgc(ResourceStrings.yfi(990690124), ValueKind.ReadWrite, new PropertyGetter<FormControl, CssValue>((FormControl control) =>
		{
			return elfy(control.TabIndex);
		}), new PropertySetter<FormControl, CssValue>((FormControl control, CssValue value) =>
		{
			// Coercion to int rounds fractional doubles to the nearest even value on ties, so 2.5
			// becomes 2. It throws OverflowException outside the int range.
			control.TabIndex = (int)Convert.ChangeType(value.ajoz(), typeof(int));
		}));
		registrar.elgc(ResourceStrings.yfi(990416495), ValueKind.ReadOnly, new PropertyGetter<FormControl, CssValue>(GetControlType), null);
		registrar.elgc(ResourceStrings.yfi(990425675), ValueKind.ReadWrite, new PropertyGetter<FormControl, CssValue>(GetValue), new PropertySetter<FormControl, CssValue>((FormControl control, CssValue value) =>
		{
			// For a null ajoz result, ChangeType to string returns null rather than throwing, so
			// Value can be cleared this way. The same holds for every string setter here.
			control.Value = (string)Convert.ChangeType(value.ajoz(), typeof(string));
		}));
	}

	private CssValue GetDefaultValue(FormControl control)
	{
		return elfy(control.DefaultValue);
	}

	private void SetDefaultValue(FormControl control, CssValue value)
	{
		control.DefaultValue = (string)Convert.ChangeType(value.ajoz(), typeof(string));
	}

	private CssValue GetForm(FormControl control)
	{
		FormInfo form = control.Form;
		// A control outside any form yields a null CssValue instead of a wrapper, so callers must
		// expect null here.
		if (form == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(form, eeiq()).eyxn();
	}

	private CssValue GetAccessKey(FormControl control)
	{
		return elfy(control.AccessKey);
	}

	private void SetAccessKey(FormControl control, CssValue value)
	{
		control.AccessKey = (string)Convert.ChangeType(value.ajoz(), typeof(string));
	}

	private void SetCols(FormControl control, CssValue value)
	{
		control.Cols = (int)Convert.ChangeType(value.ajoz(), typeof(int));
	}

	private CssValue GetDisabled(FormControl control)
	{
		return elfy(control.Disabled);
	}

	private void SetDisabled(FormControl control, CssValue value)
	{
		// Boolean coercion accepts the strings true and false in any case. For numbers, any
		// nonzero value becomes true. Other strings throw FormatException.
		control.Disabled = (bool)Convert.ChangeType(value.ajoz(), typeof(bool));
	}

	private CssValue GetName(FormControl control)
	{
		return elfy(control.Name);
	}

	private void SetName(FormControl control, CssValue value)
	{
		control.Name = (string)Convert.ChangeType(value.ajoz(), typeof(string));
	}

	private CssValue GetReadOnly(FormControl control)
	{
		return elfy(control.ReadOnly);
	}

	private void SetReadOnly(FormControl control, CssValue value)
	{
		control.ReadOnly = (bool)Convert.ChangeType(value.ajoz(), typeof(bool));
	}

	private CssValue GetRows(FormControl control)
	{
		return elfy(control.Rows);
	}

	private void SetRows(FormControl control, CssValue value)
	{
		control.Rows = (int)Convert.ChangeType(value.ajoz(), typeof(int));
	}

	private CssValue GetControlType(FormControl control)
	{
		return elfy(control.Type);
	}

	private CssValue GetValue(FormControl control)
	{
		return elfy(control.Value);
	}
}
/// <summary>
/// Besides width and height, registers two callable methods via elgb. Each receives the raw
/// argument array and reads arguments by position.
/// </summary>
internal sealed class ScriptObjectBinding : StylePropertyGroupBase<ScriptObject2>
{
	public override string BindingName()
	{
		return ResourceStrings.yfi(990690031);
	}

	public override string BindingNamespace()
	{
		return ResourceStrings.yfi(990690106);
	}

	protected override void BuildMappings(PropertyCollectionBase<ScriptObject2>.PropertyRegistrar registrar)
	{
		registrar.elgc(ResourceStrings.yfi(990438813), ValueKind.ReadWrite, new PropertyGetter<ScriptObject2, CssValue>(GetWidth), new PropertySetter<ScriptObject2, CssValue>(SetWidth));
		registrar.elgc(ResourceStrings.yfi(990439405), ValueKind.ReadWrite, new PropertyGetter<ScriptObject2, CssValue>(GetHeight), new PropertySetter<ScriptObject2, CssValue>(SetHeight));
		registrar.elgb(ResourceStrings.yfi(990689991), new MethodDelegate<ScriptObject2, CssValue[], CssValue>(CallStringMethod));
		registrar.elgb(ResourceStrings.yfi(990689591), new MethodDelegate<ScriptObject2, CssValue[], CssValue>(CallFormMethod));
	}

	private CssValue GetWidth(ScriptObject2 target)
	{
		return elfy(target.Width);
	}

	private void SetWidth(ScriptObject2 target, CssValue value)
	{
		// Width and height are ulong, so a negative incoming number makes ChangeType throw
		// OverflowException rather than wrap around.
		target.Width = (ulong)Convert.ChangeType(value.ajoz(), typeof(ulong));
	}

	private CssValue GetHeight(ScriptObject2 target)
	{
		return elfy(target.Height);
	}

	private void SetHeight(ScriptObject2 target, CssValue value)
	{
		target.Height = (ulong)Convert.ChangeType(value.ajoz(), typeof(ulong));
	}

	private CssValue CallStringMethod(ScriptObject2 target, CssValue[] arguments)
	{
		// The first argument is cast directly, not converted, so it must already be a string. The
		// second goes through ChangeType and may be any numeric or parsable value; both must be
		// present.
		string text = (string)arguments[0].aalw();
		double number = (double)Convert.ChangeType(arguments[1].aalw(), typeof(double));
		string result = target.aajz(text, number);
		return elfy(result);
	}

	private CssValue CallFormMethod(ScriptObject2 target, CssValue[] arguments)
	{
		string text = (string)arguments[0].aalw();
		// The second argument is optional. With a single argument, aakc receives null for the
		// extra array; when present, it must already be an object array.
		object[] extra = ((arguments.Length > 1) ? ((object[])arguments[1].aalw()) : null);
		// The as cast turns any non-FormInfo result into null, which returns null just like a
		// missing form.
		FormInfo form = target.aakc(text, extra) as FormInfo;
		if (form == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(form, eeiq()).eyxn();
	}
}
/// <summary>
/// Input and output pixels are both four bytes wide, so each row reads and writes width × 4 bytes.
/// </summary>
internal sealed class YccToRgbFilter : ByteTransformBase
{
	protected override void ConvertYccToRgb(byte[] source, int sourceOffset, int sourceStride, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		for (int i = 0; i < height; i++)
		{
			// Source rows start ewbd bytes apart and destination rows destinationStride bytes
			// apart. Within a row, position and j each advance one byte per channel.
			int rowStart = sourceOffset + ewbd * i;
			int destinationStart = i * destinationStride + destinationOffset;
			int j = destinationStart;
			int position = rowStart;
			for (int k = 0; k < width; k++)
			{
				byte y = source[position++];
				byte cb = source[position++];
				byte cr = source[position++];
				byte alpha = source[position++];
				// The constants fold in the 128 offset of the chroma channels: 179.456 is 1.402 ×
				// 128, and 135.45984 is (0.34414 + 0.71414) × 128. Each channel is then subtracted
				// from 255, which inverts the colour. For Y = Cb = Cr = 128, red, green and blue
				// all come to 255 − 128 = 127.
				double red = 255.0 - (y + cr * 1.402 - 179.456);
				double green = 255.0 - (y - 0.34414 * cb - 0.71414 * cr + 135.45984);
				double blue = 255.0 - (y + 1.772 * cb - 226.816);
				// Values are clamped to 0–255 before the cast, so out-of-range results saturate
				// instead of wrapping. The cast then drops the fraction, turning 127.03 into 127.
				destination[j++] = (byte)Math.Max(0.0, Math.Min(255.0, red));
				destination[j++] = (byte)Math.Max(0.0, Math.Min(255.0, green));
				destination[j++] = (byte)Math.Max(0.0, Math.Min(255.0, blue));
				// Alpha is copied unchanged and is not inverted.
				destination[j++] = alpha;
			}
		}
	}
}
/// <summary>
/// Only the base value is writable; the animated value is exposed read-only with a null setter.
/// </summary>
internal sealed class AnimatedLongBinding : StylePropertyGroupBase<AnimatedLong>
{
	public override string BindingName()
	{
		return ResourceStrings.yfi(990676178);
	}

	protected override void BuildMappings(PropertyCollectionBase<AnimatedLong>.PropertyRegistrar registrar)
	{
		registrar.elgc(ResourceStrings.yfi(990676128), ValueKind.ReadWrite, new PropertyGetter<AnimatedLong, CssValue>(GetBaseVal), new PropertySetter<AnimatedLong, CssValue>(SetBaseVal));
		registrar.elgc(ResourceStrings.yfi(990676118), ValueKind.ReadOnly, new PropertyGetter<AnimatedLong, CssValue>(GetAnimVal), null);
	}

	private CssValue GetBaseVal(AnimatedLong animated)
	{
		return elfy(animated.BaseVal);
	}

	private void SetBaseVal(AnimatedLong animated, CssValue value)
	{
		// Coercion to long rounds fractional numbers to the nearest even value on ties and throws
		// outside the long range.
		animated.BaseVal = (long)Convert.ChangeType(value.ajoz(), typeof(long));
	}

	private CssValue GetAnimVal(AnimatedLong animated)
	{
		return elfy(animated.AnimVal);
	}
}
/// <summary>
/// All four geometry properties are read-only and FormInfo-valued. Each is wrapped through
/// CollectionWrapperFactory, or returned as null when unset. This binding uses its own namespace
/// key, unlike the form-related bindings.
/// </summary>
internal sealed class EllipseBinding : StylePropertyGroupBase<Ellipse>
{
	public override string BindingName()
	{
		return ResourceStrings.yfi(990682692);
	}

	public override string BindingNamespace()
	{
		return ResourceStrings.yfi(990675589);
	}

	protected override void BuildMappings(PropertyCollectionBase<Ellipse>.PropertyRegistrar registrar)
	{
		registrar.elgc(ResourceStrings.yfi(990675710), ValueKind.ReadOnly, new PropertyGetter<Ellipse, CssValue>(GetCx), null);
		registrar.elgc(ResourceStrings.yfi(990460972), ValueKind.ReadOnly, new PropertyGetter<Ellipse, CssValue>(GetCy), null);
		registrar.elgc(ResourceStrings.yfi(990682812), ValueKind.ReadOnly, new PropertyGetter<Ellipse, CssValue>(GetRx), null);
		registrar.elgc(ResourceStrings.yfi(990682789), ValueKind.ReadOnly, new PropertyGetter<Ellipse, CssValue>(GetRy), null);
	}

	private CssValue GetCx(Ellipse ellipse)
	{
		FormInfo value = ellipse.Cx;
		if (value == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(value, eeiq()).eyxn();
	}

	private CssValue GetCy(Ellipse ellipse)
	{
		FormInfo value = ellipse.Cy;
		if (value == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(value, eeiq()).eyxn();
	}

	private CssValue GetRx(Ellipse ellipse)
	{
		FormInfo value = ellipse.Rx;
		if (value == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(value, eeiq()).eyxn();
	}

	private CssValue GetRy(Ellipse ellipse)
	{
		FormInfo value = ellipse.Ry;
		if (value == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(value, eeiq()).eyxn();
	}
}
/// <summary>
/// Exposes a single read-write string property, coerced like the other string setters, so null
/// clears it.
/// </summary>
internal sealed class AspectRatioBinding : StylePropertyGroupBase<AspectRatio>
{
	public override string BindingName()
	{
		return ResourceStrings.yfi(990687662);
	}

	public override string BindingNamespace()
	{
		return ResourceStrings.yfi(990690106);
	}

	protected override void BuildMappings(PropertyCollectionBase<AspectRatio>.PropertyRegistrar registrar)
	{
		registrar.elgc(ResourceStrings.yfi(990690178), ValueKind.ReadWrite, new PropertyGetter<AspectRatio, CssValue>(GetAlign), new PropertySetter<AspectRatio, CssValue>(SetAlign));
	}

	private CssValue GetAlign(AspectRatio ratio)
	{
		return elfy(ratio.Align);
	}

	private void SetAlign(AspectRatio ratio, CssValue value)
	{
		ratio.Align = (string)Convert.ChangeType(value.ajoz(), typeof(string));
	}
}
/// <summary>
/// Registers under the same value key as FormControl's value property but stores a float. A string
/// must parse as a number, or ChangeType throws FormatException.
/// </summary>
internal sealed class NumberBinding : StylePropertyGroupBase<Number>
{
	public override string BindingName()
	{
		return ResourceStrings.yfi(990702861);
	}

	protected override void BuildMappings(PropertyCollectionBase<Number>.PropertyRegistrar registrar)
	{
		registrar.elgc(ResourceStrings.yfi(990425675), ValueKind.ReadWrite, new PropertyGetter<Number, CssValue>(GetValue), new PropertySetter<Number, CssValue>(SetValue));
	}

	private CssValue GetValue(Number number)
	{
		return elfy(number.Value);
	}

	private void SetValue(Number number, CssValue value)
	{
		// Doubles narrow to float here, and values beyond float range become infinity rather than
		// throwing.
		number.Value = (float)Convert.ChangeType(value.ajoz(), typeof(float));
	}
}
