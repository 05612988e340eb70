/*
 * Rewrites page and form content so that text drawn with chosen fonts is either re-encoded through
 * a replacement font or stripped of its font selections, and then prunes font resource entries.
 * fontAppearances, keyed by font object number, is the shared state: each entry gives the page
 * numbers that use the font, a tagged font host that ProcessContentStream switches to, and a
 * content font host that ApplyChanges installs. InvokePerPageFont turns a list of fonts into a
 * page-to-fonts map and runs a PageHandler on each page while updates are suspended. Each handler
 * processes the page content and then walks nested forms through ProcessXObjectForms with a
 * FontOperatorHandler.
 */
using System;
using System.Collections.Generic;

internal class UnusedFontRemover
{
	/// <summary>
	/// Keyed by font object number. GetCodeList gives the page numbers the font appears on,
	/// GetTaggedElement the font host used as its replacement (it may be null), and GetContent the
	/// host whose base font ApplyChanges replaces.
	/// </summary>
	private readonly Dictionary<int, TextCollector2> fontAppearances;

	protected readonly DraneZo.Document document;

	private EntryCache installFontsResult;

	public UnusedFontRemover(DraneZo.Document doc, Dictionary<int, TextCollector2> fontAppearances, EntryCache installFontsResult)
	{
		document = doc;
		this.fontAppearances = fontAppearances;
		this.installFontsResult = installFontsResult;
	}

	/// <summary>
	/// For every font object number listed, rewrites the pages where it appears so that its text
	/// uses the tagged replacement font. Each number must be a key of fontAppearances.
	/// </summary>
	public void FilterPages(List<int> glyphIndecies)
	{
		List<int> list = glyphIndecies;
		InvokePerPageFont(list, new PageHandler(ReplacePageFonts));
	}

	/// <summary>
	/// Font selections are deleted first, through RemoveReplacedFonts. Only then are base fonts
	/// swapped, for each font that has a tagged element or whose number is a key of
	/// fontDictsToReplace. Only the keys of fontDictsToReplace are read here, not its values.
	/// </summary>
	public virtual void ApplyChanges(Dictionary<int, IFontHost> fontDictsToReplace)
	{
		int num = 0;
		IFontHost fontHost = null;
		RemoveReplacedFonts(fontDictsToReplace);
		foreach (int key in fontAppearances.Keys)
		{
			num = key;
			// A font with no tagged element that was also not requested is left as it is.
			if (fontAppearances[num].GetTaggedElement() == null && !fontDictsToReplace.ContainsKey(num))
			{
				continue;
			}
			fontHost = fontAppearances[num].GetContent();
			fontHost.GetBaseFont().ReplaceWith((IChannelState)fontHost);
		}
	}

	/// <summary>
	/// Inverts font-to-pages into page-to-fonts and runs processPage once per page. For example,
	/// font 12 on pages [1, 3] and font 15 on page [3] give {1: [12], 3: [12, 15]}. The map is
	/// returned so that callers can tell which pages were touched. The fontAppearances indexer
	/// throws if a listed number is not a key.
	/// </summary>
	protected virtual Dictionary<int, List<int>> InvokePerPageFont(List<int> glyphIndecies, PageHandler processPage)
	{
		int num = 0;
		Dictionary<int, List<int>> dictionary = new Dictionary<int, List<int>>();
		foreach (int glyphIndex in glyphIndecies)
		{
			num = glyphIndex;
			int[] array = fontAppearances[num].GetCodeList();
			for (int i = 0; i < array.Length; i++)
			{
				int key = array[i];
				if (!dictionary.ContainsKey(key))
				{
					dictionary.Add(key, new List<int>());
				}
				dictionary[key].Add(num);
			}
		}
		DraneZo.Page page = null;
		foreach (int key2 in dictionary.Keys)
		{
			page = document.Pages.GetPage(key2);
			// Content updates and document-wide updates stay suspended while the handler edits
			// operators. The finally block resumes both even when the handler throws, so a failure
			// on one page leaves neither the page nor the document stuck in suspended mode.
			page.Contents.SuppressUpdate();
			DraneZo.Document.BeginSuspend();
			try
			{
				processPage(page, dictionary[key2]);
			}
			finally
			{
				page.Contents.ResumeUpdate();
				DraneZo.Document.EndSuspend();
			}
			// Page memory and any cached content are released after each page, which keeps a run
			// over many pages from holding every parsed page at once.
			page.FreeMemory();
			if (page.CachedContent != null)
			{
				page.CachedContent.FreeMemory();
			}
		}
		return dictionary;
	}

