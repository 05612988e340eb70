/*
 * Reads a markup stream into a diagram in two passes over the same reader. The header pass handles
 * comments, meta elements, link elements and two skipped or text-bearing kinds. The body pass
 * sends each element through HandleBody and DispatchElement, or through EndCommand when its
 * category is 1, and forwards text and events to the VisioImporter held in writer. Open elements
 * form a linked chain above a sentinel node of kind 255, which PushElement extends and PopElement
 * and RemoveElement shorten. Flags and counters such as depth, blockOpen, pageStart, pageEnd and
 * pageIds carry state from one handler call to the next, and FlushStreams reruns LoadPackage for
 * each stream kept in streamsByPart.
 */
using Aspose.Diagram;
using Aspose.Diagram.Saving;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;


internal sealed class DiagramLoader
{
	internal VisioImporter writer;

	/// <summary>
	/// Streams to load later. FlushStreams expects each key to be a page name and a file name
	/// joined by a backspace character.
	/// </summary>
	internal Hashtable streamsByPart;

	/// <summary>
	/// Link targets gathered by ReadLinkElement when the element's label matches a fixed string.
	/// </summary>
	private ArrayList styleSheetLinks;

	/// <summary>
	/// Targets already handled by QueueResource; a non-null entry means a repeat request is
	/// ignored.
	/// </summary>
	internal Hashtable writtenTargets;

	internal string sourcePath;

	internal string baseDirectory;

	internal bool hasPendingText;

	internal bool skipExternalLinks;

	/// <summary>
	/// Takes priority over baseDirectory and sourcePath in GetBaseDirectory.
	/// </summary>
	internal string overrideDirectory;

	private bool inLink;

	private bool inGroup;

	internal int depth;

	private bool blockOpen;

	private bool preserveWhitespace;

	internal int openCount;

	internal int textCount;

	internal int lastPageIndex;

	internal int nestingLevel;

	internal int rowCount;

	internal Page currentPage;

	internal bool sawMaster;

	private bool inSection;

	private bool needsRefresh;

	private bool finalised;

	private int elementCount;

	private int openLevel;

	private int closeLevel;

	internal DiagramLoadOptions options;

	internal int groupDepth;

	internal int groupIndex;

	internal int groupLimit;

	private bool inTextBlock;

	private bool inParagraph;

	private bool blockStarted;

	private bool skipUntilPage;

	internal string documentName;

	internal string documentTitle;

	private int pageStart;

	private int pageEnd;

	internal bool inTextRun;

	internal bool isRewriting;

	internal bool hasLoadedElements;

	private Hashtable bookmarks;

	private bool headerWritten;

	private bool footerWritten;

	/// <summary>
	/// One counter per value of the low byte of an element kind, filled by PushElement.
	/// </summary>
	private int[] elementCounts;

	/// <summary>
	/// Top of the open-element chain; InitialiseState resets it to the sentinel.
	/// </summary>
	private DocumentNode2 openElements;

	private ElementKind2 lastClosedKind;

	internal bool isDirty;

	internal int pendingCount;

	private bool pendingPage;

	internal bool pendingBreak;

	internal bool inLayer;

	internal bool inStyle;

	internal bool wasLinked;

	internal bool inMaster;

	internal MarkupReader2 reader;

	private Hashtable extraProperties;

	private List<NameHolder> resources;

	internal bool hasTitle;

	internal string currentFile;

	internal Hashtable relationships = new Hashtable();

	internal int lastIndex = -1;

	/// <summary>
	/// Page end positions recorded by EndCommand for kinds 4463 and 4467, reduced by MaxPageId and
	/// cleared when a 4471 container ends.
	/// </summary>
	internal ArrayList pageIds = new ArrayList();

	private int lastId = -1;

	public DiagramLoader(string path, Stream stream, Diagram diagram, DiagramLoadOptions loadOptions)
	{
		options = loadOptions;
		// The importer must exist before InitialiseState runs, because InitialiseState calls
		// writer.ClearShapes.
		writer = new VisioImporter(diagram, this);
		sourcePath = path;
		streamsByPart = new Hashtable();
		skipExternalLinks = false;
		inLink = false;
		styleSheetLinks = new ArrayList();
		// A FileStream's own name replaces the given path, so relative resources resolve against
		// the real file location.
		if (stream != null && stream is FileStream)
		{
			sourcePath = ((FileStream)stream).Name;
		}
		InitialiseState();
	}

