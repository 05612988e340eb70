/*
 * A node in a style tree with an index, a level, a child list, start and end positions, text
 * metrics, and a width and height, each exposed as a get/set pair.
 */
using System.Collections.Generic;

internal interface IStyleNode
{
	int GetIndex();

	void SetIndex(int index);

	int GetLevel();

	void SetLevel(int level);

	List<IStyleNode> GetChildren();

	void SetChildren(List<IStyleNode> children);

	int GetStart();

	void SetStart(int start);

	int GetEnd();

	void SetEnd(int end);

	ITextMetrics GetMetrics();

	void SetMetrics(ITextMetrics metrics);

	float GetWidth();

	void SetWidth(float width);

	float GetHeight();

	void SetHeight(float height);
}
