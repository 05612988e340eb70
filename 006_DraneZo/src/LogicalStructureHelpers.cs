/*
 * Helpers over a tagged document's logical structure. They find or create typed marked-content
 * reference children to hold text or image settings, climb to typed ancestors, and gather
 * marked-content IDs from content operators or structure elements. They also remove a structure
 * subtree and attach a new figure to a page. AddFigure ties several pieces together: it updates
 * the page's parent-tree key, builds the figure, files it under a titled part and records its
 * reference in the parent tree. Dictionary keys and the part title come from StringDecoder2.
 */
#nullable enable

using System;
using System.Collections;
using System.Collections.Generic;
using DraneZo;
using DraneZo.LogicalStructure;
using DraneZo.Tagged;

internal static class LogicalStructureHelpers
{
	internal static MCRElement SetMcrLabel(StructureElement element_, string text_)
	{
		StructureElement structural_element_ = element_;
		MCRElement text_element_container = LogicalStructureHelpers.GetOrCreateMcr<TextFragmentHolder>(structural_element_);
		(text_element_container.ContentWrapper as TextFragmentHolder).SetText(text_);
		return text_element_container;
	}

	internal static MCRElement SetMcrAltLabel(StructureElement element_, string text_)
	{
		StructureElement structural_element_ = element_;
		MCRElement text_element_container = LogicalStructureHelpers.GetOrCreateMcr<TocHeadingElement>(structural_element_);
		(text_element_container.ContentWrapper as TocHeadingElement).SetText(text_);
		return text_element_container;
	}

	/// <summary>
	/// All four image properties are written in one call, null values included. SetMcrPosition
	/// targets the same ImageStructureElement child, so both methods update one shared child.
	/// </summary>
	internal static MCRElement SetMcrAttributes(StructureElement element_, string file_, double? dpi_, double? fixWidth_, double? fixHeight_)
	{
		StructureElement structural_element_ = element_;
		MCRElement container = LogicalStructureHelpers.GetOrCreateMcr<ImageStructureElement>(structural_element_);
		ImageStructureElement image_medium_bridge = container.ContentWrapper as ImageStructureElement;
		image_medium_bridge.SetFile(file_);
		image_medium_bridge.SetDpi(dpi_);
		image_medium_bridge.SetFixWidth(fixWidth_);
		image_medium_bridge.SetFixHeight(fixHeight_);
		return container;
	}

	/// <summary>
	/// Returns an existing matching child when there is one, so repeated setter calls edit a single
	/// child. Otherwise it appends a new marked-content child built from the element's
	/// structure-node content and typed for T.
	/// </summary>
	private static MCRElement GetOrCreateMcr<T>(StructureElement element_) where T : StructureElementWrapper
	{
		MCRElement mcrelement = LogicalStructureHelpers.FindMcr<T>(element_);
		if (mcrelement == null)
		{
			mcrelement = (element_.AppendChild(TaggedContentAdapter.CreateMarkedContent(element_.GetStructureNode().GetContent(), typeof(T)), true) as MCRElement);
		}
		return mcrelement;
	}

	internal static MCRElement SetMcrPosition(StructureElement element_, PositionSettings role_)
	{
		StructureElement structural_element_ = element_;
		MCRElement container = LogicalStructureHelpers.GetOrCreateMcr<ImageStructureElement>(structural_element_);
		ImageStructureElement image_medium_bridge = container.ContentWrapper as ImageStructureElement;
		PositionSettings role = role_;
		image_medium_bridge.SetPosition(role);
		return container;
	}

	private static MCRElement FindMcr<T>(StructureElement element_) where T : StructureElementWrapper
	{
		MCRElement mcrelement = null;
		// There is no early exit, so when several valid children match, the last one wins.
		// Children whose wrapper is not a T or fails IsValid are skipped, which makes
		// GetOrCreateMcr append a fresh child.
		foreach (Element element in element_.ChildElements)
		{
			MCRElement mcrelement2 = element as MCRElement;
			if (mcrelement2 == null)
			{
				continue;
			}
			if (null != mcrelement2.ContentWrapper && mcrelement2.ContentWrapper is T && mcrelement2.ContentWrapper.IsValid())
			{
				mcrelement = mcrelement2;
			}
		}
		return mcrelement;
	}

