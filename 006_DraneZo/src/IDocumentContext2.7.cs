/// <summary>
/// Read-only view of a node's info, member kinds, node set, value and state, plus a validity check.
/// </summary>
internal interface IDocumentContext2 {
	NodeInfo GetNodeInfo();
	MemberKinds GetNodeContext();
	NodeSet GetNodeSet();
	bool IsNodeValid();
	NodeValue GetNodeValue();
	NodeState GetNodeState();
}
