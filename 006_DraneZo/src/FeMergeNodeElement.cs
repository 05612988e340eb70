/*
 * Exposes an SVG merge-node element to script, backing its in1 attribute with an animated string
 * value bound to this element and handed out typed through Input1.
 */
using System.Runtime.InteropServices;

[ComVisible(true)][Scriptable][Tag("SVGFEMergeNodeElement")][Scope(ElementKind.Svg)]internal sealed class FeMergeNodeElement : SvgElement
{
	private readonly AnimatedStringValue input1;
	internal FeMergeNodeElement(QualifiedName name, DomDocument document) : base(name, document)
	{
		input1 = new AnimatedStringValue((SvgElement)this, StringDecoder2.GetString(1580723035));
	}
	[Tag("in1")]public SvgAnimatedString Input1
	{
		get
		{
			return input1.GetTypedValue();
		}
	}
}
