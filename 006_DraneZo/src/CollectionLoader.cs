/*
 * Flattens an integer-keyed or string-keyed section, stored under a key of a named map, into one
 * tree of key/value entries. Each Load method keeps the existing referenced tree if it has exactly
 * one child carrying data. Otherwise it gathers every key/object pair reachable from the old value
 * through the Collect methods, which walk nested children, item lists and pair arrays recursively.
 * It then adds a new tree under the same key and copies the pairs into its root. References read
 * while gathering go into a shared list and are removed from the document's object table at the
 * end.
 */
#pragma warning disable
#pragma warning restore CS1591

using System.Collections.Generic;

internal static class CollectionLoader
{
	/// <summary>
	/// Returns the tree now stored under key in intSet: the existing one when its shape is
	/// accepted, or else a new one created in xfaSchema. When the key is absent a new empty tree is
	/// still created and added, so the result is never null.
	/// </summary>
	internal static LinkedAssociation LoadIntegerKeyedSection(INamedValueMap intSet, string key, DocumentContext xfaSchema)
	{
		LinkedAssociation xfaElement = null;
		IStreamObject nodeValue;
		List<IChannelState> tempReferences;
		DefaultValueDictionary<int, IStreamObject> childList = null;
		
		tempReferences = null;
		
		if (intSet.ContainsKey(key))
		{
			IChannelState nodeRef = intSet[key].GetWav();
			
			if (nodeRef != null)
			{
				xfaElement = new LinkedAssociation(nodeRef);
			}
			
			// The existing tree is kept only when it has exactly one child and that child has
			// data; a tree with two children, or one child without data, is rejected and its pairs
			// are gathered for a rebuild.
			if (xfaElement == null || xfaElement.GetChildren () == null ||
				xfaElement.GetChildren () .Length != 1 ||
				xfaElement.GetChildren () [0].GetData () == null)
			{
				xfaElement = null;
				// A non-null list marks that a rebuild was attempted; CollectIntegerEntries adds
				// the old reference to it so it can be removed below.
				tempReferences = new List<IChannelState>();
				childList = CollectIntegerEntries(intSet[key], tempReferences);
			}
		}
		
		// Reached both when the key was missing, where childList stays null and the new tree is
		// empty, and when the existing tree was rejected.
		if (xfaElement == null)
		{
			xfaElement = new LinkedAssociation(xfaSchema);
			intSet.AddChild(key, xfaElement);
			
			ITreeNode2 group = xfaElement.GetRootNode();
			
			if (childList != null)
			{
				foreach (KeyValuePair<int, IStreamObject> entry in childList)
				{
					nodeValue = entry.Value;
					
					// Values for which HasSm and HasWav both return false are wrapped in a new
					// dictionary object with the next object number of xfaSchema before being
					// stored.
					if (nodeValue != null && !nodeValue.HasSm() && !nodeValue.HasWav())
					{
						nodeValue = PdfObjectFactory.CreateDictionaryWithParent(xfaSchema, xfaSchema.GetObjectTable().NextObjectNumber(), 0, nodeValue);
					}
					
					// Integer keys are stored as numeric values, e.g. key 3 becomes a
					// NumericValue4 of 3.0.
					group.AddEntry (new NumericValue4((double)entry.Key), nodeValue);
				}
			}
		}
		
		// Removal comes only after the new root has been filled from the old entries, and only
		// when a rebuild was attempted.
		if (tempReferences != null)
		{
			foreach (IChannelState dummyNode in tempReferences)
			{
				xfaSchema.GetObjectTable().Remove (dummyNode);
			}
		}
		
		return xfaElement;
	}
	
	/// <summary>
	/// String-keyed counterpart of LoadIntegerKeyedSection with the same acceptance test, rebuild
	/// and cleanup; values are wrapped when HasEpg and HasWav are false, and keys are stored as
	/// EncodedText2 in xfaSchema.
	/// </summary>
	internal static OrderedMemberBuilder LoadStringKeyedSection(INamedValueMap strSet, string key, DocumentContext xfaSchema)
	{
		OrderedMemberBuilder label = null;
		IStreamObject nodeValue;
		List<IChannelState> tempReferences;
		DefaultValueDictionary<string, IStreamObject> childList = null;
		
		tempReferences = null;
		
		if (strSet.ContainsKey(key))
		{
			IChannelState nodeRef = strSet[key].GetWav();
			
			if (nodeRef != null)
			{
				label = new OrderedMemberBuilder(nodeRef);
			}
			
			if (label == null || label.GetChildren () == null ||
				label.GetChildren () .Length != 1 ||
				label.GetChildren () [0].GetData () == null)
			{
				label = null;
				tempReferences = new List<IChannelState>();
				childList = CollectStringEntries(strSet[key], tempReferences);
			}
		}
		
		if (label == null)
		{
			label = new OrderedMemberBuilder(xfaSchema);
			strSet.AddChild(key, label);
			
			ITreeNode2 group = label.GetRootNode();
			
			if (childList != null)
			{
				foreach (KeyValuePair<string, IStreamObject> entry in childList)
				{
					nodeValue = entry.Value;
					
					if (nodeValue != null && !nodeValue.HasEpg() && !nodeValue.HasWav())
					{
						nodeValue = PdfObjectFactory.CreateDictionaryWithParent(xfaSchema, xfaSchema.GetObjectTable().NextObjectNumber(), 0, nodeValue);
					}
					
					group.AddEntry (new EncodedText2(xfaSchema, entry.Key), nodeValue);
				}
			}
		}
		
		if (tempReferences != null)
		{
			foreach (IChannelState dummyNode in tempReferences)
			{
				xfaSchema.GetObjectTable().Remove(dummyNode);
			}
		}
		
		return label;
	}
	
