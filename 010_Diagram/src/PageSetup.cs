/*
 * A ShapeCollection3 node carrying a size, an optional PrintProps and a sheet index fixed at
 * construction; the rounded width and height go through UnitConverter2.PointsToPixelsCeiling.
 */
using System.Drawing;
using Aspose.Diagram;

internal sealed class PageSetup : ShapeCollection3
{
	private PrintProps printProps;
	private readonly int sheetIndex;

	/// <summary>
	/// The float constructor always uses sheet index 0.
	/// </summary>
	public PageSetup(float width, float height) : this(new SizeF(width, height), 0)
	{
	}

	private SizeF size = SizeF.Empty;

	public PageSetup(SizeF size, int sheetIndex)
	{
		this.size = size;
		this.sheetIndex = sheetIndex;
	}

	public SizeF GetSize()
	{
		return size;
	}

	public void SetSize(SizeF value)
	{
		size = value;
	}

	public PrintProps GetPrintProps()
	{
		return printProps;
	}

	public void SetPrintProps(PrintProps value)
	{
		printProps = value;
	}

	public float GetWidth()
	{
		return size.Width;
	}

	public float GetHeight()
	{
		return size.Height;
	}

	public int GetRoundedWidth()
	{
		return UnitConverter2.PointsToPixelsCeiling(GetWidth());
	}

	public int GetRoundedHeight()
	{
		return UnitConverter2.PointsToPixelsCeiling(GetHeight());
	}

	public int GetSheetIndex()
	{
		return sheetIndex;
	}

	public override void Apply(NodeVisitor visitor)
	{
		// The visitor sees this node both before and after the base Apply runs.
		visitor.Visit(this);
		base.Apply(visitor);
		visitor.Leave(this);
	}
}
