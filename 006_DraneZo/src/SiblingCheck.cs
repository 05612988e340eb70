using System.Collections.Generic;
using System.Linq;

internal sealed class SiblingCheck : ProviderBase3, IHtmlRule
{
	public SiblingCheck() : base("<input type=\"checkbox\" name=\"checkBox\" id=\"checkBox\">", "pdf-checkbox")
	{
		base.SetTitle("");
		base.SetTags(ElementHelper.fallbackTags);
	}

	/// <summary>
	/// Collects one result for each matched element that is not one of the primary input types.
	/// </summary>
	internal override IList<EncodingSource> GetChildren(Document8 path)
	{
		IList<EncodingSource> list = new List<EncodingSource>();
		foreach (string selector in this.GetTags())
		{
			foreach (DomElement element in from e in path.QuerySelectorAll(selector)
			select e as DomElement)
			{
				string tagName = element.GetAttribute("type");
				bool flag = element.NodeName.ToLower().Equals("input");
				// Non-input elements always go through; inputs go through only when their type is
				// not in primaryTags.
				if ((flag && !ElementHelper.primaryTags.Contains(tagName)) || !flag)
				{
					ContentWrapper2 owner = new ContentWrapper2(element);
					HTMLLabelElement element2;
					// Types in secondaryTags look for their label right after the element; all
					// others look right before it.
					if (ElementHelper.secondaryTags.Contains(tagName))
					{
						element2 = (element.NextElementSibling as HTMLLabelElement);
					}
					else
					{
						element2 = (element.PreviousElementSibling as HTMLLabelElement);
					}
					if (element2 != null)
					{
						// An element that has a label adds a result only when that label is
						// hidden.
						if (ElementHelper.IsHidden(element2))
						{
							list.Add(new EncodingSource((ProviderBase3)this, "DRANEZO.checkBox", owner));
						}
					}
					else if (ElementHelper.secondaryTags.Contains(tagName))
					{
						list.Add(new EncodingSource((ProviderBase3)this, "DRANEZO.install", owner));
					}
					else
					{
						list.Add(new EncodingSource((ProviderBase3)this, "DRANEZO.exists", owner));
					}
				}
			}
		}
		return list;
	}
}
