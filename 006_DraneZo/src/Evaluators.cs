/*
 * Holds several small, independent parts of a style and script engine. There are three style
 * property descriptors, each giving a key name, value kind and initial value, and two of them
 * carry a static keyword registry. There is also a rule comparing a threshold with a viewport
 * dimension, a string script value with truth and number conversion, a binding that computes a
 * value from an attribute, and a plain header record. Two stack operators read operands from an
 * ExecutionContext, push results back, and report bad operands through ProtocolMessage.SendError
 * instead of throwing.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

internal sealed class AttributeMapping : NamedValueParser
{
	/// <summary>
	/// One keyword table for all instances, filled once by the static constructor; GetKeywords
	/// returns this same object.
	/// </summary>
	private static Registry2<CssValue3> keywords = new Registry2<CssValue3>();
	static AttributeMapping()
	{
		AttributeMapping.keywords.Add("020f", ValueCatalog.Palette.None);
		AttributeMapping.keywords.Add("7500", ValueCatalog.Palette.Hidden);
		AttributeMapping.keywords.Add("6f00", ValueCatalog.Palette.Solid);
		AttributeMapping.keywords.Add("fc04", ValueCatalog.Palette.Dotted);
	}
	public override string GetKeyName()
	{
		return "BorderStylePropId";
	}
	public override ValueKind2 GetValueType()
	{
		return ValueKind2.BorderStyle;
	}
	public override bool IsInherited()
	{
		return false;
	}
	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.None;
	}
	public override Registry2<CssValue3> GetKeywords()
	{
		return AttributeMapping.keywords;
	}
	public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index)
	{
		CssValue3 result;
		// Inherit resolves to the initial value None, not to a parent's value, matching
		// IsInherited being false. All other values go to the base resolver.
		if (value == ValueCatalog.Palette.Inherit)
		{
			result = this.GetInitialValue();
		}
		else
		{
			result = base.ResolveValue(element, engine, boundary, declaration, value, index);
		}
		return result;
	}
}
internal sealed class DefaultAttributeMapping : NamedColorParser
{
	public override string GetKeyName()
	{
		return "LineHeightPropId";
	}
	public override ValueKind2 GetValueType()
	{
		return ValueKind2.LineHeight;
	}
	public override bool IsInherited()
	{
		return false;
	}
	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.Black;
	}
	public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index)
	{
		CssValue3 result;
		if (value == null || value == ValueCatalog.Palette.Normal || value == ValueCatalog.Palette.Inherit)
		{
			// A missing value, Normal or Inherit takes the element's computed FontSize, looked up
			// through the engine's property index for that kind.
			result = engine.ComputeValue(element, boundary, engine.GetPropertyIndex(ValueKind2.FontSize));
		}
		else
		{
			result = base.ResolveValue(element, engine, boundary, declaration, value, index);
		}
		return result;
	}
}
internal sealed class ColorAttributeMapping : NamedValueParser
{
	private static readonly Registry2<CssValue3> keywords;
	static ColorAttributeMapping()
	{
		ColorAttributeMapping.keywords = new Registry2<CssValue3>();
		ColorAttributeMapping.keywords.Add("0c05", ValueCatalog.Palette.Start);
		ColorAttributeMapping.keywords.Add("0d0b", ValueCatalog.Palette.End);
		ColorAttributeMapping.keywords.Add("060f", ValueCatalog.Palette.Left);
		ColorAttributeMapping.keywords.Add("2223", ValueCatalog.Palette.Right);
		ColorAttributeMapping.keywords.Add("2224", ValueCatalog.Palette.Center);
		ColorAttributeMapping.keywords.Add("690f", ValueCatalog.Palette.Justify);
		ColorAttributeMapping.keywords.Add("0d0f", ValueCatalog.Palette.Top);
		ColorAttributeMapping.keywords.Add("e00d", ValueCatalog.Palette.Middle);
		ColorAttributeMapping.keywords.Add("e80d", ValueCatalog.Palette.Bottom);
		ColorAttributeMapping.keywords.Add("0510", ValueCatalog.Palette.Baseline);
	}
	public override string GetKeyName()
	{
		return "FillOpacityPropId";
	}
	public override ValueKind2 GetValueType()
	{
		return ValueKind2.FillOpacity;
	}
	public override bool IsInherited()
	{
		return false;
	}
	public override CssValue3 GetInitialValue()
	{
		// The initial value Baseline is also one of the keywords registered above.
		return ValueCatalog.Palette.Baseline;
	}
	public override Registry2<CssValue3> GetKeywords()
	{
		return ColorAttributeMapping.keywords;
	}
}
internal sealed class ScaleFilter2 : ValueMatchRule
{
	public override bool Evaluate(ValueContext context)
	{
		// True when the resolver's threshold is at most the viewport's Option15 dimension, so
		// equal values pass.
		return this.GetResolver().GetThreshold() <= context.GetRenderer().GetViewport().GetDimension(TagKind.Option15);
	}
}
[Serializable]
internal sealed class StringValue6 : PrimitiveScriptValue
{
	private string value;
	public StringValue6(ScriptValue owner) : base(owner)
	{
		// The owner-only constructor starts from an empty string rather than null.
		this.value = string.Empty;
	}
	public StringValue6(string text, ScriptValue owner) : base(owner)
	{
		this.value = text;
	}
	public override object GetValue()
	{
		return this.value;
	}
	public static bool HasContent(string value)
	{
		// Any non-null, non-empty string is true, including "0" and "false"; null and "" are
		// false.
		return value != null && (value == "inherit" || value.Length > 0);
	}
	public override bool AsBoolean()
	{
		return StringValue6.HasContent(this.value);
	}
	public static double ParseNumber(string val)
	{
		double result;
		// Null, empty or whitespace-only text converts to 0, not to NaN.
		if (val == null || val.Trim().Length == 0)
		{
			result = 0.0;
		}
		else
		{
			double numericValue;
			// Only a decimal point is allowed: no sign, surrounding spaces, exponent or group
			// separators. So "3.5" gives 3.5, while "-1", " 2" and "1e3" give NaN.
			if (double.TryParse(val, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out numericValue))
			{
				result = numericValue;
			}
			else
			{
				result = double.NaN;
			}
		}
		return result;
	}
	public override double AsNumber()
	{
		return StringValue6.ParseNumber(this.value);
	}
	public override string Describe()
	{
		string result;
		if (this.value != null)
		{
			// Wraps the text between two copies of the same decoded string.
			result = StringDecoder2.GetString(1580704890) + this.ToString() + StringDecoder2.GetString(1580704890);
		}
		else
		{
			result = StringDecoder2.GetString(1580709356);
		}
		return result;
	}
	public override string ToString()
	{
		return this.value.ToString();
	}
	public override string GetTypeName()
	{
		return StringDecoder2.GetString(1581139911);
	}
	public override string GetTypeId()
	{
		return StringDecoder2.GetString(1581229740);
	}
	public override int GetHashCode()
	{
		return this.value.GetHashCode();
	}
}
internal sealed class NamedValueBinding : ModelBase
{
	public NamedValueBinding(string value, ReportElement element)
	{
		this.rawValue = value;
		this.target = element;
		this.isActive = true;
		this.key = "0c05";
		this.isLocked = true;
	}
	public override void __nf63639a1497252807e5ada94(ReportElement element)
	{
	}
	public override void Compute()
	{
		// The key is the fallback result and is kept unless the raw value turns out to be numeric.
		this.computedValue = this.key;
		if (this.rawValue.Equals("inheritComputed"))
		{
			// The placeholder is overwritten in rawValue itself with the opacity attribute from
			// the target's context, so later calls work on the fetched text.
			this.rawValue = MarkupLoader.GetAttributeValue(this.target.context, "opacity");
		}
		if (MarkupLoader.IsNumeric(this.rawValue))
		{
			// Numeric text is parsed as a length from this binding and stored back as a string.
			this.computedValue = System.Convert.ToString(UnitParser.ParseLength(this));
		}
	}
}
internal sealed class TableHeader
{
	public uint fieldOne;
	public uint fieldTwo;
	public uint fieldThree;
	public uint fieldFour;
	public RecordLayout2[] entries;
	public TableHeader()
	{
		// The four counters start at zero; entries stays null until a caller assigns it.
		this.fieldFour = 0u;
		this.fieldThree = 0u;
		this.fieldTwo = 0u;
		this.fieldOne = 0u;
	}
}
[Serializable]
internal sealed class LabelledType : DescriptorBase3
{
	public override string GetLabel()
	{
		return "SanitizerSchemeNotAsciiError";
	}
}
[Serializable]
internal sealed class ElementTransform : LargeRuleSet
{
	public override string GetKindName()
	{
		return "SanitizerPotentiallyMalicousUrlError";
	}
	public override bool Process(ExecutionContext context)
	{
		// Wraps the current operand in a SerializableFlag and pushes it; this operator reports no
		// errors.
		context.Push((ProtocolMessage)new SerializableFlag(context.GetCurrentOperand()));
		return true;
	}
}
[Serializable]
internal sealed class MatrixTransform2 : ComponentRegistry
{
	private bool initialized = false;
	public MatrixTransform2()
	{
		// allowedTypes is set here once. The serialization constructor below leaves both it and
		// initialized unset.
		bool flag = !this.initialized;
		if (flag)
		{
			this.InitializeAllowedTypes();
			this.initialized = true;
		}
	}
	public MatrixTransform2(SerializationInfo info, StreamingContext context)
	{
	}
	public override string GetKindName()
	{
		return "SanitizerHrefResolutionError";
	}
	private void InitializeAllowedTypes()
	{
		this.allowedTypes = new Type[]
		{
			typeof(ProtocolMessage)
		};
	}
	public override bool Process(ExecutionContext context)
	{
		float[] array = null;
		System.Drawing.Drawing2D.Matrix matrix;
		System.Drawing.PointF[] array2;
		float num;
		float num2;
		bool result;
		// Two operand shapes are accepted. The first is two numbers, mapped through the current
		// scope's transform. The second is two numbers plus an array whose first six values are
		// the matrix elements in order.
		if (context.MatchesTypes(typeof(NumericValue3), typeof(NumericValue3)))
		{
			// The first number read becomes the point's Y and the second its X, as the PointF
			// below shows.
			num = context.PeekDnh().ToSingle();
			num2 = context.PeekDnh().ToSingle();
			matrix = context.GetCurrentScope().GetTransform();
		}
		else if (context.MatchesTypes(typeof(NumericValue3), typeof(NumericValue3), typeof(ArrayNode)))
		{
			array = context.PeekAnb().ToFloatArray();
			num = context.PeekDnh().ToSingle();
			num2 = context.PeekDnh().ToSingle();
			matrix = new System.Drawing.Drawing2D.Matrix(array[0], array[1], array[2], array[3], array[4], array[5]);
		}
		else
		{
			// Any other operand shape reports an error and still returns true, with nothing
			// pushed.
			ProtocolMessage.SendError(context, new NameOnlyHandler());
			result = true;
			return result;
		}
		if (matrix.IsInvertible)
		{
			// The inverse is applied to a clone, so the scope's own transform is not changed. For
			// example, matrix (2,0,0,2,10,0) maps point (30,4) back to (10,2).
			System.Drawing.Drawing2D.Matrix matrix2 = matrix.Clone();
			matrix2.Invert();
			array2 = new System.Drawing.PointF[]
			{
				new System.Drawing.PointF(num2, num)
			};
			matrix2.TransformPoints(array2);
			matrix2.Dispose();
			// X is pushed before Y.
			context.Push((double)array2[0].X);
			context.Push((double)array2[0].Y);
		}
		else
		{
			// A singular matrix, such as all zeros, cannot be inverted, so an error is reported
			// and nothing is pushed.
			ProtocolMessage.SendError(context, new NamedTypeInfo2());
		}
		// Only a matrix built here from the array is disposed; the scope's transform is not
		// disposed here.
		if (array != null)
		{
			matrix.Dispose();
		}
		result = true;
		return result;
	}
}