	internal bool IsBlockOpen()
	{
		return blockOpen;
	}

	internal bool IsFinalised()
	{
		return finalised;
	}

	internal bool InTextBlock()
	{
		return inTextBlock;
	}

	internal int PageStart()
	{
		return pageStart;
	}

	internal int LastId()
	{
		return lastId;
	}

	internal void SetLastId(int id)
	{
		lastId = id;
	}

	internal Hashtable Bookmarks()
	{
		return bookmarks;
	}

	internal bool HeaderWritten()
	{
		return headerWritten;
	}

	internal bool FooterWritten()
	{
		return footerWritten;
	}

	internal bool NeedsRefresh()
	{
		return needsRefresh;
	}

	internal bool HasPendingPage()
	{
		return pendingPage;
	}

	internal Hashtable ExtraProperties()
	{
		if (extraProperties == null)
		{
			extraProperties = new Hashtable();
		}
		return extraProperties;
	}

	internal List<NameHolder> Resources()
	{
		if (resources == null)
		{
			resources = new List<NameHolder>();
		}
		return resources;
	}

	/// <summary>
	/// Also runs at the start of every LoadPackage, so each package begins with an empty chain,
	/// zeroed counts and cleared shapes.
	/// </summary>
	private void InitialiseState()
	{
		lastClosedKind = (ElementKind2)0;
		elementCount = 0;
		groupDepth = 0;
		groupIndex = 0;
		groupLimit = 0;
		// The sentinel's kind 255 stops the walks in ElementAt and PopElement.
		openElements = new DocumentNode2((RecordKind2)1, (ElementKind2)255, StringTable.GetString2(-231469465));
		elementCounts = new int[256];
		writer.ClearShapes();
	}

	/// <summary>
	/// The reader is rewound between the two passes so both start at the beginning. The finally
	/// block closes the reader and breaks the element chain even when a pass throws.
	/// </summary>
	public void LoadPackage(string path, Stream stream, string partKey)
	{
		sourcePath = path;
		if (stream != null && stream is FileStream)
		{
			sourcePath = ((FileStream)stream).Name;
		}
		reader = new MarkupReader2(stream, options.GetEncoding());
		try
		{
			InitialiseState();
			reader.Rewind();
			ReadHeaders();
			reader.Rewind();
			ReadBody();
		}
		finally
		{
			reader.Close();
			ReleaseElements();
		}
	}

	/// <summary>
	/// Token 0 ends the loop. Comment text goes to ProcessTarget, CDATA is skipped, and plain text
	/// is skipped up to the next '&lt;'. Elements with category 1 are read but not handled.
	/// hasLoadedElements records whether any element was seen; ReadBody depends on it.
	/// </summary>
	public void ReadHeaders()
	{
		DocumentNode2 node = new DocumentNode2();
		hasLoadedElements = false;
		bool reading = true;
		while (reading)
		{
			ReadToken token = reader.ReadNodeType();
			string comment;
			switch (token)
			{
			case (ReadToken)0:
				reading = false;
				break;
			case (ReadToken)1:
				comment = reader.ReadComment();
				ProcessTarget(comment, node);
				break;
			case (ReadToken)2:
				reader.SkipCData();
				break;
			case (ReadToken)4:
				{
					hasLoadedElements = true;
					DocumentNode2 element = reader.ReadElement(node, false);
					if (element.category != (RecordKind2)1)
					{
						HandleHeader(element);
					}
					break;
				}
			case (ReadToken)3:
				reader.SkipUntilChar('<');
				break;
			}
		}
	}

