/// <summary>
/// Exposes six getter-style members, including a readiness check and source and target getters.
/// </summary>
internal interface IEndpointSource
{
	NodeType GetLabel();

	MemberKinds GetFooterLink();

	Expression GetKey();

	bool IsReady();

	NodeBase GetSource();

	lxg GetTarget();
}