	/// <summary>
	/// Switches text on one page to the replacement fonts. The page's own content is processed only
	/// when its font resources resolve to at least one object number. Forms are always visited,
	/// starting with a fresh visited list for each page.
	/// </summary>
	private void ReplacePageFonts(DraneZo.Page page, List<int> glyphIndecies)
	{
		Dictionary<int, string> dictionary = BuildFontNameMap(page.Resources.Fonts);
		if (dictionary.Count != 0)
		{
			ProcessContentStream(page.Contents, page.Resources.NodeMap, dictionary, glyphIndecies);
		}
		List<int> processedXObjects = new List<int>();
		ProcessXObjectForms(page.Resources, glyphIndecies, processedXObjects, ProcessContentStream);
	}

	/// <summary>
	/// Recursively applies processOperators to the content of every form reachable from these
	/// resources. processedXObjects holds form object numbers. A number is recorded after its form
	/// is handled but before its own resources are searched, so a form shared by several parents,
	/// or one that refers back to itself, is processed once and the recursion ends. Any names the
	/// handler returns are removed from that form's font resources.
	/// </summary>
	private void ProcessXObjectForms(DraneZo.Resources resources, List<int> glyphIndecies, List<int> processedXObjects, FontOperatorHandler processOperators)
	{
		// Exits quietly when the resources have no entry under this key, when the entry fails
		// HasOsu, or when it cannot be read as a named map.
		if (!resources.GetDictionary().ContainsKey(StringDecoder2.GetString(1580250535)))
		{
			return;
		}
		IStreamObject streamObject = resources.GetDictionary().GetChild(StringDecoder2.GetString(1580250535));
		if (streamObject == null || !streamObject.HasOsu())
		{
			return;
		}
		INamedValueMap namedValueMap = streamObject.AsNamedValueMap();
		if (namedValueMap == null)
		{
			return;
		}
		DraneZo.XForm xForm = null;
		List<string> list2 = null;
		string[] array = namedValueMap.Keys();
		foreach (string key in array)
		{
			// Names that do not resolve to a form give null and are skipped, so other kinds of
			// entry under this key are ignored.
			xForm = resources.Forms[key];
			if (xForm != null && !processedXObjects.Contains(xForm.StreamObject.ObjectNumber()))
			{
				Dictionary<int, string> dictionary = BuildFontNameMap(xForm.GetResources().Fonts);
				if (dictionary.Count != 0)
				{
					list2 = processOperators(xForm.Contents, xForm.GetResources().NodeMap, dictionary, glyphIndecies);
					if (list2 != null && list2.Count != 0)
					{
						foreach (string item in list2)
						{
							xForm.GetResources().Fonts.RemoveByName(item);
						}
					}
				}
				processedXObjects.Add(xForm.StreamObject.ObjectNumber());
				ProcessXObjectForms(xForm.GetResources(), glyphIndecies, processedXObjects, processOperators);
			}
		}
	}

	/// <summary>
	/// For each requested font that this resource set names, looks up the tagged replacement's
	/// resource name through FindByNode and rewrites the operators. It always returns null, so
	/// ProcessXObjectForms removes no font resources when this is the handler.
	/// </summary>
	protected virtual List<string> ProcessContentStream(DraneZo.OperatorCollection operators, IDocumentNodeMap replaceFontDict, Dictionary<int, string> fontNameByObjId, List<int> glyphIndecies)
	{
		int num = 0;
		string fontName = null;
		foreach (int glyphIndex in glyphIndecies)
		{
			num = glyphIndex;
			if (!fontNameByObjId.ContainsKey(num))
			{
				continue;
			}
			string text = fontNameByObjId[num];
			fontName = text;
			IFontHost cid_font = fontAppearances[num].GetTaggedElement();
			string font = replaceFontDict.FindByNode(cid_font).GetName();
			ReplaceSelectedFont(operators, fontName, font, fontAppearances[num].GetTaggedElement());
		}
		return null;
	}

