/*
 * Passes each node to the inherited filter unless the node is an OperationBase, which is skipped.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

[ComVisible(true)]
[PriorityAttribute(PriorityLevel.cuih)]
internal abstract class ExcludingRuleBase : zem
{
	protected override void ApplyFilter(TreeNode node)
	{
		if (!(node is OperationBase))
		{
			base.ApplyFilter(node);
		}
	}
}
