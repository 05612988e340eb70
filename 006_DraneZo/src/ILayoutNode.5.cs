/*
 * Mutable layout node with integer position and size, float horizontal and vertical scale factors,
 * a juz bounds value, and a list of child nodes of the same type, so nodes form a tree.
 */
using System.Collections.Generic;

internal interface ILayoutNode
{
	int GetX();

	void SetX(int x);

	int GetY();

	void SetY(int y);

	List<ILayoutNode> GetChildren();

	void SetChildren(List<ILayoutNode> children);

	int GetWidth();

	void SetWidth(int width);

	int GetHeight();

	void SetHeight(int height);

	juz GetBounds();

	void SetBounds(juz bounds);

	float GetScaleX();

	void SetScaleX(float scale);

	float GetScaleY();

	void SetScaleY(float scale);
}