	/// <summary>
	/// When the header pass saw no element, the rest of the stream is handed to OnSheetName as one
	/// string and nothing is parsed.
	/// </summary>
	public void ReadBody()
	{
		inTextRun = false;
		if (!hasLoadedElements)
		{
			string content = reader.ReadToEnd();
			writer.OnSheetName(content);
			return;
		}
		DocumentNode2 node = new DocumentNode2();
		bool reading = true;
		preserveWhitespace = false;
		// Any filter other than All limits processing to content inside kind-4461 elements.
		// Everything outside them is dropped before EndCommand or HandleBody is reached.
		bool filtered = !(options.LoadFilter.LoadDataFilterOptions == LoadDataFilterOptions.All);
		bool inPage = false;
		while (reading)
		{
			ReadToken token = reader.ReadNodeType();
			switch (token)
			{
			case (ReadToken)0:
				reading = false;
				break;
			case (ReadToken)1:
				reader.SkipComment();
				break;
			case (ReadToken)2:
				reader.SkipCData();
				break;
			case (ReadToken)4:
				{
					hasLoadedElements = true;
					DocumentNode2 element = reader.ReadElement(node, true);
					if (filtered)
					{
						if (element.typeCode == (ElementKind2)4461)
						{
							if (!inPage)
							{
								if ((int)element.category == 0)
								{
									inPage = true;
									// Moves the writer one step on when a later 4461 block starts,
									// but not for the first one at position 0.
									if (writer.position > 0)
									{
										writer.position++;
									}
								}
							}
							else if (element.category == (RecordKind2)1 && openLevel == closeLevel + 1)
							{
								inPage = false;
							}
						}
						else if (!inPage)
						{
							break;
						}
					}
					// While skipUntilPage is set, everything is dropped until a category-1
					// kind-4461 element arrives. That element clears the flag and is still
					// processed.
					if (skipUntilPage && element.category == (RecordKind2)1 && element.typeCode == (ElementKind2)4461)
					{
						skipUntilPage = false;
					}
					else if (skipUntilPage)
					{
						break;
					}
					if (element.category == (RecordKind2)1)
					{
						EndCommand(element.typeCode);
					}
					else
					{
						HandleBody(element);
					}
					break;
				}
			case (ReadToken)3:
				// Text is read only after HandleBody has set inTextRun; otherwise it is skipped to
				// the next '<'.
				if (inTextRun)
				{
					string text = reader.ReadText(preserveWhitespace);
					if ((filtered && !inPage) || skipUntilPage)
					{
						break;
					}
					if (!string.IsNullOrEmpty(text))
					{
						writer.OnText(text);
					}
				}
				else
				{
					reader.SkipUntilChar('<');
				}
				// preserveWhitespace is cleared after every text token, so a kind-4453 style
				// marker affects only the text that directly follows it.
				preserveWhitespace = false;
				break;
			case (ReadToken)5:
				writer.OnText(StringTable.GetString2(-231447023));
				break;
			}
		}
		// Pending output is committed unless writer.parseState.yia() returns true.
		if (!writer.parseState.yia())
		{
			writer.CommitPending();
		}
	}

	/// <summary>
	/// Rebuilds the element's start tag by replacing the last appended character with '&gt;',
	/// appends everything up to the closing token, and passes the whole text to OnImagePath.
	/// </summary>
	private void ReadRawElement(DocumentNode2 element)
	{
		StringBuilder builder = new StringBuilder(StringTable.GetString2(-231469446));
		element.AppendTo(builder);
		builder[builder.Length - 1] = '>';
		reader.ReadUntilEndTag(builder, MarkupTokens.ghl, false);
		writer.OnImagePath(builder.ToString());
	}

	private void ReadLinkElement(DocumentNode2 element)
	{
		string target;
		string kind = element.label;
		target = null;
		// Attributes whose ppo() is null are skipped. If both matching names appear, the later
		// one's ppp() value wins.
		foreach (PropertyEntry entry in element.attributes)
		{
			string name;
			if ((name = entry.ppo()) == null)
			{
				continue;
			}
			if (name == StringTable.GetString2(-231424251) || name == StringTable.GetString2(-231469490))
			{
				target = entry.ppp();
			}
			else if (name == StringTable.GetString2(-231469483))
			{
				entry.ppp();
			}
		}
		if (target != null && kind != null && kind.Equals(StringTable.GetString2(-231469521)))
		{
			styleSheetLinks.Add(target);
		}
	}

	private void ReadMetaElement(DocumentNode2 element)
	{
		string text = null;
		string text2 = null;
		foreach (PropertyEntry entry in element.attributes)
		{
			string name;
			if ((name = entry.ppo()) == null)
			{
				continue;
			}
			if (name == StringTable.GetString2(-231423706))
			{
				text = entry.ppp();
			}
			else if (name == StringTable.GetString2(-231469508))
			{
				text2 = entry.ppp();
			}
		}
		// When the first value starts with the marker and the second has at least two characters,
		// two characters are cut from both values.
		if (text != null && text2 != null && text2.Length >= 2 && text.StartsWith(StringTable.GetString2(-231469518)))
		{
			text = text.Substring(2);
			text2 = text2.Substring(2);
		}
	}