	/// <summary>
	/// Starts at the parent, never the element itself, and climbs until a T is found. Returns null
	/// once the root is passed without a match.
	/// </summary>
	internal static T FindAncestor<T>(Element element_) where T : StructureElement
	{
		Element structure_element = element_.ParentElement;
		StructureElement validated_element = structure_element as T;
		while (validated_element == null && structure_element != null)
		{
			structure_element = structure_element.ParentElement;
			validated_element = (structure_element as T);
			if (structure_element == null)
			{
				break;
			}
		}
		return validated_element as T;
	}

	/// <summary>
	/// Performs the same climb for ITextElement, also starting at the parent, and returns null if
	/// no ancestor implements it.
	/// </summary>
	internal static ITextElement FindTextAncestor(Element element_)
	{
		ITextElement text_element = null;
		Element parent_element = element_.ParentElement;
		ITextElement text = parent_element as ITextElement;
		if (text != null)
		{
			text_element = text;
		}
		else
		{
			while (parent_element != null && text_element == null)
			{
				parent_element = parent_element.ParentElement;
				text_element = (parent_element as ITextElement);
			}
		}
		return text_element;
	}

	internal static void AddFigureToPart(ITaggedContent taggedContent_, FigureElement figure_)
	{
		StructureElement structureElement = taggedContent_.RootElement;
		PartElement part_Element = null;
		// Only the first part child with the decoded title is used. When none exists, one is
		// created, titled and appended to the root, so every figure added here shares that one
		// part.
		foreach (var kvp in structureElement.ChildElements)
		{
			if (kvp is PartElement partElement && partElement.Title == StringDecoder2.GetString(1580238454))
			{
				part_Element = partElement;
				break;
			}
		}
		if (part_Element == null)
		{
			part_Element = taggedContent_.CreatePartElement();
			part_Element.Title = StringDecoder2.GetString(1580238454);
			structureElement.AppendChild(part_Element, true);
		}
		part_Element.AppendChild(figure_, true);
	}

	/// <summary>
	/// Looks only at BDC operators in this collection, not inside forms they draw. Returns -1 when
	/// none carries the decoded property.
	/// </summary>
	internal static int GetMaxMcid(OperatorCollection operator_collection_)
	{
		int max_mcid = -1;
		foreach (var kvp in operator_collection_)
		{
			DraneZo.Operators.BDC bdc_operator = kvp as DraneZo.Operators.BDC;
			if (bdc_operator == null)
			{
				continue;
			}
			if (bdc_operator.GetPropertyDictionary() != null && bdc_operator.GetPropertyDictionary().ContainsKey(StringDecoder2.GetString(1581149149)))
			{
				int curr_mcid = bdc_operator.GetPropertyDictionary()[StringDecoder2.GetString(1581149149)].GetIntValue();
				if (curr_mcid > max_mcid)
				{
					max_mcid = curr_mcid;
				}
			}
		}
		return max_mcid;
	}

