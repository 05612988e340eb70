/// <summary>
/// Builds the node stored in Payload: if GetPlan().crln finds a LayoutNode9 for source.ahyd(), a
/// CommandBuilder with the node's type name as its one command and a width measured from that name,
/// setting isEmitted; otherwise a NamedNode4 with a fallback width, clearing isEmitted. Both take
/// GetHeight3 as order and go through WriteAttributes.
/// </summary>
internal sealed class HeaderBufferFactory : GlyphRun
{
	public override CounterNode __nb628b753315a74a64dabc464(RenderOptions6 options)
	{
		Payload = BuildNode();
		return Payload;
	}

	private CounterNode BuildNode()
	{
		LayoutNode9 node = GetPlan().crln(source.ahyd());
		CommandBuilder builder = null;
		int height = GetHeight3();
		if (node != null)
		{
			string typeName = node.GetTypeName();
			builder = new CommandBuilder();
			int width = MeasureWidth(typeName);
			builder.SetOrder(height);
			builder.AddCommand(typeName, 0, height);
			builder.SetWidth(width);
			isEmitted = true;
		}
		else
		{
			builder = new NamedNode4(source.ahyd(), metrics);
			int fallbackWidth = MeasureWidth(StringDecoder2.GetString(1581206750));
			builder.SetOrder(height);
			builder.SetWidth(fallbackWidth);
			isEmitted = false;
		}
		WriteAttributes(builder);
		return builder;
	}
}
