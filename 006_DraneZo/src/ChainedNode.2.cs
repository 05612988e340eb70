/// <summary>
/// Sealed nvi subtype that adds one Parent field, so a node can be linked to another nvi.
/// </summary>
sealed class ChainedNode : nvi
{
	internal nvi Parent;
}