	/// <summary>
	/// Considers only structure elements whose page reference number equals pageNumber_. The entry
	/// under the decoded key is checked both as a single number and as a list, and non-numeric list
	/// items are skipped. For example, a direct 3 plus a list [2, 7] gives 7, and nothing found
	/// gives -1.
	/// </summary>
	internal static int GetMaxMcid(List<Element> elements_, int pageNumber_)
	{
		int last_element_mcid = -1;
		foreach (Element element in elements_)
		{
			StructureElement structureElement = element as StructureElement;
			if (structureElement == null)
			{
				continue;
			}
			if (structureElement.GetPageReference() != null && structureElement.GetPageReference().GetNumber() == pageNumber_)
			{
				INamedValueMap dictionary = structureElement.GetStructureNode().GetDictionary();
				if (dictionary != null && dictionary.ContainsKey(StringDecoder2.GetString(1580565954)))
				{
					IStreamObject result_array_item = dictionary.GetChild(StringDecoder2.GetString(1580565954));
					if (result_array_item.HasSm())
					{
						int structured_item_mcid = result_array_item.GetSm().IntValue();
						if (structured_item_mcid > last_element_mcid)
						{
							last_element_mcid = structured_item_mcid;
						}
					}
					if (result_array_item.HasSdl())
					{
						foreach (IStreamObject item in result_array_item.GetSdl())
						{
							if (item.HasSm())
							{
								int structured_item_mcid2 = item.GetSm().IntValue();
								if (structured_item_mcid2 > last_element_mcid)
								{
									last_element_mcid = structured_item_mcid2;
								}
							}
						}
					}
				}
			}
		}
		return last_element_mcid;
	}

	/// <summary>
	/// Children are removed first. Every item under the decoded key, or the single value when it is
	/// not a list, is handled recursively before this element's own reference is removed from its
	/// registry.
	/// </summary>
	internal static void RemoveElementTree(IStreamObject element_)
	{
		INamedValueMap dictionary = element_.GetMap();
		if (dictionary != null && dictionary.ContainsKey(StringDecoder2.GetString(1580565954)))
		{
			IMutableNodeList array_item_array = dictionary[StringDecoder2.GetString(1580565954)].GetSdl();
			if (array_item_array != null)
			{
				foreach (IStreamObject array_item in array_item_array)
				{
					LogicalStructureHelpers.RemoveElementTree(array_item);
				}
			}
			else
			{
				LogicalStructureHelpers.RemoveElementTree(dictionary[StringDecoder2.GetString(1580565954)]);
			}
		}
		IChannelState reference = element_.GetWav();
		if (reference != null)
		{
			reference.GetRegistry().Remove(reference);
		}
	}

	internal static List<int> GetPageMcids(Page page_, string x_object_name_)
	{
		// The stack starts empty and is shared through the whole recursion into forms.
		Stack<int?> mcid_stack = new Stack<int?>();
		return LogicalStructureHelpers.CollectMcids(page_.Contents, x_object_name_, page_.Resources, mcid_stack);
	}

	private static List<int> CollectMcids(OperatorCollection operators_, string x_object_name_, Resources resources_, Stack<int?> mcidStack_)
	{
		HashSet<int> resultMcids = new HashSet<int>();
		foreach (Operator op in operators_)
		{
			DraneZo.Operators.BDC bdcOperator = op as DraneZo.Operators.BDC;
			if (bdcOperator != null)
			{
				// BDC pushes its MCID, which may be null; EMC pops, and an EMC arriving with an
				// empty stack is ignored.
				mcidStack_.Push(bdcOperator.Properties.MCID);
				continue;
			}
			if (op is DraneZo.Operators.EMC)
			{
				if (mcidStack_.Count > 0)
				{
					mcidStack_.Pop();
				}
			}
			else
			{
				DraneZo.Operators.Do doOp = op as DraneZo.Operators.Do;
				if (doOp != null && doOp.Name == x_object_name_)
				{
					// Stack enumeration runs from top to bottom, so this records the innermost
					// enclosing non-null MCID, and nothing when all of them are null.
					foreach (int? mcidStackOpt in mcidStack_)
					{
						if (mcidStackOpt != null)
						{
							resultMcids.Add(mcidStackOpt.Value);
							break;
						}
					}
					// Recursion only follows the form whose name matches, using that form's own
					// resources. Balanced BDC/EMC pairs inside the form leave the shared stack as
					// it was.
					if (resources_.Forms.ContainsForm(doOp.Name))
					{
						XForm xFormXObject = resources_.Forms[doOp.Name];
						List<int> curMcids = LogicalStructureHelpers.CollectMcids(xFormXObject.Contents, x_object_name_, xFormXObject.Resources, mcidStack_);
						foreach (int mcid in curMcids)
						{
							resultMcids.Add(mcid);
						}
					}
				}
			}
		}
		// The HashSet removes duplicates, and the list follows set order without sorting.
		List<int> resultMcidsList = new List<int>(resultMcids.Count);
		foreach (int mcidItem in resultMcids)
		{
			resultMcidsList.Add(mcidItem);
		}
		return resultMcidsList;
	}