	/// <summary>
	/// Scans the operators once (indices start at 1) with a flag that is true while fontName is the
	/// active font. A matching SelectFont is swapped for a FontSelector with the replacement name
	/// and the same size. Text-show operators are rewritten only while the flag is set. Each
	/// replacement deletes and inserts at the same index, so the count and the loop position stay
	/// valid.
	/// </summary>
	private void ReplaceSelectedFont(DraneZo.OperatorCollection operators, string fontName, string replaceFont, IFontHost cid_font)
	{
		bool flag = false;
		Stack<DraneZo.Operator> stack = new Stack<DraneZo.Operator>();
		// The null sentinel lets a GRestore without a matching GSave pop safely. Popping null, or
		// popping after no font was selected, leaves the flag unchanged.
		stack.Push(null);
		DraneZo.Operator item = null;
		for (int num = 1; num <= operators.Count; num++)
		{
			DraneZo.Operator @operator = operators.GetOperator(num);
			if (@operator != null)
			{
				if (@operator is DraneZo.Operators.SelectFont || @operator is DraneZo.Operators.TextShowOperator || @operator is DraneZo.Operators.GSave || @operator is DraneZo.Operators.GRestore)
				{
					if (@operator is DraneZo.Operators.SelectFont)
					{
						// item keeps the original SelectFont, not its replacement. That way a
						// GRestore that brings it back compares against the old name and turns the
						// flag on again.
						item = @operator;
						DraneZo.Operators.SelectFont name = item as DraneZo.Operators.SelectFont;
						if (string.Compare(name.Name, fontName) != 0)
						{
							flag = false;
						}
						else
						{
							DraneZo.Operator item2 = DraneZo.Operator.Create(new FontSelector(replaceFont, name.Size));
							operators.DeleteAt(num);
							operators.Insert(num, item2);
							flag = true;
						}
					}
					else if (@operator is DraneZo.Operators.GSave)
					{
						// The font selected at save time is pushed, so a font changed inside a
						// save/restore block does not leak past the restore.
						stack.Push(item);
					}
					else if (@operator is DraneZo.Operators.GRestore)
					{
						if (stack.Count > 0)
						{
							item = stack.Pop();
							DraneZo.Operators.SelectFont name2 = item as DraneZo.Operators.SelectFont;
							if (name2 != null)
							{
								flag = string.Compare(name2.Name, fontName) == 0;
							}
						}
					}
					else if (flag)
					{
						ReplaceTextShowOperator(operators, @operator as DraneZo.Operators.TextShowOperator, num, cid_font);
					}
				}
			}
		}
	}

