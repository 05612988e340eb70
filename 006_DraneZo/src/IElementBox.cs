/*
 * Contract for a layout box that holds a border, padding, spacing and a fixed flag, and whose
 * children can be set all at once, set singly or appended.
 */
using System.Collections.Generic;

internal interface IElementBox
{
	BoxSpacing GetBorder();

	void SetBorder(BoxSpacing border);

	BoxSpacing GetPadding();

	void SetPadding(BoxSpacing padding);

	float GetSpacing();

	void SetSpacing(float spacing);

	bool GetIsFixed();

	void SetIsFixed(bool isFixed);

	void SetChildren(List<LayoutItem> children);

	void SetChild(LayoutItem child);

	BoxLayout GetLayout();

	void AddChild(LayoutItem child);
}
