/*
 * Builds a list of BankStatementResponse objects from the direct children of an XML node whose
 * local name matches one fixed name; other children and deeper descendants are skipped.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Aspose.Finance.Ofx;

internal sealed class StatementMessageSet : AbstractResponseMessageSet
{
	private List<BankStatementResponse> items;

	internal StatementMessageSet(System.Xml.XmlNode node)
	{
		foreach (System.Xml.XmlNode current in node.ChildNodes)
		{
			if (current.LocalName.Equals(StringTable2.fmp(1901575305)))
			{
				this.GetItems().Add(new BankStatementResponse(current));
			}
		}
	}

	public List<BankStatementResponse> GetItems()
	{
		if (this.items == null)
		{
			this.items = new List<BankStatementResponse>();
		}
		return this.items;
	}

	/// <summary>
	/// A null value makes the next GetItems call create a new empty list.
	/// </summary>
	public void SetItems(List<BankStatementResponse> value)
	{
		this.items = value;
	}
}
