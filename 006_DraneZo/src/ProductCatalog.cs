/*
 * Finds NamedItemGroup entries from DefinitionCatalog by namespace URI. It also resolves names to
 * identity providers, checking ProfileSets first and each group's FindNode second.
 */
using System.Collections.Generic;

[System.Runtime.InteropServices.ComVisible(true)]
internal sealed class ProductCatalog
{
	internal ProductCatalog()
	{
	}

	public NamedItemGroup FindByName(string typefaceName)
	{
		var foo = AllItems();
		// The namespace URI is matched case-insensitively, and null is returned when nothing
		// matches.
		var data = System.Linq.Enumerable.FirstOrDefault(foo, (delegate(NamedItemGroup family) { return family.GetNamespaceUri().ToLower() == typefaceName.ToLower(); }));
		return data;
	}

	public IEnumerable<NamedItemGroup> AllItems()
	{
		return DefinitionCatalog.Instance.GetDefinitions();
	}

	public IList<IIdentityProvider> ResolveItems(string[] familiesName)
	{
		IIdentityProvider assetInfo;
		// An empty name array returns every group.
		if (familiesName.Length == 0)
			return System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select<NamedItemGroup, IIdentityProvider>(AllItems(), (delegate(NamedItemGroup family) { return family; })));
		var familyInfos = new List<IIdentityProvider>();
		foreach (var str in familiesName)
		{
			assetInfo = System.Linq.Enumerable.FirstOrDefault((IEnumerable<ProviderBase3>)ProfileSets.GetAllSets(), (delegate(ProviderBase3 fontAsset)
			{
				// Only the requested name is lowercased, so a set matches only when its key is
				// already lowercase.
				return fontAsset.GetKey() == str.ToLower();
			}));
			if (assetInfo != null)
			{
				familyInfos.Add(assetInfo);
			}
			else
			{
				// Names found nowhere are skipped, so the result can be shorter than the input.
				foreach (var family in AllItems())
				{
					assetInfo = family.FindNode(str);
					if (assetInfo != null)
					{
						familyInfos.Add(assetInfo);
						break;
					}
				}
			}
		}
		return familyInfos;
	}
}