	/// <summary>
	/// Passes the text of each of the four text-show kinds through cid_font.TryGetSpan and builds a
	/// SignatureKey from the span. The key is made from ReadLine, from IsAtEnd in the isDoubleByte
	/// slot, from GetState, and from the object and generation numbers of the span's PdfValue (or
	/// null when it has none). The operator is then rebuilt as the matching new type at the same
	/// index.
	/// </summary>
	private void ReplaceTextShowOperator(DraneZo.OperatorCollection operators, DraneZo.Operators.TextShowOperator textShowOp, int operIndex, IFontHost cid_font)
	{
		List<PdfValue> list = null;
		DraneZo.Operators.GlyphPosition glyphPosition = default(DraneZo.Operators.GlyphPosition);
		DraneZo.Operator op = null;
		SignatureKey signatureKey = default(SignatureKey);
		if (textShowOp is DraneZo.Operators.ShowText)
		{
			cid_font.TryGetSpan((textShowOp as DraneZo.Operators.ShowText).Text, out var gi_array, null);
			int opIndex = operIndex;
			string utfString = gi_array.ReadLine();
			bool isDoubleByte = gi_array.IsAtEnd();
			IStringOps encoding = gi_array.GetState();
			int? initFillColor = ((gi_array.GetPdfValue() == null) ? null : new int?(gi_array.GetPdfValue().ObjectNumber()));
			int? initStrokeColor = ((gi_array.GetPdfValue() == null) ? null : new int?(gi_array.GetPdfValue().Generation()));
			op = DraneZo.Operator.Create(opIndex, new TextPainter2(new SignatureKey(utfString, isDoubleByte, encoding, initFillColor, initStrokeColor)));
		}
		else if (textShowOp is DraneZo.Operators.SetGlyphsPositionShowText)
		{
			// Each string in the positioned array becomes one SignatureKey value. Its position
			// adjustment, when present, follows it directly, so the original order of strings and
			// offsets is kept.
			list = new List<PdfValue>();
			DraneZo.Operators.GlyphPosition[] glyphPositions = (textShowOp as DraneZo.Operators.SetGlyphsPositionShowText).GlyphPositions;
			foreach (DraneZo.Operators.GlyphPosition item in glyphPositions)
			{
				glyphPosition = item;
				cid_font.TryGetSpan(glyphPosition.Text, out var gi_array2, null);
				string utfString2 = gi_array2.ReadLine();
				bool isDoubleByte2 = gi_array2.IsAtEnd();
				IStringOps encoding2 = gi_array2.GetState();
				int? initFillColor2 = ((gi_array2.GetPdfValue() == null) ? null : new int?(gi_array2.GetPdfValue().ObjectNumber()));
				int? initStrokeColor2 = ((gi_array2.GetPdfValue() == null) ? null : new int?(gi_array2.GetPdfValue().Generation()));
				SignatureKey font = new SignatureKey(utfString2, isDoubleByte2, encoding2, initFillColor2, initStrokeColor2);
				list.Add(new PdfValue(font));
				if (glyphPosition.HasPosition())
				{
					PdfValue item2 = new PdfValue(glyphPosition.Position);
					list.Add(item2);
				}
			}
			op = DraneZo.Operator.Create(operIndex, new GlyphPositionOperator(list.ToArray()));
		}
		else if (textShowOp is DraneZo.Operators.MoveToNextLineShowText)
		{
			cid_font.TryGetSpan((textShowOp as DraneZo.Operators.MoveToNextLineShowText).Text, out var gi_array3, null);
			int opIndex2 = operIndex;
			string utfString3 = gi_array3.ReadLine();
			bool isDoubleByte3 = gi_array3.IsAtEnd();
			IStringOps encoding3 = gi_array3.GetState();
			int? initFillColor3 = ((gi_array3.GetPdfValue() == null) ? null : new int?(gi_array3.GetPdfValue().ObjectNumber()));
			int? initStrokeColor3 = ((gi_array3.GetPdfValue() == null) ? null : new int?(gi_array3.GetPdfValue().Generation()));
			signatureKey = new SignatureKey(utfString3, isDoubleByte3, encoding3, initFillColor3, initStrokeColor3);
			op = DraneZo.Operator.Create(opIndex2, new NextLineTextOperator(signatureKey));
		}
		else if (textShowOp is DraneZo.Operators.SetSpacingMoveToNextLineShowText)
		{
			DraneZo.Operators.SetSpacingMoveToNextLineShowText setSpacingMoveToNextLineShowText = textShowOp as DraneZo.Operators.SetSpacingMoveToNextLineShowText;
			cid_font.TryGetSpan(setSpacingMoveToNextLineShowText.Text, out var gi_array4, null);
			int opIndex3 = operIndex;
			// The two spacing values, Aw and Ac, are carried over unchanged. Only the text is
			// re-encoded.
			double aw = setSpacingMoveToNextLineShowText.Aw;
			double ac = setSpacingMoveToNextLineShowText.Ac;
			string utfString4 = gi_array4.ReadLine();
			bool isDoubleByte4 = gi_array4.IsAtEnd();
			IStringOps encoding4 = gi_array4.GetState();
			int? initFillColor4 = ((gi_array4.GetPdfValue() == null) ? null : new int?(gi_array4.GetPdfValue().ObjectNumber()));
			int? initStrokeColor4 = ((gi_array4.GetPdfValue() == null) ? null : new int?(gi_array4.GetPdfValue().Generation()));
			op = DraneZo.Operator.Create(opIndex3, new SpacedTextOperator(aw, ac, new SignatureKey(utfString4, isDoubleByte4, encoding4, initFillColor4, initStrokeColor4)));
		}
		operators.DeleteAt(operIndex);
		operators.Insert(operIndex, op);
	}

	/// <summary>
	/// Builds the list of fonts whose selections must go: the requested keys that fontAppearances
	/// knows, then any other font that has a tagged element, with no duplicates. For example,
	/// request {5, 9} with known fonts {5, 7, 8}, where only 7 is tagged, gives [5, 7]. 9 is
	/// dropped because it is unknown.
	/// </summary>
	private Dictionary<int, List<int>> RemoveReplacedFonts(Dictionary<int, IFontHost> fontDictsToProcess)
	{
		int num = 0;
		List<int> list = new List<int>();
		foreach (int key in fontDictsToProcess.Keys)
		{
			num = key;
			if (!fontAppearances.ContainsKey(num))
			{
				continue;
			}
			list.Add(num);
		}
		foreach (int key2 in fontAppearances.Keys)
		{
			if (fontAppearances[key2].GetTaggedElement() != null && !list.Contains(key2))
			{
				list.Add(key2);
			}
		}
		return InvokePerPageFont(list, ProcessPageFonts);
	}