	/// <summary>
	/// Kind 104's content is read to its end tag and passed through MarkupTokens.ghm before
	/// ProcessText; kind 96's content is skipped; other kinds are ignored.
	/// </summary>
	public void HandleHeader(DocumentNode2 element)
	{
		switch (element.typeCode)
		{
		case (ElementKind2)65612:
			ReadMetaElement(element);
			return;
		case (ElementKind2)65606:
			ReadLinkElement(element);
			return;
		case (ElementKind2)104:
			{
				StringBuilder stringBuilder = new StringBuilder();
				reader.ReadUntilEndTag(stringBuilder, MarkupTokens.ghj, true);
				string text = MarkupTokens.ghm(stringBuilder);
				ProcessText(text, element);
				return;
			}
		case (ElementKind2)96:
			reader.SkipToEndTag(MarkupTokens.ghi);
			return;
		default:
			return;
		}
	}

	public void HandleBody(DocumentNode2 element)
	{
		// Setting inTextRun here lets ReadBody read the text tokens that follow any body element.
		inTextRun = true;
		switch (element.typeCode)
		{
		case (ElementKind2)4204:
			ReadRawElement(element);
			return;
		case (ElementKind2)96:
			reader.SkipToEndTag(MarkupTokens.ghi);
			return;
		case (ElementKind2)104:
			reader.SkipToEndTag(MarkupTokens.ghj);
			return;
		// Kind 129 breaks instead of returning, so after its content goes to ProcessTarget the
		// element still reaches DispatchElement.
		case (ElementKind2)129:
		{
			StringBuilder stringBuilder = new StringBuilder();
			reader.ReadUntilEndTag(stringBuilder, MarkupTokens.ghk, true);
			stringBuilder.Append(StringTable.GetString2(-231469557));
			ProcessTarget(stringBuilder.ToString(), element);
			break;
		}
		case (ElementKind2)126:
		case (ElementKind2)128:
		case (ElementKind2)65606:
		case (ElementKind2)65612:
			return;
		}
		DispatchElement(element);
	}

	/// <summary>
	/// Returns the largest id, or writer.GetPosition() when the list is empty or holds only
	/// negatives. For example, [3, 7, 5] gives 7.
	/// </summary>
	private int MaxPageId(ArrayList ids)
	{
		int num = -1;
		int i = 0;
		int count = ids.Count;
		while (i < count)
		{
			if (num < (int)ids[i])
			{
				num = (int)ids[i];
			}
			i++;
		}
		if (num >= 0)
		{
			return num;
		}
		return writer.GetPosition();
	}

	private void OnBodyElement(DocumentNode2 element)
	{
	}

	/// <summary>
	/// Only category-0 elements for which CanSerialize is true are linked. Kind 4461 is counted in
	/// slot 109, because 4461 = 17·256 + 109.
	/// </summary>
	private void PushElement(DocumentNode2 element)
	{
		if ((int)element.category == 0 && element.CanSerialize())
		{
			openElements.SetNextNode(element);
			openElements = element;
			elementCounts[(int)element.typeCode & 0xFF]++;
		}
	}

	/// <summary>
	/// Walks count−1 parents up from the top, stopping at the sentinel. A count of 1 returns the
	/// top and 3 returns its grandparent; a count of 0 never reaches zero and so returns the
	/// sentinel.
	/// </summary>
	internal DocumentNode2 ElementAt(int count)
	{
		DocumentNode2 next = openElements;
		for (count--; next.typeCode != (ElementKind2)255 && count != 0; count--)
		{
			next = next.parentNode;
		}
		return next;
	}

