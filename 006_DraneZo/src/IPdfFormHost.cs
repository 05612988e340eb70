/*
 * Combines several node and content roles and exposes the associated XForm.
 */
using DraneZo;

internal interface IPdfFormHost : IDocumentNode4, IContentOperator, IMaskable, ICollectionItem, INodeContainer
{
	XForm GetXForm();
}
