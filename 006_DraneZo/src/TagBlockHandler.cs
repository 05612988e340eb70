/// <summary>
/// Visit picks a name to write into a TextRangeProperty node: the source's name when a source is
/// given, else one chosen by the source type, else "ALL". It then zeroes the node's offset, takes
/// its initial X as depth, calls EmitBegin on each child in order, resets state and returns 1.
/// EmitEnd loads bindings, and SetSourceName stores the label.
/// </summary>
internal sealed class TagBlockHandler : BufferedNode
{
	public override string ElementName()
	{
		return StringDecoder2.GetString(1580716182);
	}

	public override void EmitEnd()
	{
		LoadBindings(this);
	}

	public override void SetPainter(LayoutNode6 painter)
	{
		Painter = painter;
	}

	public override int Visit(LayoutNode6 node, NamedObject source)
	{
		int count = Children.Count;
		string text = "ALL";
		TextRangeProperty textRange = node as TextRangeProperty;
		if (source != null)
		{
			text = source.GetName();
		}
		else if (string.Equals(GetSourceType(), "AsBitsClipPath"))
		{
			text = "LRMask";
		}
		else if (string.Equals(GetSourceType(), "AsCcittClipPath"))
		{
			text = "G4";
		}
		else if (string.Equals(GetSourceType(), "AsDeflateClipPath"))
		{
			text = "FlateDecode";
		}
		else if (string.Equals(GetSourceType(), "AsJpegClipPath"))
		{
			text = "DCT";
		}
		if (textRange != null)
		{
			textRange.SetText(text);
		}
		node.SetOffset(0);
		SetDepth(node.GetInitialX());
		for (int i = 0; i < count; i++)
		{
			((ReportElement)Children[i]).EmitBegin(node);
		}
		ResetState();
		return 1;
	}

	public void SetSourceName(string name)
	{
		if (name != null)
		{
			UtilityHelpers.HasLength(name);
		}
		Label = name;
	}
}