	public void DispatchElement(DocumentNode2 element)
	{
		// May first dispatch a synthetic 4471 container, so the container is pushed beneath this
		// element.
		EnsureContainer(element);
		PushElement(element);
		switch (element.typeCode)
		{
		case (ElementKind2)4121:
			writer.OnGroupEnd(element);
			break;
		case (ElementKind2)4157:
			try
			{
				// An exception from AddImageShape is caught and dropped, and loading continues.
				writer.AddImageShape(element, openElements);
			}
			catch (Exception)
			{
			}
			break;
		case (ElementKind2)4353:
			// Skipping stays on until EndCommand for kind 4353 turns it off.
			writer.SetSkipping(true);
			writer.LoadImageShape(element);
			break;
		case (ElementKind2)4373:
			hasTitle = true;
			writer.OnTextBlock(element);
			writer.OnShapeBegin(element);
			break;
		case (ElementKind2)4410:
			MarkPendingText(element);
			break;
		case (ElementKind2)4421:
			writer.OnShapeEnd(element);
			break;
		case (ElementKind2)4438:
			depth++;
			// Inside an open block with a nonzero last index, a nested 4438 sets pendingBreak. It
			// also clears suppression unless the writer has more, parseState.yif() holds and
			// output is already suppressed.
			if (IsBlockOpen() && writer.GetLastIndex() != 0)
			{
				bool unsuppress = true;
				if (writer.HasMore() && writer.parseState.yif() && writer.suppressed)
				{
					unsuppress = false;
				}
				if (unsuppress)
				{
					writer.SetSuppressed(false);
				}
				pendingBreak = true;
			}
			if (!inGroup && openLevel == closeLevel)
			{
				writer.OnTextBlock(element);
			}
			writer.OnShapeBegin(element);
			break;
		case (ElementKind2)4461:
			OnBodyElement(element);
			break;
		case (ElementKind2)4463:
			// A second 4463 arriving while the previous one is still open closes the earlier one
			// first.
			if (blockStarted && IsBlockOpen())
			{
				EndCommand((ElementKind2)4463);
			}
			blockStarted = true;
			// In a text block with a recorded page range, the writer returns to pageStart.
			// Otherwise the current position becomes the new pageStart.
			if (inTextBlock && pageEnd > pageStart)
			{
				writer.SetPosition(pageStart);
				pendingPage = true;
			}
			else
			{
				if (pageStart == -1 && pageEnd == -1)
				{
					pendingPage = true;
				}
				pageStart = writer.GetPosition();
			}
			if (inLink)
			{
				writer.OnPageStart(element);
			}
			else
			{
				writer.OnSheetEnd(element);
			}
			// Category 0 leaves the block open until its end element, while category 2 closes it
			// at once through EndCommand.
			if ((int)element.category == 0)
			{
				openCount++;
				blockOpen = true;
			}
			else if (element.category == (RecordKind2)2)
			{
				EndCommand((ElementKind2)4463);
			}
			pendingCount = 0;
			break;
		case (ElementKind2)4467:
			pageStart = writer.GetPosition();
			writer.OnSheetEnd(element);
			if ((int)element.category == 0)
			{
				openCount++;
				blockOpen = true;
			}
			break;
		case (ElementKind2)4470:
		{
			StringBuilder stringBuilder = new StringBuilder();
			// Collects everything up to the literal character sequence "/title>" as the title.
			reader.ReadUntilEndTag(stringBuilder, new char[7] { '/', 't', 'i', 't', 'l', 'e', '>' }, false);
			writer.SetTitle(stringBuilder);
			break;
		}
		case (ElementKind2)4453:
		{
			// Ignored unless text is pending, a block is open or depth is positive.
			if (!hasPendingText && !IsBlockOpen() && depth <= 0)
			{
				break;
			}
			writer.AdjustNesting(true);
			if (!IsBlockOpen())
			{
				writer.OnShapeBegin(element);
			}
			string style = element.zbm;
			if (style == null)
			{
				break;
			}
			if (style.Contains(StringTable.GetString2(-231469541)))
			{
				preserveWhitespace = true;
			}
			// Outside a group and any open block, a positive depth stops here, so inLink is not
			// set.
			if (!inGroup && !IsBlockOpen() && depth > 0)
			{
				break;
			}
			inLink = true;
			if (style.IndexOf(StringTable.GetString2(-231469342)) > -1)
			{
				writer.OnStringShape(element, GetBaseDirectory());
			}
			break;
		}
		}
	}

	/// <summary>
	/// Unlinks the node by pointing its parent's nextNode past it and fixing the next node's
	/// parent. If the node was the top, the top moves to its parent.
	/// </summary>
	private void RemoveElement(DocumentNode2 element)
	{
		DocumentNode2 parent = element.parentNode;
		DocumentNode2 next = element.nextNode;
		parent.nextNode = next;
		if (next != null)
		{
			next.parentNode = parent;
		}
		if (element == openElements)
		{
			openElements = parent;
		}
	}

