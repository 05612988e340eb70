/// <summary>
/// A report element with a fixed name that stores its painter directly and, at the end, reloads
/// bindings when the source and binding counts differ.
/// </summary>
internal sealed class SimpleReportElement : ReportElement
{
	public override string ElementName()
	{
		return StringDecoder2.GetString(1580672117);
	}

	public void Reset()
	{
	}

	public override void SetPainter(LayoutNode6 layout)
	{
		Painter = layout;
	}

	public override void EmitEnd()
	{
		if (BindingSources.Count != Bindings.Count)
		{
			LoadBindings(this);
		}
	}
}