	/// <summary>
	/// Removes selections of the listed fonts from the page content and drops their names from the
	/// page font resources, then does the same in every reachable form.
	/// </summary>
	internal void ProcessPageFonts(DraneZo.Page page, List<int> chIndecies)
	{
		List<string> list = null;
		Dictionary<int, string> dictionary = BuildFontNameMap(page.Resources.Fonts);
		if (dictionary.Count != 0)
		{
			list = RemoveUnusedFontOperators(page.Contents, page.Resources.NodeMap, dictionary, chIndecies);
			if (list != null && list.Count != 0)
			{
				foreach (string item in list)
				{
					page.Resources.Fonts.RemoveByName(item);
				}
			}
		}
		List<int> processedXObjects = new List<int>();
		ProcessXObjectForms(page.Resources, chIndecies, processedXObjects, RemoveUnusedFontOperators);
	}

	/// <summary>
	/// Iterates backwards so that each deletion shifts only operators that have already been
	/// visited. All matched names are returned, even for fonts the content never selects, so
	/// callers remove those resource entries anyway.
	/// </summary>
	protected List<string> RemoveUnusedFontOperators(DraneZo.OperatorCollection operators, IDocumentNodeMap replaceFontDict, Dictionary<int, string> fontNameByObjId, List<int> glyphIdxs)
	{
		int num = 0;
		List<string> list = new List<string>();
		foreach (int glyphIdx in glyphIdxs)
		{
			num = glyphIdx;
			if (fontNameByObjId.ContainsKey(num))
			{
				list.Add(fontNameByObjId[num]);
			}
		}
		DraneZo.Operator @operator = null;
		for (int num2 = operators.Count; num2 >= 1; num2--)
		{
			@operator = operators.GetOperator(num2);
			if (@operator != null && @operator is DraneZo.Operators.SelectFont && list.Contains((@operator as DraneZo.Operators.SelectFont).Name))
			{
				operators.DeleteAt(num2);
			}
		}
		return list;
	}

	/// <summary>
	/// Maps font object number to resource name. Fonts without an underlying object are skipped.
	/// When two names share one object, the first name enumerated is kept. A null collection yields
	/// an empty map, which callers treat as nothing to do.
	/// </summary>
	protected Dictionary<int, string> BuildFontNameMap(DraneZo.Text.FontCollection fonts)
	{
		Dictionary<int, string> dictionary = new Dictionary<int, string>();
		if (fonts == null)
		{
			return dictionary;
		}
		DraneZo.Text.Font font;
		DefaultValueDictionary<string, DraneZo.Text.Font> fontMap = fonts.GetFontMap();
		foreach (string key in fontMap.Keys)
		{
			font = fontMap[key];
			if (font.GetFontObject() != null && !dictionary.ContainsKey(font.GetFontObject().ObjectNumber()))
			{
				dictionary.Add(font.GetFontObject().ObjectNumber(), key);
			}
		}
		return dictionary;
	}

	/// <summary>
	/// Falls back to fonts gathered from forms when the page has no font collection of its own. The
	/// result can still be null.
	/// </summary>
	protected DraneZo.Text.FontCollection GetPageFonts(DraneZo.Page page)
	{
		DraneZo.Text.FontCollection fontCollection = page.Resources.Fonts;
		if (fontCollection == null)
		{
			fontCollection = LoadFormFonts(page.Resources);
		}
		return fontCollection;
	}

