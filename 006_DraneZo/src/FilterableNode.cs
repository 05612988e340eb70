using System.Collections.Generic;

internal abstract class FilterableNode : IStyleBuilder, IDocumentWriter3
{
	private List<INodeOperation> elementList;

	public abstract IStyleBuilder Clone();

	protected abstract ColorValue6 CreateRoot(IGraphicsFactory3 p0);

	/// <summary>
	/// The root from CreateRoot goes through each filter in list order, and the caller's operation
	/// is applied last.
	/// </summary>
	public ColorValue6 Build(IGraphicsFactory3 page, INodeOperation graphicalOperations)
	{
		ColorValue6 graphicalList = CreateRoot(page);
		graphicalList = this.appendOperations(graphicalList, graphicalOperations);
		return graphicalList;
	}

	public virtual void Write(IStyleBuilder documentRootElement)
	{
	}

	private ColorValue6 appendOperations(ColorValue6 listOperations, INodeOperation graphicalOperations)
	{
		foreach (INodeOperation item in GetFilters())
		{
			listOperations = item.__n44f069f9ca659e9b0358b3d9(listOperations);
		}
		if (graphicalOperations != null)
		{
			listOperations = graphicalOperations.__n44f069f9ca659e9b0358b3d9(listOperations);
		}
		return listOperations;
	}

	protected void CopyFiltersTo(FilterableNode copy)
	{
		List<INodeOperation> filters = new List<INodeOperation>(GetFilters().Count);
		// Each filter is cast to IRectMapper, so a filter that does not implement it throws. The
		// clones keep the copy from sharing filter instances.
		foreach (IRectMapper item in GetFilters())
		{
			filters.Add(item.Clone());
		}
		copy.SetFilters(filters);
	}

	/// <summary>
	/// Never returns null. A list set to null is replaced by a new empty list on the next call.
	/// </summary>
	public List<INodeOperation> GetFilters()
	{
		if (elementList == null)
		{
			elementList = new List<INodeOperation>();
		}
		return elementList;
	}

	public void SetFilters(List<INodeOperation> value)
	{
		elementList = value;
	}
}
