/*
 * Geometry item that carries only a string label, exposed both as a public field and through
 * GetLabel/SetLabel. Its rectangle override returns the default, empty RectangleF.
 */
using System.Drawing;
using System.Runtime.CompilerServices;

internal sealed class LabelHolder2 : GeometryBase
{
	public LabelHolder2()
	{
	}

	public string GetLabel()
	{
		return this.Label;
	}

	public void SetLabel(string label)
	{
		this.Label = label;
	}

	public override RectangleF __nf2c2aceab2d812cd7cda6eed()
	{
		return default(RectangleF);
	}

	[SpecialName]
	public override GeometryKind GetKind()
	{
		return GeometryKind.__n71d870bc175f3f24d529e977;
	}

	public string Label;
}
