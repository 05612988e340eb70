/*
 * Cloneable, disposable text state with character and word spacing, horizontal scaling, font,
 * size, rendering mode, leading and rise, each with get and set.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
internal interface ITextState : IRangeCursor, IHandlerRegistry, System.ICloneable, System.IDisposable
{
double GetCharacterSpacing();
void SetCharacterSpacing(double value);
double GetWordSpacing();
void SetWordSpacing(double value);
double GetHorizontalScaling();
void SetHorizontalScaling(double value);
IFontDescriptor GetFont();
void SetFont(IFontDescriptor font);
double GetFontSize();
void SetFontSize(double value);
DraneZo.Text.TextRenderingMode GetRenderingMode();
void SetRenderingMode(DraneZo.Text.TextRenderingMode mode);
double GetLeading();
void SetLeading(double value);
double GetRise();
void SetRise(double value);
/// <summary>
/// Text and line matrices are read-only here; ApplyMatrix takes and returns an IMatrixTransform.
/// </summary>
IMatrixTransform GetTextMatrix();
IMatrixTransform GetLineMatrix();
/// <summary>
/// Tag holds an arbitrary object.
/// </summary>
object GetTag();
void SetTag(object tag);
IMatrixTransform ApplyMatrix(IMatrixTransform matrix);
}
