/*
 * Holds the ROP3 attribute passed to VisitNode and writes it back, followed by tag 123. GetName
 * reports the same tag number in hex.
 */
using Aspose.Pcl.Creader.Attr;

internal sealed class RasterOpAttribute : AttributeValue2
{
	private Attribute3 rasterOp;

	public override void ApplyEntry(RenderContext2 context)
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetName()
	{
		return AttributeValue2.ToHexString(123);
	}

	public override void Write(Emitter4 emitter)
	{
		AttributeValue2.WriteAttribute(rasterOp, emitter);
		emitter.WriteTag(123);
	}

	protected internal override void VisitNode(Attribute3 attribute)
	{
		// Attributes with any other name are ignored, so a later ROP3 attribute replaces an
		// earlier one.
		if (attribute.GetAttrName() == AttrName.ROP3)
		{
			rasterOp = attribute;
		}
	}

	public Attribute3 GetRasterOp()
	{
		return rasterOp;
	}

	public void SetRasterOp(Attribute3 value)
	{
		rasterOp = value;
	}
}
