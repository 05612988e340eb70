/// <summary>
/// A ReportElement holding a TextLine2, several integer fields and a Suffix that starts empty. Its
/// depth is taken from Line, or is 0 when Line is null; EmitEnd passes the element to LoadBindings,
/// and the painter method only stores its argument in Painter.
/// </summary>
internal sealed class ExtendedNode : ReportElement
{
	public TextLine2 Line;

	public int Value1;

	public int Value2;

	public int Value3;

	public int Value4;

	public int Value5;

	public int Value6;

	public int Value7;

	public int Value8;

	public int Extent9;

	public string Suffix = string.Empty;

	public ExtendedNode(ReportElement parent, StringTable10 table, string name) : base(parent, table, name)
	{
	}

	public override string ElementName()
	{
		return StringDecoder2.GetString(1580672018);
	}

	public override int Depth2()
	{
		if (Line == null)
		{
			return 0;
		}

		return Line.Depth2();
	}

	public override void EmitEnd()
	{
		LoadBindings(this);
	}

	public override void __n50b323796cabb963a867b9cc(LayoutNode6 painter)
	{
		Painter = painter;
	}
}
