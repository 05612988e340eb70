/*
 * Cloneable, disposable text state holding character and word spacing, horizontal scaling, font
 * and size, rendering mode, leading and rise as get and set pairs, plus read-only line and text
 * matrices.
 */
using System;

internal interface ITextState : ICloneableHandle, IRangeSetter, ICloneable, IDisposable
{
	double GetCharacterSpacing();
	void SetCharacterSpacing(double value);
	double GetWordSpacing();
	void SetWordSpacing(double value);
	double GetHorizontalScaling();
	void SetHorizontalScaling(double value);
	IDocumentNode3 GetFont();
	void SetFont(IDocumentNode3 font);
	double GetFontSize();
	void SetFontSize(double value);
	DraneZo.Text.TextRenderingMode GetRenderingMode();
	void SetRenderingMode(DraneZo.Text.TextRenderingMode mode);
	double GetLeading();
	void SetLeading(double value);
	double GetRise();
	void SetRise(double value);
	IMatrix GetLineMatrix();
	IMatrix GetTextMatrix();
	/// <summary>
	/// Untyped user data slot, paired with SetUserData.
	/// </summary>
	object GetUserData();
	void SetUserData(object data);
	IMatrix Multiply(IMatrix matrix);
}
