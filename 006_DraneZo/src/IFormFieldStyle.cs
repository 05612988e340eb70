/*
 * Appearance of a form field: fill and stroke as xws values, line width and a hidden flag. It also
 * holds a ListItem list, where items can be added one at a time or in bulk and removed, and it
 * exposes an annotation getter.
 */
using System.Collections.Generic;

interface IFormFieldStyle
{
	xws GetFill();

	void SetFill(xws p0);

	xws GetStroke();

	void SetStroke(xws p0);

	float GetLineWidth();

	void SetLineWidth(float p0);

	bool IsHidden();

	void SetHidden(bool p0);

	void AddItems(List<ListItem> p0);

	void AddItem(ListItem p0);

	pey GetAnnotation();

	void RemoveItem(ListItem p0);
}
