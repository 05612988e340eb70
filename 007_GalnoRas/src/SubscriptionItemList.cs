/*
 * Collection of Ledger entries serialized by hand into one XML string. For each item, elements are
 * written in alphabetical order of their names. String fields are escaped with
 * SecurityElement.Escape, or written as an empty element marked i:nil="true" when null. The other
 * fields go through XmlConvert for culture-invariant text. An empty collection yields just the
 * root's opening and closing tags.
 */
using System.Collections.ObjectModel;
using System.Security;
using System.Text;
using System.Xml;

internal sealed class SubscriptionItemList : Collection<Ledger>
{
	public SubscriptionItemList()
	{
	}

	public string ToXml()
	{
		// The i prefix declared on the root is what the i:nil attributes below rely on; removing
		// it leaves those attributes with an undeclared prefix.
		StringBuilder stringBuilder = new StringBuilder("<subscription_items_list xmlns:i=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns=\"v1.1\">");
		foreach (Ledger item in this)
		{
			stringBuilder.Append("<subscription_item>");
			// Getter names differ from the elements they fill: GetCode feeds description, GetLabel
			// feeds name and GetDescription feeds unit_name, so keep this mapping when editing.
			if (item.GetCode() != null)
			{
				stringBuilder.Append(string.Concat("<description>", SecurityElement.Escape(item.GetCode()), "</description>"));
			}
			else
			{
				stringBuilder.Append("<description i:nil=\"true\" />");
			}
			stringBuilder.Append(string.Concat("<is_quantity_accumulated>", XmlConvert.ToString(item.GetIsActive()), "</is_quantity_accumulated>"));
			if (item.GetLabel() != null)
			{
				stringBuilder.Append(string.Concat("<name>", SecurityElement.Escape(item.GetLabel()), "</name>"));
			}
			else
			{
				stringBuilder.Append("<name i:nil=\"true\" />");
			}
			// GetFinish becomes product_item_id, GetPrice becomes quantity and GetStart becomes
			// subscription_id.
			stringBuilder.Append(string.Concat("<product_item_id>", XmlConvert.ToString(item.GetFinish()), "</product_item_id>"));
			stringBuilder.Append(string.Concat("<quantity>", XmlConvert.ToString(item.GetPrice()), "</quantity>"));
			stringBuilder.Append(string.Concat("<subscription_id>", XmlConvert.ToString(item.GetStart()), "</subscription_id>"));
			if (item.GetDescription() != null)
			{
				stringBuilder.Append(string.Concat("<unit_name>", SecurityElement.Escape(item.GetDescription()), "</unit_name>"));
			}
			else
			{
				stringBuilder.Append("<unit_name i:nil=\"true\" />");
			}
			// update_history is always emitted as an empty element.
			stringBuilder.Append("<update_history />");
			stringBuilder.Append("</subscription_item>");
		}
		stringBuilder.Append("</subscription_items_list>");
		return stringBuilder.ToString();
	}
}
