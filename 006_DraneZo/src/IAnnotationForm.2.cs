/*
 * Joins five element interfaces and redeclares GetForm with new, so that it returns an XForm.
 */
using DraneZo;

internal interface IAnnotationForm : IPdfElement, IOperatorInfo, IDocumentContext3, IComparableBase, IElementContainer
{
    new XForm GetForm();
}
