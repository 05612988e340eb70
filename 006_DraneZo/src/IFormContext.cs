/*
 * Disposable form node whose opacity, rotation, matrix, visibility, name, items, border and fill
 * can all be set. It can look up child contexts by name or within a given item list.
 */
using System.Collections.Generic;

internal interface IFormContext : IDocumentNode2, System.IDisposable
{
	float GetOpacity();

	void SetOpacity(float opacity);

	float GetRotation();

	void SetRotation(float rotation);

	TransformMatrix GetMatrix2();

	void SetMatrix(TransformMatrix matrix);

	bool IsVisible2();

	void SetVisible(bool visible);

	string GetName();

	void SetName(string name);

	IList<wdi> GetItems3();

	void SetItems(IList<wdi> items);

	kiy GetBorderStyle();

	void SetBorderStyle(kiy style);

	aaon GetFillStyle();

	void SetFillStyle(aaon style);

	IFormContext FindChild(string name);

	IFormContext FindChildIn(List<wdi> items);
}