	/// <summary>
	/// Gathers fonts from every entry under this key whose object resolves to an ISheetContainer
	/// with a non-null GetBorder. Created objects are cached in the resource registry keyed by
	/// stream, so later lookups reuse them. An exception on one entry discards only that entry and
	/// the loop continues.
	/// </summary>
	protected DraneZo.Text.FontCollection LoadFormFonts(DraneZo.Resources resources)
	{
		if (!resources.GetDictionary().ContainsKey(StringDecoder2.GetString(1580250535)))
		{
			return null;
		}
		PdfStream pdfStream = null;
		IStreamObject streamObject = resources.GetDictionary().GetChild(StringDecoder2.GetString(1580250535));
		if (streamObject == null || !streamObject.HasOsu())
		{
			return null;
		}
		INamedValueMap namedValueMap = streamObject.AsNamedValueMap();
		if (namedValueMap == null)
		{
			return null;
		}
		IBoundsProvider value = default(IBoundsProvider);
		DraneZo.Text.FontCollection fontCollection = new DraneZo.Text.FontCollection(document);
		IStreamObject streamObject2 = null;
		ResourceRegistry resourceRegistry = null;
		string[] array = namedValueMap.Keys();
		foreach (string key in array)
		{
			streamObject2 = namedValueMap.GetChild(key);
			if (streamObject2 == null)
			{
				continue;
			}
			pdfStream = streamObject2.GetAbma();
			if (pdfStream == null)
			{
				continue;
			}
			try
			{
				resourceRegistry = resources.GetDictionary().GetContext().GetResourceRegistry();
				if (!resourceRegistry.GetXObjects().TryGetValue(pdfStream, out value))
				{
					value = PdfObjectFactory.CreateFieldByType(pdfStream, resources.NodeMap);
					resourceRegistry.GetXObjects().Add(pdfStream, value);
				}
				if (value is ISheetContainer)
				{
					ISheetContainer sheetContainer = (ISheetContainer)value;
					if (sheetContainer.GetBorder() == null)
					{
						continue;
					}
					foreach (DraneZo.Text.Font item in new DraneZo.Text.FontCollection(sheetContainer.GetBorder()))
					{
						fontCollection.AddFont(item);
					}
				}
			}
			catch (Exception)
			{
			}
		}
		return fontCollection;
	}

	/// <summary>
	/// For every page, collects the sub-entries whose object has no cross-reference entry or a Free
	/// one. Those entries are removed after the scan. Resources are then reset and the page object
	/// is invalidated so that later reads rebuild them from the pruned dictionary.
	/// </summary>
	protected void RemovePageFontEntries()
	{
		DraneZo.Page page = null;
		List<string> list = null;
		foreach (DraneZo.Page page2 in document.Pages)
		{
			List<string> list2 = new List<string>();
			page = page2;
			list = list2;
			INamedValueMap namedValueMap = page.PageObject.AsNamedValueMap()[StringDecoder2.GetString(1580206073)].AsNamedValueMap();
			string[] array = namedValueMap[StringDecoder2.GetString(1580727635)].AsNamedValueMap().Keys();
			foreach (string key in array)
			{
				IChannelState channelState = namedValueMap[StringDecoder2.GetString(1580727635)].AsNamedValueMap()[key].GetWav();
				if (channelState.GetXrefEntry() == null || channelState.GetXrefEntry().GetStatus() == CertificateStatus.Free)
				{
					list.Add(key);
				}
			}
			foreach (string item in list)
			{
				namedValueMap[StringDecoder2.GetString(1580727635)].AsNamedValueMap().RemoveChild(item);
			}
			page.ResetResources();
			document.InvalidateObject(page.PageObject.GetWav());
		}
	}

	/// <summary>
	/// Same pruning as RemovePageFontEntries, but limited to the pages that are keys of
	/// glyphsByPage, such as the map returned by InvokePerPageFont.
	/// </summary>
	protected void RemoveFontEntriesForPages(Dictionary<int, List<int>> glyphsByPage)
	{
		DraneZo.Page page = null;
		int num = 0;
		List<string> list = null;
		foreach (int key in glyphsByPage.Keys)
		{
			num = key;
			DraneZo.Page page2 = document.Pages[num];
			page = page2;
			list = new List<string>();
			INamedValueMap namedValueMap = page.PageObject.AsNamedValueMap()[StringDecoder2.GetString(1580206073)].AsNamedValueMap();
			string[] array = namedValueMap[StringDecoder2.GetString(1580727635)].AsNamedValueMap().Keys();
			foreach (string key2 in array)
			{
				IChannelState channelState = namedValueMap[StringDecoder2.GetString(1580727635)].AsNamedValueMap()[key2].GetWav();
				if (channelState.GetXrefEntry() == null || channelState.GetXrefEntry().GetStatus() == CertificateStatus.Free)
				{
					list.Add(key2);
				}
			}
			foreach (string item in list)
			{
				namedValueMap[StringDecoder2.GetString(1580727635)].AsNamedValueMap().RemoveChild(item);
			}
			page.ResetResources();
			document.InvalidateObject(page.PageObject.GetWav());
		}
	}

	/// <summary>
	/// Returns resource names that the caller should remove from the font collection, or null for
	/// none.
	/// </summary>
	protected delegate List<string> FontOperatorHandler(DraneZo.OperatorCollection operators, IDocumentNodeMap replaceFontDict, Dictionary<int, string> fontNameByObjId, List<int> glyphIndecies);

	protected delegate void PageHandler(DraneZo.Page page, List<int> glyphIndecies);
}
