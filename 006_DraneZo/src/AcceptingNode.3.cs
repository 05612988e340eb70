internal sealed class AcceptingNode : NodeBase
{
	public AcceptingNode(NodeContext context, NodeBase parent, NodeOptions options)
		: base(context, parent, options)
	{
		SetName(StringTable2.GetString(734680095));
	}

	/// <summary>
	/// PushNode and StartElement must come before the attributes are written. EndElement and
	/// PopNode then close the element in reverse order.
	/// </summary>
	public override void AcceptVisitor(FilterInput visitor)
	{
		BeginAccept(visitor);
		visitor.PushNode(this);
		visitor.StartElement();
		WriteBaseAttributes(visitor);
		visitor.WriteAttribute(StringTable2.GetString(734680076), GetFrom().ToText());
		visitor.WriteAttribute(StringTable2.GetString(734685287), GetTo().ToText());
		visitor.WriteAttribute(StringTable2.GetString(734685405), GetTarget());
		visitor.WriteAttribute(StringTable2.GetString(734685987), StringTable2.GetString(734680118));
		visitor.EndElement();
		visitor.PopNode();
	}
}