	/// <summary>
	/// Reads one value in priority order: a reference is walked as a tree and recorded in
	/// tempReferences when a list is given; otherwise the item-list entry is read, and only if that
	/// is absent the pair-array entry. With none of these the result is empty.
	/// </summary>
	internal static DefaultValueDictionary<int, IStreamObject> CollectIntegerEntries(IStreamObject intNode, List<IChannelState> tempReferences)
	{
		DefaultValueDictionary<int, IStreamObject> intList = new DefaultValueDictionary<int, IStreamObject>();
		
		IChannelState nodeRef = intNode.GetWav();
		INamedValueMap refs = intNode.GetEntries();
		
		if (nodeRef != null)
		{
			if (tempReferences != null)
			{
				tempReferences.Add(nodeRef);
			}
			
			AddIntegerEntriesFromNode(intList, new LinkedAssociation(nodeRef));
		}
		else if (refs != null && refs[StringDecoder2.GetString (1580231742)] != null)
		{
			AddIntegerItems(intList, refs[StringDecoder2.GetString (1580231742)].GetSdl());
		}
		else if (refs != null && refs[StringDecoder2.GetString (1581180141)] != null)
		{
			AddIntegerPairs(intList, refs[StringDecoder2.GetString (1581180141)].GetSdl());
		}
		
		return intList;
	}
	
	/// <summary>
	/// Walks the tree depth-first; a node with children only forwards to them, so its own pairs and
	/// entries are ignored. A leaf adds its pairs, or failing that its item list.
	/// </summary>
	private static void AddIntegerEntriesFromNode(DefaultValueDictionary<int, IStreamObject> intList, ITreeNode2 group)
	{
		if (group != null)
		{
			if (group.GetChildren () != null)
			{
				foreach (ITreeNode2 child in group.GetChildren ())
				{
					AddIntegerEntriesFromNode(intList, child);
				}
				
				return;
			}
			
			if (group.GetPairs () != null)
			{
				foreach (ValuePair4 pair in group.GetPairs ())
				{
					intList.Add(pair.First().GetSm().IntValue(), pair.Second());
				}
				
				return;
			}
			
			INamedValueMap refs = group.GetEntries();
			IMutableNodeList refItems = refs != null && refs[StringDecoder2.GetString (1580231742)] != null ? refs[StringDecoder2.GetString (1580231742)].GetSdl() : null;
			
			if (refItems != null)
			{
				AddIntegerItems(intList, refItems);
			}
		}
	}
	
	/// <summary>
	/// Items without entries are skipped; an item's pair array is read in preference to its nested
	/// item list, which is walked recursively.
	/// </summary>
	private static void AddIntegerItems(DefaultValueDictionary<int, IStreamObject> intList, IMutableNodeList intItems)
	{
		if (intItems == null)
		{
			return;
		}
		
		foreach (IStreamObject intNode in intItems)
		{
			INamedValueMap refs;
			INamedValueMap localRefs = intNode.GetEntries();
			if (localRefs != null)
			{
				refs = localRefs;
			}
			else
			{
				continue;
			}
			if (refs[StringDecoder2.GetString (1581180141)] != null)
			{
				AddIntegerPairs(intList, refs[StringDecoder2.GetString (1581180141)].GetSdl());
			}
			else if (refs[StringDecoder2.GetString(1580231742)] != null)
			{
				AddIntegerItems(intList, refs[StringDecoder2.GetString(1580231742)].GetSdl());
			}
		}
	}
	
