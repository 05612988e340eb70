/*
 * Holds a tree of named nodes with PowerQueryFormula lists; UpdatePath rewrites FullPath down the
 * whole subtree as parent path, a StringTable separator and Name, or as Name alone when the parent
 * path is null.
 */
using System.Collections.Generic;
using Aspose.Cells.QueryTables;

internal sealed class QueryNode
{
	internal QueryNode(string c)
	{
		this.Name = c;
		this.FullPath = c;
		this.Children = new List<QueryNode>();
		this.Formulas = new List<PowerQueryFormula>();
	}

	internal void InsertChild(QueryNode c)
	{
		for (int i = 0; i < this.Children.Count; i++)
		{
			// Strict > places a new child after existing children of equal Order, so equal orders
			// keep their insertion sequence.
			if (this.Children[i].Order > c.Order)
			{
				this.Children.Insert(i, c);
				return;
			}
		}
		this.Children.Add(c);
	}

	internal void UpdatePath(string c)
	{
		this.FullPath = ((c == null) ? this.Name : (c + StringTable.xjd(-301357307) + this.Name));
		if (this.Children != null && this.Children.Count > 0)
		{
			foreach (QueryNode child in this.Children)
			{
				child.UpdatePath(this.FullPath);
			}
		}
	}

	internal string Name;

	internal string FullPath;

	internal int Order;

	public string Title;

	internal List<QueryNode> Children;

	internal List<PowerQueryFormula> Formulas;
}
