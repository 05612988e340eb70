/*
 * Stroke settings with a settable bbg brush and fill, a float width and an enabled flag. Its oyb
 * items can be added singly or from a list and removed one at a time, and Snapshot returns an fdc.
 */
using System.Collections.Generic;

internal interface IStrokeStyle
{
	bbg GetBrush();

	void SetBrush(bbg brush);

	bbg GetFill();

	void SetFill(bbg fill);

	float GetWidth();

	void SetWidth(float width);

	bool IsEnabled();

	void SetEnabled(bool enabled);

	void AddItem(List<oyb> items);

	void AddItem(oyb item);

	fdc Snapshot();

	void RemoveItem(oyb item);
}
