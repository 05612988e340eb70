/*
 * Disposable shape node for editing a form field's font size, color, read-only flag, description,
 * afe options, border and layout. Both With overloads return IFormFieldEditor, so calls can be
 * chained.
 */
using System;
using System.Collections.Generic;

internal interface IFormFieldEditor : IShapeNode, IDisposable
{
	float GetFontSize();

	void SetFontSize(float value);

	egy.eha GetColor();

	void SetColor(egy.eha value);

	bool IsReadOnly();

	void SetReadOnly(bool value);

	string GetDescription();

	void SetDescription(string value);

	IList<afe> GetOptions();

	void SetOptions(IList<afe> value);

	abhf GetBorder();

	void SetBorder(abhf value);

	LayoutKind GetLayout();

	void SetLayout(LayoutKind value);

	IFormFieldEditor With(string value);

	IFormFieldEditor With(List<afe> options);
}
