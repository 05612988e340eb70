/*
 * Document content node with a caption, a child list, a parent, a replaceable state, an index and
 * a rank.
 */
using System.Collections.Generic;

internal interface IRichNode : IContentNode2, IActivatable, IDomElement, IObjectNode
{
	string GetCaption();

	List<IDomElement> GetChildren4();

	IDomElement GetParent();

	IRichState GetState();

	void SetState(IRichState state);

	int GetIndex();

	int GetRank();
}
