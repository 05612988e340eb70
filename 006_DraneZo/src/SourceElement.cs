/// <summary>
/// Tree node whose state is filled by ReadIdentity. After the base reads its part, it takes a frame
/// pair, style and metadata from the ParseContext, stores Clone() results of properties 131, 132
/// and 133 as start, end and step, and reads property 60 as the index. Validate reports an error
/// when there is no first child. ValidateAttribute checks one attribute name: a special value
/// reports a conflict if an accepted value came earlier, other values must pass MatchesPrimaryKind
/// or are reported invalid, and passing sets hasPrimaryKind, so attribute order matters.
/// </summary>
internal sealed class SourceElement : TreeNodeBase, IFrameSource
{
	private StringPair3 frame;

	private bool hasPrimaryKind;

	private StyleSpec geometry;

	private DocumentMetadata paint;

	private Node6 start;

	private Node6 end;

	private Node6 step;

	private int index;

	public StyleSpec GetGeometry()
	{
		return geometry;
	}

	public DocumentMetadata GetPaint()
	{
		return paint;
	}

	public override void ReadIdentity(ParseContext context)
	{
		base.ReadIdentity(context);
		frame = StringPair3.Create(context);
		geometry = context.GetStyle();
		paint = context.GetMetadata();
		start = context.GetProperty(131).Clone();
		end = context.GetProperty(132).Clone();
		step = context.GetProperty(133).Clone();
		index = context.GetProperty(60).GetInteger();
	}

	internal override void Validate()
	{
		if (firstChild == null)
		{
			ReportError(StringDecoder2.GetString(1579543748));
		}
	}

	public Node6 GetEnd()
	{
		return end;
	}

	public Node6 GetStep()
	{
		return step;
	}

	public Node6 GetStart()
	{
		return start;
	}

	public int GetIndex()
	{
		return index;
	}

	internal override void ValidateAttribute(IViewportInfo viewport, string name, string value)
	{
		if (StringDecoder2.GetString(1580666737).Equals(name))
		{
			if (value.Equals(StringDecoder2.GetString(1580666699)))
			{
				if (hasPrimaryKind)
				{
					ReportConflict(viewport, StringDecoder2.GetString(1579542035), StringDecoder2.GetString(1579542051));
				}
			}
			else if (!MatchesPrimaryKind(name, value))
			{
				ReportInvalidAttribute(viewport, name, value);
			}
			else
			{
				hasPrimaryKind = true;
			}
		}
	}

	public override string GetTagName()
	{
		return StringDecoder2.GetString(1580695228);
	}

	public override int GetNodeType()
	{
		return 74;
	}

	public StringPair3 GetFrame()
	{
		return frame;
	}
}
