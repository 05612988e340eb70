/*
 * Holds one list-numbering block (its numbering properties, the paragraphs inside it and its runs)
 * and renders it through ContentWriter elements. WriteNumbering is the entry point: it may first
 * wrap output in a cached margin element, then either nests the paragraphs inside a nested element
 * structure whose width comes from tab stops or list levels, or writes them into a plain body
 * element. WriteListStyle and ResolveListLabel are helpers it calls, and each paragraph writes
 * itself with this instance passed as context.
 */
using System.Collections.Generic;

internal sealed class ParagraphNumbering : IStyleCatalog
{
	private NumberingProperties numbering;

	private List<ParagraphWriter> blocks = new List<ParagraphWriter>();

	private List<RunElement> runs = new List<RunElement>();

	internal ParagraphNumbering()
	{
	}

	/// <summary>
	/// Returns the live list, so callers that add to it change what WriteNumbering renders.
	/// </summary>
	public List<ParagraphWriter> GetBlocks()
	{
		return blocks;
	}

	public void SetBlocks(List<ParagraphWriter> value)
	{
		blocks = value;
	}

	public NumberingProperties GetNumbering()
	{
		return numbering;
	}

	public void SetNumbering(NumberingProperties value)
	{
		numbering = value;
	}

	public List<RunElement> GetRuns()
	{
		return runs;
	}

	public void SetRuns(List<RunElement> value)
	{
		runs = value;
	}

	public NameValuePair2[] GetSheets()
	{
		return new NameValuePair2[0];
	}

	/// <summary>
	/// Children come in fixed order: the numbering entry first, then every block, then every run.
	/// </summary>
	public ChildNode2[] GetRules()
	{
		ParagraphWriter cell = null;
		List<ChildNode2> list = new List<ChildNode2>();
		list.Add(new ChildNode2(StringTable5.Lookup(-844725206), numbering));
		foreach (ParagraphWriter row in blocks)
		{
			cell = row;
			list.Add(new ChildNode2(StringTable5.Lookup(-844728657), cell));
		}
		foreach (RunElement content in runs)
		{
			list.Add(new ChildNode2(StringTable5.Lookup(-844724920), content));
		}
		return list.ToArray();
	}

	/// <summary>
	/// Returns a two-item array whose second item WriteNumbering reads as fontName. When the item
	/// carries a numbered reference, the first item is that number as text; otherwise the lookup
	/// follows fnab() to another item in state.cpgk() and repeats, and only when neither is present
	/// does it return a fixed label with an empty second item.
	/// </summary>
	internal static string[] ResolveListLabel(ExportItem myRef, NumberingProperties table, DocumentContext3 state)
	{
		if (myRef.fnad() != null && myRef.fnad().gxhr() != null && myRef.fnad().gxhr().fqff() != null)
		{
			int cellNum = myRef.fnad().gxhr().fqff().fsqn();
			return new string[2]
			{
				cellNum.ToString(),
				myRef.fnal()
			};
		}
		if (myRef.fnab() != null)
		{
			return ResolveListLabel(state.cpgk()[myRef.fnab().bzdf()], table, state);
		}
		return new string[2]
		{
			StringTable5.Lookup(-844755877),
			string.Empty
		};
	}

	private void WriteListStyle(ContentWriter renderingManager, DocumentContext3 state)
	{
		// Writes up to three pieces into renderingManager in this order: the shared state.cpgd()
		// item, the item that numbering.gxib() names, then numbering's own gxig output; each one
		// is skipped when absent.
		if (state.cpgd() != null)
		{
			state.cpgd().fnav(renderingManager, state, string.Empty);
		}
		ExportItem tableNameDef = null;
		if (numbering != null && numbering.gxib() != null)
		{
			tableNameDef = state.cpgk()[numbering.gxib().bzdf()];
		}
		if (tableNameDef != null)
		{
			tableNameDef.fnav(renderingManager, state, string.Empty);
		}
		if (numbering != null)
		{
			numbering.gxig(renderingManager, state);
		}
	}

