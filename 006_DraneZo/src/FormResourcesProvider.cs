/*
 * Exposes the form stored in faxe and derives from it both the resources and the hjdn content
 * element, returning null for each when no form is set.
 */
using System.Runtime.CompilerServices;
using DraneZo;

internal sealed class FormResourcesProvider : FormBase, IXFormSource, IPageRoot, IFormElement, IContentHost, IAnnotationSource, IRenderHost
{
  [SpecialName]
  public override Resources GetResources()
  {
    return this.GetForm() != null ? Resources.hgzw(this.GetForm()) : (Resources) null;
  }

  [SpecialName]
  public override IContentElement __n4cca8adda3727f4a523d87a4()
  {
    return this.GetForm() != null ? this.GetForm().hjdn : (IContentElement) null;
  }

  [SpecialName]
  public XForm GetForm() => this.faxe;
}
