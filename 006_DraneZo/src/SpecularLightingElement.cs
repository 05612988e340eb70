/*
 * Models the SVG feSpecularLighting filter primitive as a scriptable DOM element. The constructor
 * builds one attribute object per SVG attribute, passing this element, the attribute name and, for
 * most of them, a default string. The x and y attributes default to "0%", and width and height
 * default to "100%". The result attribute gets no default. Every public property reads the base
 * value of its backing object, so its value tracks the attribute state held there.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("SVGFESpecularLightingElement")]
[Priority(PriorityLevel.High)]
internal sealed class SpecularLightingElement : SvgElement, ISvgPrimitiveAttributes
{
	private readonly AnimatedLength2 xLength;

	private readonly AnimatedLength2 yLength;

	private readonly AnimatedLength2 widthLength;

	private readonly AnimatedLength2 heightLength;

	private readonly AttributeValue3 resultValue;

	private readonly AttributeValue3 input1Value;

	/// <summary>
	/// The scalar lighting parameters use LengthAttribute and return AnimatedLength3 values. Each
	/// of them defaults to "1".
	/// </summary>
	private readonly LengthAttribute surfaceScaleValue;

	private readonly LengthAttribute specularConstantValue;

	private readonly LengthAttribute specularExponentValue;

	/// <summary>
	/// One helper serves both KernelUnitLengthX and KernelUnitLengthY, so the two share a single
	/// backing source.
	/// </summary>
	private readonly KernelUnitLengthHelper kernelUnitLength;

	public LengthValue4 X
	{
		get
		{
			return xLength.GetBaseValue();
		}
	}

	public LengthValue4 Y
	{
		get
		{
			return yLength.GetBaseValue();
		}
	}

	public LengthValue4 Width
	{
		get
		{
			return widthLength.GetBaseValue();
		}
	}

	public LengthValue4 Height
	{
		get
		{
			return heightLength.GetBaseValue();
		}
	}

	public AnimatedString Result
	{
		get
		{
			return resultValue.GetBaseValue();
		}
	}

	[DomName("in1")]
	public AnimatedString Input1
	{
		get
		{
			return input1Value.GetBaseValue();
		}
	}

	[DomName("surfaceScale")]
	public AnimatedLength3 SurfaceScale
	{
		get
		{
			return surfaceScaleValue.GetBaseValue();
		}
	}

	[DomName("specularConstant")]
	public AnimatedLength3 SpecularConstant
	{
		get
		{
			return specularConstantValue.GetBaseValue();
		}
	}

	[DomName("specularExponent")]
	public AnimatedLength3 SpecularExponent
	{
		get
		{
			return specularExponentValue.GetBaseValue();
		}
	}

	[DomName("kernelUnitLengthX")]
	public AnimatedLength3 KernelUnitLengthX
	{
		get
		{
			return kernelUnitLength.GetKernelUnitLengthX();
		}
	}

	[DomName("kernelUnitLengthY")]
	public AnimatedLength3 KernelUnitLengthY
	{
		get
		{
			return kernelUnitLength.GetKernelUnitLengthY();
		}
	}

	/// <summary>
	/// Every field is assigned here after the base constructor has run. The properties dereference
	/// these fields without null checks, so any new attribute field must also be created in this
	/// constructor.
	/// </summary>
	internal SpecularLightingElement(ElementContext2 context, DocumentContext document)
		: base(context, document)
	{
		xLength = new AnimatedLength2(this, "x", "0%");
		yLength = new AnimatedLength2(this, "y", "0%");
		widthLength = new AnimatedLength2(this, "width", "100%");
		heightLength = new AnimatedLength2(this, "height", "100%");
		resultValue = new AttributeValue3(this, "result");
		input1Value = new AttributeValue3(this, "");
		surfaceScaleValue = new LengthAttribute(this, "surfaceScale", "1");
		specularConstantValue = new LengthAttribute(this, "specularConstant", "1");
		specularExponentValue = new LengthAttribute(this, "specularExponent", "1");
		kernelUnitLength = new KernelUnitLengthHelper(this);
	}
}