	internal void WriteNumbering(ContentWriter renderingManager, DocumentContext3 state)
	{
		ContentWriter headerPostprocessingEntry;
		// numbering must already be set, because this first check dereferences it. When gxid() is
		// present, its up to four values become attributes on a new element, and their fbvq()
		// texts are joined into a cache key.
		if (numbering.gxid() != null)
		{
			headerPostprocessingEntry = new ContentWriter(StringTable5.Lookup(-844724904));
			System.Text.StringBuilder headerMarginsSb = new System.Text.StringBuilder();
			if (numbering.gxid().cyhv() != null)
			{
				XmlAttribute2 param = new XmlAttribute2(StringTable5.Lookup(-844736838), NumberFormatting.FormatWithSpace(numbering.gxid().cyhv().dwvi()));
				headerPostprocessingEntry.bmmb(param);
				headerMarginsSb.Append(param.fbvq());
			}
			if (numbering.gxid().cyhw() != null)
			{
				XmlAttribute2 param2 = new XmlAttribute2(StringTable5.Lookup(-844748791), NumberFormatting.FormatWithSpace(numbering.gxid().cyhw().dwvi()));
				headerPostprocessingEntry.bmmb(param2);
				headerMarginsSb.Append(param2.fbvq());
			}
			if (numbering.gxid().cyhu() != null)
			{
				XmlAttribute2 param3 = new XmlAttribute2(StringTable5.Lookup(-844738425), NumberFormatting.FormatWithSpace(numbering.gxid().cyhu().fsui()));
				headerPostprocessingEntry.bmmb(param3);
				headerMarginsSb.Append(param3.fbvq());
			}
			if (numbering.gxid().cyht() != null)
			{
				XmlAttribute2 param4 = new XmlAttribute2(StringTable5.Lookup(-844736841), NumberFormatting.FormatWithSpace(numbering.gxid().cyht().fsui()));
				headerPostprocessingEntry.bmmb(param4);
				headerMarginsSb.Append(param4.fbvq());
			}
			string currentMargins = headerMarginsSb.ToString();
			// A cached element with the same key is reused and the one just built is discarded,
			// unless the line-spacing rule is At_least; in that case, or on a miss, the new
			// element is appended and stored under the key, replacing any earlier one.
			if (state.cpfy().ContainsKey(currentMargins) && (numbering.gxie() == null || numbering.gxie().bxqp() != SpacingEnums.WlineSpacingRuleValue.At_least))
			{
				headerPostprocessingEntry = state.cpfy()[currentMargins];
			}
			else
			{
				headerPostprocessingEntry.bmmb(new XmlAttribute2(StringTable5.Lookup(-844738537), StringTable5.Lookup(-844747502)));
				renderingManager.bmmc(headerPostprocessingEntry);
				state.cpfy()[currentMargins] = headerPostprocessingEntry;
			}
			// Everything written after this point nests inside the margin element.
			renderingManager = headerPostprocessingEntry;
		}
		if (numbering.gxhr() != null)
		{
			ContentWriter etable = new ContentWriter(StringTable5.Lookup(-844724878));
			renderingManager.bmmc(etable);
			ContentWriter postprocessingEntry = new ContentWriter(StringTable5.Lookup(-844724991));
			etable.bmmc(postprocessingEntry);
			WriteListStyle(postprocessingEntry, state);
			headerPostprocessingEntry = new ContentWriter(StringTable5.Lookup(-844724975));
			postprocessingEntry.bmmc(headerPostprocessingEntry);
			headerPostprocessingEntry.bmmb(new XmlAttribute2(StringTable5.Lookup(-844727973), StringTable5.Lookup(-844740205)));
			float headerRowSpace;
			// Width priority: gxhv().cwyo() if set, then a tab stop with List justification, then
			// one with Clear, and only then the value derived from the list definition.
			if (numbering.gxhv() != null && numbering.gxhv().cwyo() != null)
			{
				headerRowSpace = numbering.gxhv().cwyo().dwvi();
			}
			else if (numbering.gxih(TabStopProperties.WtabJCValue.List, out var tabHeader))
			{
				headerRowSpace = tabHeader.GetTarget().dwvi();
			}
			else if (numbering.gxih(TabStopProperties.WtabJCValue.Clear, out tabHeader))
			{
				headerRowSpace = tabHeader.GetTarget().dwvi();
			}
			else
			{
				string fontName = string.Empty;
				if (numbering.gxib() != null)
				{
					ExportItem listItem = state.cpgk()[numbering.gxib().bzdf()];
					string[] label = ResolveListLabel(listItem, numbering, state);
					fontName = label[1];
				}
				int levelIndex = 0;
				int indent = 0;
				// The level index defaults to 0 when fqfd() is absent; the definition is found
				// through the instance's chfz() key, and the level whose index matches is the one
				// scanned.
				if (numbering.gxhr() != null && numbering.gxhr().fqff() != null)
				{
					NumberingInstance instance = (NumberingInstance)state.cpgi()[numbering.gxhr().fqff().fsqn()];
					if (numbering.gxhr().fqfd() != null)
					{
						levelIndex = numbering.gxhr().fqfd().fsqn();
					}
					if (state.cpgg().ContainsKey(instance.chfz().fsqn()))
					{
						List<ListLevel> levels = state.cpgg()[instance.chfz().fsqn()].fcyl();
						foreach (ListLevel level in levels)
						{
							if (level.GetIndex().fsqn() == levelIndex)
							{
								foreach (TabStopProperties tab in level.GetPicture().gxht())
								{
									// The loop does not stop at a match, so the last List tab in
									// the level sets indent.
									if (tab.GetJustification() == TabStopProperties.WtabJCValue.List)
									{
										indent = tab.GetTarget().dwvg();
									}
								}
								break;
							}
						}
					}
				}
				else if (numbering.gxib() != null && numbering.gxhr() != null && numbering.gxhr().fqff() != null)
				{
					NumberingInstance fontInstance = (NumberingInstance)state.cpgi()[numbering.gxhr().fqff().fsqn()];
					List<ListLevel> fontLevels = state.cpgg()[fontInstance.chfz().fsqn()].fcyl();
					foreach (ListLevel fontLevel in fontLevels)
					{
						if (fontLevel.GetFont().bzdf() == fontName)
						{
							foreach (TabStopProperties fontTab in fontLevel.GetPicture().gxht())
							{
								if (fontTab.GetJustification() == TabStopProperties.WtabJCValue.List)
								{
									indent = fontTab.GetTarget().dwvg();
								}
							}
							break;
						}
					}
				}
				// Integer division truncates: 730 becomes 36.
				if (indent != 0)
				{
					indent /= 20;
				}
				headerRowSpace = indent;
			}
			headerPostprocessingEntry.bmmb(new XmlAttribute2(StringTable5.Lookup(-844727986), NumberFormatting.FormatWithSpace(headerRowSpace)));
			if (numbering.gxhv() != null)
			{
				numbering.gxhv().cwyr(headerPostprocessingEntry, state, StringTable5.Lookup(-844727958));
			}
			headerPostprocessingEntry.bmmb(new XmlAttribute2(StringTable5.Lookup(-844727958), StringTable5.Lookup(-844746791)));
			ContentWriter etableBody = new ContentWriter(StringTable5.Lookup(-844750416));
			headerPostprocessingEntry.bmmc(etableBody);
			foreach (ParagraphWriter tlv in GetBlocks())
			{
				tlv.WriteParagraph(etableBody, state, this);
			}
			// With no blocks, the body still gets one empty child element.
			if (GetBlocks().Count == 0)
			{
				etableBody.bmmc(new ContentWriter(StringTable5.Lookup(-844727196)));
			}
		}
		else if (GetBlocks().Count > 0 || (numbering != null && numbering.gxhz() != null))
		{
			// Reached only without gxhr(): the blocks go into a plain body element directly under
			// renderingManager, and with no blocks and no gxhz() nothing further is written.
			ContentWriter etableBody2 = new ContentWriter(StringTable5.Lookup(-844750416));
			renderingManager.bmmc(etableBody2);
			WriteListStyle(etableBody2, state);
			foreach (ParagraphWriter tlv2 in GetBlocks())
			{
				tlv2.WriteParagraph(etableBody2, state, this);
			}
		}
	}
}
