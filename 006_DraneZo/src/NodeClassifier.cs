/// <summary>
/// Returns 1 for an astz.afdq node whose inspected info equals Schema.dga.biqj and that passes
/// either NodeKinds check; every other node gets 3.
/// </summary>
internal sealed class NodeClassifier : foz
{
	public override short Classify(DomNode node)
	{
		if (node.NodeType == astz.afdq)
		{
			NodeRef reference = (NodeRef)node;
			bkj info = NodeInspector.asdl(reference);
			if (Schema.dga.biqj.Equals(info.athq) && (Schema.NodeKinds.bidq(reference) || Schema.NodeKinds.bidr(reference)))
			{
				return 1;
			}
		}
		return 3;
	}
}