	private static void AddIntegerPairs(DefaultValueDictionary<int, IStreamObject> intList, IMutableNodeList listItems)
	{
		// An odd length leaves the whole array unread, e.g. [3, a, 7] adds nothing, while [3, a,
		// 7, b] adds 3→a and 7→b.
		if (listItems == null || listItems.GetCount() % 2 == 1)
		{
			// No valid value/object pairs.
			return;
		}
		
		for (int i = 0; i < listItems.GetCount() - 1; i += 2)
		{
			INumericValue itemValue = listItems[i].GetSm();
			IStreamObject itemObject = listItems[i + 1];
			
			// A pair whose first element gives no numeric value or whose object is null is
			// skipped, and later pairs keep their positions.
			if (itemValue != null && itemObject != null)
			{
				// For [3, a, 3, b] the later pair wins, leaving 3→b.
				int index = itemValue.IntValue();
				
				if (intList.ContainsKey(index))
				{
					// Overwrite previously assigned elements.
					intList[index] = itemObject;
				}
				else
				{
					intList.Add(index, itemObject);
				}
			}
		}
	}
	
	/// <summary>
	/// Same priority order as CollectIntegerEntries, but pairs come from the string pair-array
	/// entry and keys are strings.
	/// </summary>
	internal static DefaultValueDictionary<string, IStreamObject> CollectStringEntries(IStreamObject strNode, List<IChannelState> tempReferences)
	{
		DefaultValueDictionary<string, IStreamObject> strList = new DefaultValueDictionary<string, IStreamObject>();
		
		IChannelState nodeRef = strNode.GetWav();
		INamedValueMap refs = strNode.GetEntries();
		
		if (nodeRef != null)
		{
			if (tempReferences != null)
			{
				tempReferences.Add(nodeRef);
			}
			
			AddStringEntriesFromNode(strList, new OrderedMemberBuilder(nodeRef));
		}
		else if (refs != null && refs[StringDecoder2.GetString (1580231742)] != null)
		{
			AddStringItems(strList, refs[StringDecoder2.GetString (1580231742)].GetSdl());
		}
		else if (refs != null && refs[StringDecoder2.GetString (1580230524)] != null)
		{
			AddStringPairs(strList, refs[StringDecoder2.GetString (1580230524)].GetSdl());
		}
		
		return strList;
	}
	
	private static void AddStringEntriesFromNode(DefaultValueDictionary<string, IStreamObject> strList, ITreeNode2 group)
	{
		if (group != null)
		{
			if (group.GetChildren () != null)
			{
				foreach (ITreeNode2 child in group.GetChildren ())
				{
					AddStringEntriesFromNode(strList, child);
				}
				
				return;
			}
			
			if (group.GetPairs () != null)
			{
				foreach (ValuePair4 pair in group.GetPairs ())
				{
					// Keys are converted with ToStringOrDefault and a null default.
					strList.Add(ExpressionHelper.ToStringOrDefault(pair.First(), null), pair.Second());
				}
				
				return;
			}
			
			INamedValueMap refs = group.GetEntries();
			IMutableNodeList refItems = refs != null && refs[StringDecoder2.GetString (1580231742)] != null ? refs[StringDecoder2.GetString (1580231742)].GetSdl() : null;
			
			if (refItems != null)
			{
				AddStringItems(strList, refItems);
			}
		}
	}
	
	private static void AddStringItems(DefaultValueDictionary<string, IStreamObject> strList, IMutableNodeList strItems)
	{
		if (strItems == null)
		{
			return;
		}
		
		foreach (IStreamObject strNode in strItems)
		{
			INamedValueMap refs;
			INamedValueMap localRefs = strNode.GetEntries();
			if (localRefs != null)
			{
				refs = localRefs;
			}
			else
			{
				continue;
			}
			if (refs[StringDecoder2.GetString (1580230524)] != null)
			{
				AddStringPairs(strList, refs[StringDecoder2.GetString (1580230524)].GetSdl());
			}
			else if (refs[StringDecoder2.GetString(1580231742)] != null)
			{
				AddStringItems(strList, refs[StringDecoder2.GetString(1580231742)].GetSdl());
			}
		}
	}
	
	private static void AddStringPairs(DefaultValueDictionary<string, IStreamObject> strList, IMutableNodeList listItems)
	{
		if (listItems == null || listItems.GetCount() % 2 == 1)
		{
			// No valid value/object pairs.
			return;
		}
		
		for (int i = 0; i < listItems.GetCount() - 1; i += 2)
		{
			// A first element that converts to null counts as a missing key, and its pair is
			// skipped.
			string itemValue = ExpressionHelper.ToStringOrDefault (listItems[i], null);
			IStreamObject itemObject = listItems[i + 1];
			
			if (itemValue != null && itemObject != null)
			{
				if (strList.ContainsKey(itemValue))
				{
					// Overwrite previously assigned elements.
					strList[itemValue] = itemObject;
				}
				else
				{
					strList.Add(itemValue, itemObject);
				}
			}
		}
	}
}
