/*
 * Holds a concept with a lazily created list of dimension member items and a map from each item's
 * label to its 1-based position. The map is filled only once: AssignOrder and SortByOrderMap both
 * return at once while it has entries.
 */
using System;
using System.Collections.Generic;
using Aspose.Finance.Xbrl;

internal sealed class ConceptWeightMap : Identified
{
	private Concept concept;

	private List<DimensionMemberItem> orderedItems;

	private Dictionary<string, decimal> orderMap;

	private string orderKey;

	public ConceptWeightMap(Concept concept) : base(ElementBase.Zero)
	{
		this.concept = concept;
	}

	public Concept GetConcept()
	{
		return this.concept;
	}

	public List<DimensionMemberItem> GetOrderedItems()
	{
		if (this.orderedItems == null)
		{
			this.orderedItems = new List<DimensionMemberItem>();
		}
		return this.orderedItems;
	}

	public Dictionary<string, decimal> GetOrderMap()
	{
		if (this.orderMap == null)
		{
			this.orderMap = new Dictionary<string, decimal>();
		}
		return this.orderMap;
	}

	public string GetOrderKey()
	{
		return this.orderKey;
	}

	public void SetOrderKey(string value)
	{
		this.orderKey = value;
	}

	public void AssignOrder()
	{
		if (this.GetOrderMap().Count > 0)
		{
			return;
		}
		int num = 1;
		foreach (DimensionMemberItem current in this.GetOrderedItems())
		{
			// Dictionary.Add throws ArgumentException if two items share a label.
			this.GetOrderMap().Add(current.Label(), num++);
		}
	}

	public void SortByOrderMap(Dictionary<string, decimal> weights)
	{
		if (this.GetOrderMap().Count > 0)
		{
			return;
		}
		if (this.orderedItems != null)
		{
			// Labels missing from weights get 2147483647 and sort last; e.g. labels a, b, c with
			// weights c=1, a=5 give order c, a, b and then map c=1, a=2, b=3. List.Sort is not
			// stable, so items with equal weight may swap.
			this.orderedItems.Sort(delegate(DimensionMemberItem left, DimensionMemberItem right)
			{
				decimal result;
				if (!weights.TryGetValue(left.Label(), out result))
				{
					result = 2147483647m;
				}
				decimal value;
				if (!weights.TryGetValue(right.Label(), out value))
				{
					value = 2147483647m;
				}
				if (result < value)
				{
					return -1;
				}
				if (result == value)
				{
					return 0;
				}
				return 1;
			});
		}
		this.AssignOrder();
	}
}
