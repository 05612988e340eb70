using System.Collections.Generic;

/// <summary>
/// Groups rendering inputs: a host property set, a tree node, a source reference, a list of CSS
/// values and an active flag. The private setters are called only from the constructor, so the
/// fields do not change after construction. The list is kept by reference, so later changes made
/// through it show up in Routes.
/// </summary>
internal sealed class RenderContext3
{
	private IPropertySet host;

	private TreeNode7 context;

	private SourceReference route;

	private List<CssValue> routes;

	private bool isActive;

	public RenderContext3(IPropertySet elementPart, TreeNode7 figureState, SourceReference currentShowTextInfo, List<CssValue> charMarkupPositions, bool imageSaved)
	{
		SetHost(elementPart);
		SetContext(figureState);
		SetRoute(currentShowTextInfo);
		SetRoutes(charMarkupPositions);
		SetIsActive(imageSaved);
	}

	internal IPropertySet Host()
	{
		return host;
	}

	private void SetHost(IPropertySet elementPart)
	{
		host = elementPart;
	}

	internal TreeNode7 Context()
	{
		return context;
	}

	private void SetContext(TreeNode7 figureState)
	{
		context = figureState;
	}

	internal SourceReference Route()
	{
		return route;
	}

	private void SetRoute(SourceReference currentShowTextInfo)
	{
		route = currentShowTextInfo;
	}

	internal List<CssValue> Routes()
	{
		return routes;
	}

	private void SetRoutes(List<CssValue> charMarkupPositions)
	{
		routes = charMarkupPositions;
	}

	internal bool IsActive()
	{
		return isActive;
	}

	private void SetIsActive(bool imageSaved)
	{
		isActive = imageSaved;
	}
}
