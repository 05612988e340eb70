/*
 * Extends several page, operator and node interfaces with access to an XForm.
 */
using DraneZo;

internal interface IFormContent : IDomNode2, IOperatorSource, IPdfPageContext, IPageAnnotations, INodeCollection2
{
    XForm GetForm();
}
