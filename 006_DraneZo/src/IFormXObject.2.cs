/*
 * Combines several page and resource interfaces and exposes its DraneZo.XForm.
 */
using System.Resources;
using DraneZo;

internal interface IFormXObject : IPageContent2, lfh, IPageFactory2, IResourceOwner, IPageContainer
{
    DraneZo.XForm GetForm();
}
