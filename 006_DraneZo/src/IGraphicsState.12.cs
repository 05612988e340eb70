/*
 * Text graphics state with get and set pairs for horizontal scaling, word and character spacing,
 * leading, font, font size, rendering mode and rise. It also exposes text and line matrices and is
 * both cloneable and disposable.
 */
using System;

internal interface IGraphicsState : IPathNode2, td, ICloneable, IDisposable
{
	double GetHorizontalScaling();

	void SetHorizontalScaling(double value);

	double GetWordSpacing();

	void SetWordSpacing(double value);

	double GetLeading();

	void SetLeading(double value);

	ITextStyle GetFont();

	void SetFont(ITextStyle value);

	double GetFontSize();

	void SetFontSize(double value);

	DraneZo.Text.TextRenderingMode GetRenderingMode();

	void SetRenderingMode(DraneZo.Text.TextRenderingMode value);

	double GetCharacterSpacing();

	void SetCharacterSpacing(double value);

	double GetRise();

	void SetRise(double value);

	wxj GetTextMatrix();

	wxj GetLineMatrix();

	/// <summary>
	/// Tag stores an arbitrary caller object alongside the state.
	/// </summary>
	object GetTag();

	void SetTag(object value);

	/// <summary>
	/// Takes one matrix and returns another of the same type.
	/// </summary>
	wxj TransformMatrix(wxj matrix);
}
