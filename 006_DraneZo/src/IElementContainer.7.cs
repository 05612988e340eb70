/*
 * Renderable document node. Every member is a parameterless getter, covering fonts, a pen, a
 * matrix, resources, a path, a timer, stroke, layout and five color dictionaries (back, fore,
 * border, fill and highlight). Nothing here sets state.
 */
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

internal interface IElementContainer : IRenderable, IDocumentNode
{
	AnnotationList GetFont();

	IShearParams GetPen();

	IElementList GetMatrix();

	IPropertyMap GetResources();

	IPdfDictionary2 GetBackColor();

	IPdfDictionary2 GetForeColor();

	IFieldCollection GetPath();

	IPdfDictionary2 GetBorderColor();

	IScopedTimer GetTimer();

	AnnotationList GetSecondaryFont();

	AnnotationList GetStroke();

	IPdfDictionary2 GetFillColor();

	IPdfDictionary2 GetHighlight();

	ITextNode GetLayout();
}
