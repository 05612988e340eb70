/*
 * Exposes resources and a content lookup that both come from the held XForm, and returns null for
 * both when no XForm is set.
 */
using DraneZo;

internal sealed class FormXObject : XObjectBase, IXFormContainer, IPenLookupProvider, IOperatorItem, IPageContext2, IResourceOwner, IElementContainer
{
	public override Resources GetResources()
	{
		return GetXForm()!=null?Resources.FromXForm(GetXForm()):null;
	}

	public override IActivatable GetLookup()
	{
		return GetXForm()!=null?GetXForm().ContentSource:null;
	}

	public XForm GetXForm()
	{
		return xForm;
	}
}