	/// <summary>
	/// Kind 0 is ignored. A matching top is removed. If only the top's parent matches, the top is
	/// ended through EndCommand and the parent removed; a mismatch two or more levels deep changes
	/// nothing.
	/// </summary>
	private void PopElement(ElementKind2 kind)
	{
		if ((int)kind == 0)
		{
			return;
		}
		DocumentNode2 node = openElements;
		if (node.typeCode == kind)
		{
			RemoveElement(node);
			return;
		}
		if (node.typeCode != (ElementKind2)255)
		{
			DocumentNode2 parent = node.parentNode;
			if (parent.typeCode == kind)
			{
				EndCommand(node.typeCode);
				RemoveElement(parent);
			}
		}
	}

	private void EnsureContainer(DocumentNode2 element)
	{
		switch (element.typeCode)
		{
		case (ElementKind2)4463:
		case (ElementKind2)4467:
			break;
		default:
			return;
		}
		// The container is added only for kinds 4463 and 4467, inside a group, outside a text
		// block, and when the top is not already a 4471.
		if (inTextBlock || openElements.typeCode == (ElementKind2)4471 || !InGroup())
		{
			return;
		}
		ElementKind2 kind = (ElementKind2)4471;
		string name = StringTable.GetString2(-231469585);
		DocumentNode2 container = new DocumentNode2((RecordKind2)0, kind, name);
		DispatchElement(container);
	}

	public void EndCommand(ElementKind2 kind)
	{
		// The chain is popped before the kind-specific work, so handlers see the parent as the
		// top.
		PopElement(kind);
		lastClosedKind = kind;
		switch (kind)
		{
		case (ElementKind2)4353:
			writer.OnTextBreak();
			writer.SetSkipping(false);
			break;
		case (ElementKind2)4362:
		case (ElementKind2)4455:
			headerWritten = false;
			break;
		case (ElementKind2)4369:
			writer.CommitPending();
			break;
		case (ElementKind2)4373:
			if (!hasTitle)
			{
				break;
			}
			hasTitle = false;
			// When writer.parseState.yia() returns true, the position steps back one instead of
			// committing.
			if (writer.parseState.yia())
			{
				VisioImporter importer = writer;
				importer.SetPosition(importer.GetPosition() - 1);
				break;
			}
			writer.CommitPending();
			break;
		case (ElementKind2)4386:
			if (groupDepth == 0 && !NeedsRefresh())
			{
				break;
			}
			// groupIndex is capped at groupDepth: with groupDepth 2 and index 2 it goes to 3 and
			// back to 2. Nothing happens when groupDepth is 0 and no refresh is needed.
			groupIndex++;
			if (groupIndex > groupDepth)
			{
				groupIndex--;
			}
			needsRefresh = false;
			break;
		case (ElementKind2)4391:
			writer.OnTextEnd();
			footerWritten = false;
			break;
		case (ElementKind2)4396:
			inSection = false;
			break;
		case (ElementKind2)4401:
		case (ElementKind2)4402:
		case (ElementKind2)4403:
		case (ElementKind2)4404:
		case (ElementKind2)4405:
		case (ElementKind2)4406:
			if (inMaster)
			{
				inMaster = false;
			}
			break;
		case (ElementKind2)4434:
			inLayer = false;
			break;
		case (ElementKind2)4438:
			if (pendingBreak && depth <= 1)
			{
				pendingBreak = false;
			}
			// depth never drops below 0, even when end elements outnumber start elements.
			if (depth > 0)
			{
				depth--;
			}
			break;
		case (ElementKind2)4453:
			// With nesting at 0 or below and a positive depth, the link state is left as it is.
			if (writer.nestingLevel <= 0 && depth > 0)
			{
				break;
			}
			writer.AdjustNesting(false);
			inLink = false;
			writer.OnGroupStart();
			break;
		case (ElementKind2)4463:
		case (ElementKind2)4467:
			openCount--;
			blockOpen = false;
			blockStarted = false;
			finalised = false;
			writer.ResetFlags();
			if (!inLink)
			{
				writer.CommitPending();
				writer.SetBusy(false);
				writer.ApplyPendingOffset();
				writer.SetFontWeight(0);
				writer.SetDirty(false);
			}
			else
			{
				writer.OnPageEnd();
			}
			// Each closed block's end position is kept so the enclosing 4471 can move past the
			// furthest page.
			pageEnd = writer.GetPosition();
			pageIds.Add(pageEnd);
			break;
		case (ElementKind2)4471:
			inParagraph = false;
			if (inLink)
			{
				writer.OnSheetStart();
			}
			writer.ResetStyleAndUpdateMax();
			// Moves the writer to the largest recorded page end, or keeps its current position if
			// none was recorded, then clears the list for the next container.
			writer.SetPosition(MaxPageId(pageIds));
			pageIds.Clear();
			inTextBlock = false;
			break;
		case (ElementKind2)4475:
			inStyle = false;
			break;
		}
	}