	internal static INamedValueMap GetStructureItem(Document document_, INumericValue key_, int index_)
	{
		IMutableNodeList element_array = document_.TaggedContent.StructTreeRootElement.GetParentTreeEntry(key_);
		if (null != element_array)
		{
			// Returns null when the parent tree has no entry for the key, or when the index is at
			// or past the entry's count.
			if (index_ < element_array.GetCount())
			{
				return element_array[index_].GetMap();
			}
		}
		return null;
	}

	internal static void AddFigure(string text_, Page page_, int mcid_)
	{
		Document document = page_.OwnerDocument;
		StructTreeRootElement structTreeRootElement = document.TaggedContent.StructTreeRootElement;
		INamedValueMap pageStructTabAnum = page_.PageObject.GetMap();
		int parent_tree_ind_idx;
		// A page without the decoded key gets the parent tree's next key, and that counter is
		// advanced by one: next key 5 makes the page key 5 and the counter 6. Otherwise the page's
		// stored key is reused.
		if (!pageStructTabAnum.ContainsKey(StringDecoder2.GetString(1580231747)))
		{
			parent_tree_ind_idx = structTreeRootElement.GetParentTreeNextKey();
			pageStructTabAnum.SetChild(StringDecoder2.GetString(1580231747), new NumericValue4((double)parent_tree_ind_idx));
			StructTreeRootElement structTreeRootElement2 = structTreeRootElement;
			int num = structTreeRootElement2.GetParentTreeNextKey();
			structTreeRootElement2.SetParentTreeNextKey(num + 1);
		}
		else
		{
			parent_tree_ind_idx = pageStructTabAnum.GetChild(StringDecoder2.GetString(1580231747)).GetSm().IntValue();
		}
		FigureElement figureElement = structTreeRootElement.GetTaggedContent().CreateFigureElement();
		figureElement.SetPageObject(page_.PageObject);
		figureElement.AlternativeText = text_;
		// The MCID is set on the content and also stored as a one-item list under the same decoded
		// key that GetMaxMcid and RemoveElementTree read.
		figureElement.GetStructureNode().GetContent().SetMcid(mcid_);
		figureElement.GetStructureNode().GetDictionary().SetChild(StringDecoder2.GetString(1580565954), new JsonArrayNode((DocumentContext)page_.PageObject, new IStreamObject[]
		{
			new NumericValue4((double)mcid_)
		}));
		LogicalStructureHelpers.AddFigureToPart(document.TaggedContent, figureElement);
		RangeEditor rangeEditor = new RangeEditor(structTreeRootElement.GetParentTree().GetMap());
		IStreamObject pag_ = rangeEditor.GetValue(parent_tree_ind_idx);
		IMutableNodeList array_item = (pag_ != null) ? pag_.GetSdl() : null;
		// If the parent tree already holds a list for the page key, the figure's reference is
		// appended to it. Otherwise a new one-item list is wrapped in a newly numbered object and
		// inserted into the parent tree's first node under that key.
		if (array_item != null)
		{
			array_item.Add(figureElement.GetStructureNode().GetReference());
			return;
		}
		IMutableNodeList array_int_item = new JsonArrayNode((DocumentContext)page_.PageObject, new IStreamObject[]
		{
			figureElement.GetStructureNode().GetReference()
		});
		IChannelState s3exzMCIRef = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)page_.PageObject, page_.PageObject.GetRegistry().AllocateObjectNumber(), 0, (IStreamObject)array_int_item);
		structTreeRootElement.GetParentTree().GetNodes()[0].Insert(new NumericValue4((double)parent_tree_ind_idx), s3exzMCIRef);
	}
}
