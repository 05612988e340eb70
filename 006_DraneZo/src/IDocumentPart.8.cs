/*
 * Disposable document part over oaa, dqz and zrs, with read/write id, jsd style and layout,
 * position and count, plus visibility.
 */
using System;

internal interface IDocumentPart : oaa, dqz, zrs, IDisposable
{
	int GetId();

	void SetId(int id);

	jsd GetStyle();

	void SetVisible(bool visible);

	void SetStyle(jsd style);

	int GetPosition();

	void SetPosition(int position);

	int GetCount();

	void SetCount(int count);

	jsd GetLayout();

	void SetLayout(jsd layout);

	bool IsVisible();
}