	public void ProcessTarget(string content, DocumentNode2 element)
	{
		// Trimmed text, with all regex matches removed, is routed by its prefix. Two prefixes lead
		// to style parsing, which only happens if the text contains the second prefix, and to
		// ProcessText unless skipExternalLinks is set. Two further prefixes go to
		// CustomPropertyLoader's legacy or current parser. Text containing another marker goes to
		// ShapeFormulaLoader; anything else goes to ProcessText.
		string text = content.Trim();
		Regex regex = new Regex(StringTable.GetString2(-231469600));
		text = regex.Replace(text, string.Empty);
		if (text.StartsWith(StringTable.GetString2(-231429005)) || text.StartsWith(StringTable.GetString2(-231469617)))
		{
			if (-1 != text.IndexOf(StringTable.GetString2(-231469617)))
			{
				ParseStyleText(text);
			}
			if (!skipExternalLinks)
			{
				ProcessText(text, element);
			}
		}
		else if (text.StartsWith(StringTable.GetString2(-231469629)))
		{
			new CustomPropertyLoader(this, writer).ParseSectionLegacy(text);
		}
		else if (text.StartsWith(StringTable.GetString2(-231469656)))
		{
			new CustomPropertyLoader(this, writer).ParseSection(text);
		}
		else if (text.IndexOf(StringTable.GetString2(-231469642)) != -1)
		{
			new ShapeFormulaLoader(this, writer).ApplyFormula(text);
		}
		else
		{
			ProcessText(text, element);
		}
	}

	private void ParseStyleText(string str)
	{
		if (!(str == StringTable.GetString2(-231469686)) && !(str == StringTable.GetString2(-231469693)) && !str.StartsWith(StringTable.GetString2(-231469676)))
		{
			StyleSheetParser parser = new StyleSheetParser();
			parser.Open(str);
			ArrayList arrayList = parser.Parse();
			if (arrayList.Count > 0)
			{
				ApplyStyles(arrayList);
			}
		}
	}

	private void ApplyStyles(ArrayList rules)
	{
	}

	public void LoadStreamItems(Stream s, DocumentNode2 element)
	{
		StyleSheetParser parser = new StyleSheetParser();
		parser.Open(s, options.GetEncoding());
		ArrayList arrayList = parser.Parse();
		if (arrayList.Count > 0)
		{
			ApplyStyles(arrayList, element);
		}
	}

	public void ProcessText(string str, DocumentNode2 element)
	{
		// Text equal to either of two fixed strings, or starting with a third, is not parsed.
		// Rules are applied only when parsing yields at least one.
		if (!(str == StringTable.GetString2(-231469686)) && !(str == StringTable.GetString2(-231469693)) && !str.StartsWith(StringTable.GetString2(-231469676)))
		{
			StyleSheetParser parser = new StyleSheetParser();
			parser.Open(str);
			ArrayList arrayList = parser.Parse();
			if (arrayList.Count > 0)
			{
				ApplyStyles(arrayList, element);
			}
		}
	}

	private void ApplyStyles(ArrayList rules, DocumentNode2 element)
	{
	}

