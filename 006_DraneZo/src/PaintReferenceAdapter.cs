/*
 * Exposes a PaintNode to the scripting layer as ten named constants built by ecta, two read-only
 * properties and two methods that change the paint. The methods read positional arguments from a
 * CssValue array and pass them to bnal and bnam on the node.
 */
using System.Runtime.CompilerServices;

using DraneZo;

using System.ComponentModel;


using System;

internal sealed class PaintReferenceAdapter : StylePropertyGroupBase<PaintNode>
{
	[SpecialName]
	public override string ElementName()
	{
		return ResourceStrings.yfi(990702973);
	}

	[SpecialName]
	public override string ElementNamespace()
	{
		return ResourceStrings.yfi(990675204);
	}

	protected override void DefineAttributes(PropertyCollectionBase<PaintNode>.PropertyRegistrar registrar)
	{
		// Each elge call binds a constant name to the value that ecta builds from the given
		// number.
		registrar.elge(ResourceStrings.yfi(990702956), ecta(0d));
		registrar.elge(ResourceStrings.yfi(990702912), ecta(1d));
		registrar.elge(ResourceStrings.yfi(990703013), ecta(2d));
		registrar.elge(ResourceStrings.yfi(990702979), ecta(101d));
		registrar.elge(ResourceStrings.yfi(990703076), ecta(102d));
		registrar.elge(ResourceStrings.yfi(990703045), ecta(103d));
		registrar.elge(ResourceStrings.yfi(990702650), ecta(104d));
		registrar.elge(ResourceStrings.yfi(990702599), ecta(105d));
		registrar.elge(ResourceStrings.yfi(990702688), ecta(106d));
		registrar.elge(ResourceStrings.yfi(990702666), ecta(107d));
		registrar.elgc(ResourceStrings.yfi(990702754), ValueKind.ReadOnly, new PropertyGetter<PaintNode, CssValue>(GetPaintType), null);
		registrar.elgc(ResourceStrings.yfi(990684281), ValueKind.ReadOnly, new PropertyGetter<PaintNode, CssValue>(GetUri), null);
		registrar.elgb(ResourceStrings.yfi(990702738), new PropertySetter<PaintNode, CssValue[]>(InvokeSetUri));
		registrar.elgb(ResourceStrings.yfi(990702727), new PropertySetter<PaintNode, CssValue[]>(InvokeSetPaint));
	}

	private CssValue GetPaintType(PaintNode node)
	{
		return this.elfy((object)node.PaintType);
	}

	private CssValue GetUri(PaintNode node)
	{
		return this.elfy(node.Uri);
	}

	private void InvokeSetUri(PaintNode node, CssValue[] arguments)
	{
		// This is a direct cast, so a non-string argument throws InvalidCastException, while null
		// is passed on to bnal.
		string uri = (string)arguments[0].aalw();
		node.bnal(uri);
	}

	private void InvokeSetPaint(PaintNode node, CssValue[] arguments)
	{
		// Four arguments are read, and fewer throw IndexOutOfRangeException. The first is coerced
		// to ushort, so 70000 throws OverflowException and 3.6 becomes 4.
		ushort paintType = (ushort)Convert.ChangeType(arguments[0].aalw(), typeof(ushort));
		string uri = (string)arguments[1].aalw();
		string text = (string)arguments[2].aalw();
		string iccColor = (string)arguments[3].aalw();
		node.bnam(paintType, uri, text, iccColor);
	}
}
