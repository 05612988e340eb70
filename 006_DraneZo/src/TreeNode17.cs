/*
 * Builds a node's child list from an entry of the owner document and caches it.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal abstract class TreeNode17 : ChainedNode, IParentNode2, ITreeNode
{
	private List<ITreeNode> childNodes;

	[SpecialName]
	public virtual INamedValueMap GetOwnerDocument()
	{
		return GetValue().__na9da9eac0c02df734c1add76();
	}

	[SpecialName]
	public virtual List<ITreeNode> GetChildNodes()
	{
		// The list is built on first access only; later calls return the same list, so later
		// changes to the document are not picked up.
		if (childNodes == null)
		{
			childNodes = new List<ITreeNode>();
			childNodes.AddRange(ControlBuilder.Build(GetOwnerDocument()[StringDecoder2.GetString(1580565954)], this));
		}
		return childNodes;
	}

	public override List<ITreeNode> GetChildren()
	{
		return GetChildNodes();
	}
}