	/// <summary>
	/// Priority is overrideDirectory, then baseDirectory, then a value derived from sourcePath. For
	/// "a/b/c.vdx" the result is "a/b" plus the slash suffix string. A path with no separator keeps
	/// all its characters before the suffix. The result is null only when all three are null.
	/// </summary>
	public string GetBaseDirectory()
	{
		string result = null;
		if (overrideDirectory == null)
		{
			if (baseDirectory == null)
			{
				if (sourcePath == null)
				{
					return null;
				}
				// A backslash anywhere in the path wins over forward slashes and uses a different
				// suffix string.
				if (sourcePath.LastIndexOf('\\') == -1)
				{
					int num = sourcePath.LastIndexOf('/');
					result = ((num == -1) ? (sourcePath + StringTable.GetString2(-231419428)) : (sourcePath.Substring(0, num) + StringTable.GetString2(-231419428)));
				}
				else
				{
					result = sourcePath.Substring(0, sourcePath.LastIndexOf('\\')) + StringTable.GetString2(-231469155);
				}
			}
			else
			{
				result = baseDirectory;
			}
		}
		else
		{
			result = overrideDirectory;
		}
		return result;
	}

	public string GetSourcePath()
	{
		return sourcePath;
	}

	private void MarkPendingText(DocumentNode2 element)
	{
		hasPendingText = true;
		element.GetAttribute(StringTable.GetString2(-231469974));
	}

	internal void QueueResource(string str, DocumentNode2 element)
	{
		if (writtenTargets == null)
		{
			writtenTargets = new Hashtable();
		}
		// Only the first request for a given string does any work; later ones return here.
		if (writtenTargets[str] == null)
		{
			writtenTargets[str] = true;
		}
		else
		{
			return;
		}
		string text = string.Empty;
		if (str.StartsWith(StringTable.GetString2(-231467852)))
		{
			text = PathUtil.iht(str);
		}
		else if (str.ToLower().StartsWith(StringTable.GetString2(-231469080)) || str.ToLower().StartsWith(StringTable.GetString2(-231469058)))
		{
			text = str;
		}
		else if (currentFile != null)
		{
			text = Path.GetDirectoryName(currentFile) + StringTable.GetString2(-231419428) + PathUtil.iht(str);
		}
		else
		{
			if (sourcePath != null)
			{
				text = Path.GetDirectoryName(sourcePath) + StringTable.GetString2(-231419428) + PathUtil.iht(str);
			}
			if (baseDirectory != null)
			{
				text = baseDirectory + StringTable.GetString2(-231419428) + PathUtil.iht(str);
			}
		}
		if (writtenTargets[text] == null)
		{
			writtenTargets[str] = DateConstants2.BoxedTrue;
			writtenTargets[text] = DateConstants2.BoxedTrue;
			StreamProviderOptions streamProviderOptions = new StreamProviderOptions();
			streamProviderOptions.aftt = str;
			streamProviderOptions.aftu = text;
		}
	}

	internal IStreamProvider GetStreamProvider()
	{
		return options.GetStreamProvider();
	}

	internal bool InGroup()
	{
		return inGroup;
	}

	internal void FinishWriter()
	{
		writer.OnFinish();
	}

	internal bool HasStreams()
	{
		foreach (Stream stream in streamsByPart.Values)
		{
			if (stream != null)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Each key must contain the backspace separator, or array[1] throws. currentFile is set around
	/// each load so that QueueResource resolves relative paths against that file's folder.
	/// </summary>
	public void FlushStreams(Diagram diagram, Encoding encoding)
	{
		IDictionaryEnumerator enumerator = streamsByPart.GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				string key = (string)enumerator.Key;
				string[] array = key.Split('\b');
				string pageName = array[0];
				string fileName = array[1];
				writer.SetCurrentPage(writer.GetPages().GetPage(pageName));
				Stream stream = (Stream)enumerator.Value;
				currentFile = fileName;
				LoadPackage(fileName, stream, (string)enumerator.Key);
				stream.Close();
				currentFile = null;
			}
		}
		finally
		{
			// Closes every stream still in the table, including ones already closed or left open
			// when an earlier load threw.
			foreach (Stream remaining in streamsByPart.Values)
			{
				if (remaining != null)
				{
					remaining.Close();
				}
			}
		}
	}

	/// <summary>
	/// Clears both links on every node from the top down to the sentinel. openElements still points
	/// at the old top until InitialiseState replaces it.
	/// </summary>
	private void ReleaseElements()
	{
		DocumentNode2 next;
		for (DocumentNode2 node = openElements; node != null; node = next)
		{
			next = node.parentNode;
			node.parentNode = null;
			node.nextNode = null;
		}
	}
}
