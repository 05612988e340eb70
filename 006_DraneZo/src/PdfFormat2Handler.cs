/*
 * Checks a loaded PDF document against the PdfFormat.PDF_UA_1 rules and, where CanModify() allows,
 * repairs what it can in place. RequiresContentPass drives the run. It resets converter state,
 * then runs one check group after another. Each group opens a report element, queues errors,
 * warnings and notices in the shared messages buffer, writes them out with FlushMessages and
 * closes the element. The document wrapper, role map and page-number lookup are built lazily on
 * first use and shared by all groups. The font group collects every font used by text, classifies
 * it, swaps in substitute fonts where needed, then checks and repairs encodings, character sets
 * and Unicode mappings font by font.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Forms;
using DraneZo.Text;

/// <summary>
/// Checks report through AddError, AddWarning and AddNotice rather than writing to the report
/// directly, so entries are grouped under the report element of the group that is currently
/// running.
/// </summary>
internal sealed class PdfFormat2Handler : PdfConverter2
{
	/// <summary>
	/// Optional. When it is null, CheckTaggedContent skips auto-tagging and only inspects the tags
	/// already in the document.
	/// </summary>
	private readonly IAutoTagger autoTagger;

	/// <summary>
	/// Created on the first GetDocumentState call and reused by every check, so all checks see the
	/// same page list and structure resources.
	/// </summary>
	private DocumentWrapper documentState;

	/// <summary>
	/// Filled from the structure resources' Properties(), or left empty when the document has none.
	/// Tags on page content are resolved through it before they are compared with element types.
	/// </summary>
	private DefaultValueDictionary<string, string> roleMap;

	/// <summary>
	/// Maps a page object's id to its page number. GetPageNumbersById fills it once.
	/// </summary>
	private Dictionary<int, int> pageNumbers;

	/// <summary>
	/// Created on demand by WrappedFontRepairer and kept on the handler, so later repairs reuse the
	/// same locator.
	/// </summary>
	private IResourceLocator cmapLocator;

	/// <summary>
	/// Every Add* method writes to this buffer and FlushMessages drains it. It is also handed to
	/// TextHandler and the font routines, so their entries end up in the current report section.
	/// </summary>
	private FontNameRewriter messages = new FontNameRewriter();

	/// <summary>
	/// Keyed by the original font's object id. Each vertical font is replaced once, and the same
	/// replacement is applied to every later segment that uses it.
	/// </summary>
	private Dictionary<int, IFontHost> replacedFonts = new Dictionary<int, IFontHost>();

	public PdfFormat2Handler(IAutoTagger a)
	{
		autoTagger = a;
	}

	/// <summary>
	/// Wraps SourceDocument on first call; later calls return the same wrapper.
	/// </summary>
	protected DocumentWrapper GetDocumentState()
	{
		if (documentState == null)
		{
			documentState = new DocumentWrapper(SourceDocument);
		}
		return documentState;
	}

	/// <summary>
	/// Null resources give an empty dictionary, so callers can iterate or resolve against it
	/// without a null check. The result is cached even when it is empty.
	/// </summary>
	protected DefaultValueDictionary<string, string> GetRoleMap()
	{
		if (roleMap == null)
		{
			if (GetDocumentState().GetResources() != null)
			{
				roleMap = GetDocumentState().GetResources().Properties();
			}
			else
			{
				roleMap = new DefaultValueDictionary<string, string>();
			}
		}
		return roleMap;
	}

	/// <summary>
	/// Built from all pages on first use. If two pages shared an object id, the later page's number
	/// would be kept.
	/// </summary>
	private Dictionary<int, int> GetPageNumbersById()
	{
		if (pageNumbers == null)
		{
			pageNumbers = new Dictionary<int, int>(SourceDocument.Pages.Count);
			foreach (Page page in SourceDocument.Pages.GetAllPages())
			{
				// Example: a page whose raw object id is 42 and whose number is 3 gives
				// pageNumbers[42] = 3.
				pageNumbers[page.rawPage.GetObjectId()] = page.Number;
			}
		}
		return pageNumbers;
	}

	/// <summary>
	/// Only PdfFormat.PDF_UA_1 has a name. Any other value throws, and that also makes
	/// GetVersionName and UpdatePdfUaIdentifier throw for it.
	/// </summary>
	internal static string GetFormatName(PdfFormat a)
	{
		if (a == PdfFormat.PDF_UA_1)
		{
			return StringDecoder2.GetString(1580726572);
		}
		throw new Exception(string.Format(StringDecoder2.GetString(1581138414), a));
	}

	/// <summary>
	/// Returns -1 when the node has no first selection or when its object id is not a known page.
	/// </summary>
	private int GetPageNumber(ITreeNode a)
	{
		IChannelState selection = a.GetFirstSelection();
		if (selection == null || !GetPageNumbersById().ContainsKey(selection.GetObjectId()))
		{
			return -1;
		}
		return GetPageNumbersById()[selection.GetObjectId()];
	}

	/// <summary>
	/// The three Add* helpers differ only in the category string passed first. Call sites pass, in
	/// order, a section string, an object id, a page number, the message text and a flag telling
	/// whether this handler can repair the finding.
	/// </summary>
	private void AddError(string a, int b, int c, string d, bool e)
	{
		messages.AddEntry(StringDecoder2.GetString(1580487510), a, b, c, d, e);
	}

	private void AddWarning(string a, int b, int c, string d, bool e)
	{
		messages.AddEntry(StringDecoder2.GetString(1580487530), a, b, c, d, e);
	}

	private void AddNotice(string a, int b, int c, string d, bool e)
	{
		messages.AddEntry(StringDecoder2.GetString(1581103771), a, b, c, d, e);
	}

	/// <summary>
	/// Writes each buffered entry to the report and then clears the buffer. Calling it once per
	/// section keeps entries from running into the next section.
	/// </summary>
	private void FlushMessages()
	{
		foreach (string item in messages.Entries.Keys)
		{
			RecordDescriptor2 entry = messages.Entries[item];
			// The -1 that callers pass for "no object" or "no page" becomes an empty string in the
			// report.
			string b = ((entry.Line < 0) ? string.Empty : entry.Line.ToString());
			string text = ((entry.Column < 0) ? string.Empty : entry.Column.ToString());
			string text2 = entry.Path;
			string details = entry.Details;
			// Details of the form "path|text" override the last report argument with the part
			// before the bar. With more than one bar, only the first two parts are used. Example:
			// "A|B" writes A there and B as the details.
			string[] array = details.Split('|');
			if (array.Length > 1)
			{
				text2 = array[0];
				details = array[1];
			}
			// entry.Path is still passed as the second argument; the split part only replaces the
			// last one.
			WriteReportEntry(entry.Title, entry.Path, b, text, details, entry.IsValid, text2);
		}
		messages.Entries.Clear();
	}

	/// <summary>
	/// Must run before any font work, because it replaces PageItems, Context and TextHandler with
	/// fresh instances.
	/// </summary>
	private void InitializeState()
	{
		InitializeConverter();
	}

	/// <summary>
	/// A minimal check runs only the mark-info and metadata checks. The full check adds the
	/// tagged-content, structure-tree, role-map, notice and annotation-tagging checks, and skips
	/// metadata when SkipsMetadataUpdate is set.
	/// </summary>
	private void CheckDocument()
	{
		ReportWriter.WriteStartElement(StringDecoder2.GetString(1581103779));
		if (SourceDocument.IsMinimalCheck())
		{
			CheckMarkInfo();
			CheckMetadata();
		}
		else
		{
			CheckMarkInfo();
			CheckTaggedContent();
			CheckStructureTree();
			CheckRoleMap();
			AddGeneralNotice();
			CheckAnnotationsTagging();
			if (!SourceDocument.SkipsMetadataUpdate())
			{
				CheckMetadata();
			}
		}
		// Flushing before WriteEndElement keeps this group's entries inside its report element.
		FlushMessages();
		ReportWriter.WriteEndElement();
	}

	/// <summary>
	/// Two independent tests of the XMP metadata can each embed new metadata and add the same
	/// error. If both fail, EmbedXmpMetadata runs twice and the error is added twice.
	/// </summary>
	private void CheckMetadata()
	{
		if (Catalog.GetRootObject().GetLayout() == null)
		{
			if (CanModify())
			{
				XmpMetadataHelper.EmbedXmpMetadata(Catalog, TargetFormat);
			}
			AddError(StringDecoder2.GetString(1581103793), -1, -1, StringDecoder2.GetString(1581090123), true);
		}
		if (Catalog.GetRootObject().GetXmpMetadata().GetSchemaCount() == 0)
		{
			if (CanModify())
			{
				XmpMetadataHelper.EmbedXmpMetadata(Catalog, TargetFormat);
			}
			AddError(StringDecoder2.GetString(1581103793), -1, -1, StringDecoder2.GetString(1581090123), true);
		}
		// A non-empty value ends the check. Only a missing or empty value leads on to writing a
		// title.
		string text = XmpMetadataHelper.ReadXmpValue(Catalog.GetRootObject().GetXmpMetadata(), StringDecoder2.GetString(1580465516));
		if (!string.IsNullOrEmpty(text))
		{
			return;
		}
		bool fixable = true;
		// The title comes from a file specification built over the catalog and may be null. Before
		// writing, null is replaced by an empty string so WriteXmpElement never gets null.
		string text2 = PdfObjectFactory.CreateFileSpecification(Catalog).GetTitle();
		if (CanModify())
		{
			text2 = text2 ?? string.Empty;
			XmpMetadataHelper.WriteXmpElement(text2, SourceDocument, Catalog);
		}
		// text is null or empty here. Empty (entry present but blank) gives a warning; null (no
		// entry) gives an error. Both are marked repairable.
		if (text != null)
		{
			AddWarning(StringDecoder2.GetString(1581103793), -1, -1, StringDecoder2.GetString(1581090168), fixable);
		}
		else
		{
			AddError(StringDecoder2.GetString(1581103793), -1, -1, StringDecoder2.GetString(1581090080), fixable);
		}
	}

	/// <summary>
	/// Checks three flags spread over two catalog dictionaries. Each missing or wrong value is
	/// reported and, when CanModify(), set to the required value.
	/// </summary>
	private void CheckMarkInfo()
	{
		INamedValueMap map = Catalog.GetRootObject().GetDictionary();
		if (!map.ContainsKey(StringDecoder2.GetString(1580230404)))
		{
			AddWarning(StringDecoder2.GetString(1581103793), -1, -1, StringDecoder2.GetString(1581090281), true);
			// When the dictionary is missing and the document cannot be changed, markInfo stays
			// null below, so the flag test also reports an error.
			if (CanModify())
			{
				map.SetChild(StringDecoder2.GetString(1580230404), new DictionaryNode((DocumentContext)SourceDocument.rawDocument.GetRootObject()));
			}
		}
		// Read again after the possible SetChild, so a freshly created dictionary is the one used.
		INamedValueMap markInfo = ((map[StringDecoder2.GetString(1580230404)] != null) ? map[StringDecoder2.GetString(1580230404)].GetDictionary() : null);
		bool flag = false;
		if (markInfo != null && markInfo[StringDecoder2.GetString(1581157915)] != null)
		{
			flag = markInfo[StringDecoder2.GetString(1581157915)].GetFwk().GetFlag();
		}
		if (!flag)
		{
			AddError(StringDecoder2.GetString(1581103793), -1, -1, StringDecoder2.GetString(1581090194), true);
			if (CanModify())
			{
				markInfo.SetChild(StringDecoder2.GetString(1581157915), new PdfBoolean(true));
			}
		}
		// A missing second dictionary is not reported by itself. It is only created, and only when
		// the document can be changed.
		if (!map.ContainsKey(StringDecoder2.GetString(1581158179)) && CanModify())
		{
			map.SetChild(StringDecoder2.GetString(1581158179), new DictionaryNode((DocumentContext)SourceDocument.rawDocument.GetRootObject()));
		}
		INamedValueMap map2 = ((map[StringDecoder2.GetString(1581158179)] != null) ? map[StringDecoder2.GetString(1581158179)].GetDictionary() : null);
		bool flag2 = false;
		if (map2 != null && map2[StringDecoder2.GetString(1581156671)] != null)
		{
			flag2 = map2[StringDecoder2.GetString(1581156671)].GetFwk().GetFlag();
		}
		// This flag must be false: true is reported and then reset to false.
		if (flag2)
		{
			AddError(StringDecoder2.GetString(1581103793), -1, -1, StringDecoder2.GetString(1581089883), true);
			if (CanModify())
			{
				map2.SetChild(StringDecoder2.GetString(1581156671), new PdfBoolean(false));
			}
		}
		bool flag3 = false;
		if (map2 != null && map2[StringDecoder2.GetString(1581218088)] != null)
		{
			flag3 = map2[StringDecoder2.GetString(1581218088)].GetFwk().GetFlag();
		}
		// This flag must be true: a missing or false value is reported and then set to true.
		if (!flag3)
		{
			AddError(StringDecoder2.GetString(1581103793), -1, -1, StringDecoder2.GetString(1581089807), true);
			if (CanModify())
			{
				map2.SetChild(StringDecoder2.GetString(1581218088), new PdfBoolean(true));
			}
		}
	}

	/// <summary>
	/// Auto-tagging and the two save steps run before the page scan, so the scan sees the new tags.
	/// </summary>
	private void CheckTaggedContent()
	{
		if (autoTagger != null)
		{
			autoTagger.Apply(SourceDocument, ConversionOptions.AutoTaggingSettings);
			SourceDocument.TaggedContent.PreSave();
			SourceDocument.TaggedContent.Save();
		}
		// One page list is fetched here and reused by all three passes below.
		List<PageBase> pages = GetDocumentState().GetPages();
		foreach (PageBase item in pages)
		{
			// Covers nested form content. The loop below then looks only at the page's own
			// operators.
			CheckUntaggedOperators(item);
			foreach (IContentOperator item2 in item.GetChildren())
			{
				// A closed operator with neither a tagged nor an artifact ancestor is untagged.
				// Each such operator gets its own error.
				if (item2.IsClosed() && item2.FindAncestor(INodeFilter2.Tagged) == null && item2.FindAncestor(INodeFilter2.Artifact) == null)
				{
					AddError(StringDecoder2.GetString(1581103793), -1, item.GetPage().Number, string.Format(StringDecoder2.GetString(1581089844), item2.GetDescription()), false);
				}
			}
			// Structure elements reached through tagged content and those reached through page
			// annotations both go through CheckAnnotationReference.
			foreach (Annotation2 item3 in ((INodeContainer)item).GetItems(INodeFilter2.Tagged))
			{
				CheckAnnotationReference(item3.SingleValue(), item.GetPage().Number);
			}
			foreach (Annotation annotation in item.GetPage().Annotations)
			{
				CheckAnnotationReference(FindAnnotationElement(annotation), item.GetPage().Number);
			}
		}
		// Artifact content nested inside tagged content is reported at most once per page, because
		// of the break.
		foreach (PageBase item4 in pages)
		{
			foreach (Annotation2 item5 in ((INodeContainer)item4).GetItems(INodeFilter2.Artifact))
			{
				if (item5.FindAncestor(INodeFilter2.Tagged) != null)
				{
					AddError(StringDecoder2.GetString(1581103793), -1, item4.GetPage().Number, StringDecoder2.GetString(1581090030), false);
					break;
				}
			}
		}
		// The mirror of the previous pass: tagged content inside an artifact, again at most one
		// error per page.
		foreach (PageBase item6 in pages)
		{
			foreach (Annotation2 item7 in ((INodeContainer)item6).GetItems(INodeFilter2.Tagged))
			{
				if (item7.FindAncestor(INodeFilter2.Artifact) != null)
				{
					AddError(StringDecoder2.GetString(1581103793), -1, item6.GetPage().Number, StringDecoder2.GetString(1581089967), false);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Recurses into every form host. Within one container, the first closed operator is reported
	/// and that container's scan stops, so each container adds at most one error.
	/// </summary>
	private void CheckUntaggedOperators(INodeContainer a)
	{
		foreach (IMaskable item in a.GetChildren3())
		{
			if (item is IPdfFormHost)
			{
				CheckUntaggedOperators(item as INodeContainer);
				continue;
			}
			if (item is IContentOperator)
			{
				IContentOperator op = item as IContentOperator;
				if (op.IsClosed())
				{
					AddError(StringDecoder2.GetString(1581103793), -1, op.GetPage().Number, string.Format(StringDecoder2.GetString(1581089844), op.GetDescription()), false);
					return;
				}
			}
		}
	}

	/// <summary>
	/// Only an ObjectReferenceElement with a non-null target produces a warning. Any other element,
	/// including null, is ignored.
	/// </summary>
	private void CheckAnnotationReference(IDocumentInfo a, int b)
	{
		if (!(a is ObjectReferenceElement))
		{
			return;
		}
		IChannelState target = (a as PlaceholderElement2).GetValue().GetWav();
		if (target != null)
		{
			AddWarning(StringDecoder2.GetString(1581103793), target.GetObjectId(), b, string.Format(StringDecoder2.GetString(1581090665), a.Title()), false);
		}
	}

	/// <summary>
	/// Without structure resources, only a warning is added and every later part of this check is
	/// skipped.
	/// </summary>
	private void CheckStructureTree()
	{
		IContentSource source = GetDocumentState().GetResources();
		if (source == null)
		{
			AddWarning(StringDecoder2.GetString(1581103793), -1, -1, StringDecoder2.GetString(1581090620), false);
			return;
		}
		List<IDocumentInfo> val = new List<IDocumentInfo>();
		List<int> targetIds = new List<int>();
		// Collects the direct children of the structure root that have a target, together with
		// their target ids, for the checks below.
		foreach (ITreeNode item in source.GetChildNodes())
		{
			IDocumentInfo element = item as IDocumentInfo;
			if (element == null)
			{
				continue;
			}
			if (element.GetValue().GetWav() != null)
			{
				val.Add(element);
				targetIds.Add(element.GetValue().GetWav().GetObjectId());
			}
		}
		foreach (IDocumentInfo item2 in val)
		{
			// The finding is repairable only when there is exactly one such child. For example,
			// two top-level children are reported but left unchanged.
			bool flag = val.Count == 1;
			if (item2.Author() != StringDecoder2.GetString(1580460022))
			{
				AddWarning(StringDecoder2.GetString(1581103793), -1, -1, string.Format(StringDecoder2.GetString(1581090779), item2.Author()), flag);
			}
			// The key is written whenever there is a single top-level child and CanModify(), even
			// if the type already matched.
			if (CanModify() && flag)
			{
				item2.GetOwnerDocument().AddChild(StringDecoder2.GetString(1580566002), new PathReference(StringDecoder2.GetString(1580460022)));
			}
		}
		// An element of the expected type whose target is missing, or is not among the collected
		// top-level targets, gives one warning. The break stops after the first.
		foreach (IDocumentInfo item3 in source.Elements())
		{
			if (item3.GetValue().GetWav() == null || !targetIds.Contains(item3.GetValue().GetWav().GetObjectId()))
			{
				if (item3.Author() == StringDecoder2.GetString(1580460022))
				{
					AddWarning(StringDecoder2.GetString(1581103793), -1, -1, StringDecoder2.GetString(1581090716), false);
					break;
				}
			}
		}
		foreach (PageBase item5 in GetDocumentState().GetPages())
		{
			int num3 = item5.GetPage().Number;
			foreach (Annotation2 item6 in ((INodeContainer)item5).GetItems(INodeFilter2.Tagged))
			{
				if (item6.SingleValue() == null)
				{
					continue;
				}
				// The content's tag is resolved through the role map first, so a custom tag mapped
				// to a standard one is compared as the standard one.
				string text = TokenPredicates.ResolveAlias(item6.GetTag(), GetRoleMap());
				string a = item6.SingleValue().Author();
				// A mismatch between tag and element type is reported only when the element has
				// exactly one child node.
				if (a != null && text != null && !TokenPredicates.IsCompatible(a, text) && item6.SingleValue().GetChildNodes().Count == 1)
				{
					IChannelState target = item6.SingleValue().GetValue().GetWav();
					AddWarning(StringDecoder2.GetString(1581103793), (target != null) ? target.GetObjectId() : (-1), num3, string.Format(StringDecoder2.GetString(1581090387), a), false);
				}
				// Only elements of four particular types go on to the grouping-ancestor test; all
				// others move to the next item.
				if (item6.SingleValue().Author() != StringDecoder2.GetString(1580727584) && item6.SingleValue().Author() != StringDecoder2.GetString(1580678151) && item6.SingleValue().Author() != StringDecoder2.GetString(1581166424) && item6.SingleValue().Author() != StringDecoder2.GetString(1580487005))
				{
					continue;
				}
				if (FindGroupingAncestor(item6.SingleValue()) == null && a != null)
				{
					IChannelState target2 = item6.SingleValue().GetValue().GetWav();
					AddWarning(StringDecoder2.GetString(1581103793), (target2 != null) ? target2.GetObjectId() : (-1), num3, string.Format(StringDecoder2.GetString(1581090387), a), false);
				}
			}
		}
		// For each page object, keyed by the first selection's id, this holds the numeric values
		// read from element dictionaries. A value seen twice for the same page object is an error.
		Dictionary<int, HashSet<int>> dictionary = new Dictionary<int, HashSet<int>>();
		foreach (IDocumentInfo item7 in source.Elements())
		{
			int num4 = (item7.GetFirstSelection() != null) ? item7.GetFirstSelection().GetObjectId() : (-1);
			int num5 = -1;
			INamedValueMap map = item7.GetOwnerDocument();
			if (map.ContainsKey(StringDecoder2.GetString(1580565954)) && map[StringDecoder2.GetString(1580565954)] is INumericValue)
			{
				// Unreadable values fall back to -1 and are skipped like missing ones. Example:
				// two elements on page object 17 that both hold 0 give one error; values 0 and 1
				// give none.
				num5 = ExpressionHelper.ToInt32OrDefault(map[StringDecoder2.GetString(1580565954)], -1);
			}
			if (num4 == -1 || num5 == -1)
			{
				continue;
			}
			if (dictionary.ContainsKey(num4))
			{
				if (!dictionary[num4].Add(num5))
				{
					AddError(StringDecoder2.GetString(1581090347), num4, GetPageNumber(item7), StringDecoder2.GetString(1581090365), false);
				}
			}
			else
			{
				dictionary.Add(num4, new HashSet<int> { num5 });
			}
		}
	}

	/// <summary>
	/// Walks up the parents and returns the first one that is not a structure element (returned as
	/// null), has the Grouping root, or has one particular type. A non-null result means such an
	/// ancestor exists.
	/// </summary>
	private IDocumentInfo FindGroupingAncestor(IDocumentInfo a)
	{
		IDocumentInfo parent = a.GetParent() as IDocumentInfo;
		if (parent == null || parent.GetRoot() == NodeHandle.Grouping || parent.Author() == StringDecoder2.GetString(1581090530))
		{
			return parent;
		}
		return FindGroupingAncestor(parent);
	}

	/// <summary>
	/// Both loops stop at the first problem, so this adds at most one role-map error and one
	/// empty-type error.
	/// </summary>
	private void CheckRoleMap()
	{
		IContentSource source = GetDocumentState().GetResources();
		if (source == null)
		{
			return;
		}
		foreach (KeyValuePair<string, string> item in GetRoleMap())
		{
			// A role-map key accepted by IsStopToken is reported together with its mapped value.
			if (TokenPredicates.IsStopToken(item.Key))
			{
				AddError(StringDecoder2.GetString(1581103793), -1, -1, string.Format(StringDecoder2.GetString(1581090551), item.Key, item.Value), false);
				break;
			}
		}
		foreach (IDocumentInfo item2 in source.Elements())
		{
			if (string.IsNullOrEmpty(item2.Author()))
			{
				AddError(StringDecoder2.GetString(1581103793), -1, -1, string.Format(StringDecoder2.GetString(1581089100), item2.Title()), false);
				break;
			}
		}
	}

	/// <summary>
	/// Adds one fixed notice on every full document check.
	/// </summary>
	private void AddGeneralNotice()
	{
		AddNotice(StringDecoder2.GetString(1581103793), -1, -1, StringDecoder2.GetString(1581089244), false);
	}

	/// <summary>
	/// The first part checks structure attributes that point at objects. The second checks each
	/// page's content against the parent tree.
	/// </summary>
	private void CheckAnnotationsTagging()
	{
		if (GetDocumentState().GetResources() != null)
		{
			foreach (IVersionProvider item in GetDocumentState().GetResources().Attributes())
			{
				if (!(item is NamedResourceOperator))
				{
					continue;
				}
				NamedResourceOperator resourceOperator = item as NamedResourceOperator;
				IChannelState target = resourceOperator.GetTarget();
				if (target == null)
				{
					continue;
				}
				INamedValueMap map = target.GetDictionary();
				if (!map.ContainsKey(StringDecoder2.GetString(1580725613)))
				{
					continue;
				}
				// Reports a target whose value under one key equals a fixed string and that lacks
				// a second key. The page is -1 when the operator has no page.
				if (ExpressionHelper.ToStringOrDefault(map[StringDecoder2.GetString(1580725613)], null) == StringDecoder2.GetString(1581216303) && !map.ContainsKey(StringDecoder2.GetString(1581216574)))
				{
					AddError(StringDecoder2.GetString(1581103793), target.GetObjectId(), GetPageNumber(resourceOperator), StringDecoder2.GetString(1581089249), false);
				}
			}
		}
		foreach (PageBase item2 in GetDocumentState().GetPages())
		{
			IChannelState pageObject = item2.GetPage().rawPage.GetWav();
			INamedValueMap map2 = item2.GetPage().rawPage.GetDictionary();
			int num = ((pageObject != null) ? pageObject.GetObjectId() : (-1));
			// flag records that the page dictionary has the key linking it to the parent tree.
			// flag2 records that some content on the page carries a marked-content id.
			bool flag = map2 != null && map2.ContainsKey(StringDecoder2.GetString(1580231747));
			bool flag2 = false;
			foreach (Annotation2 item3 in ((INodeContainer)item2).GetItems())
			{
				if (item3.GetMarkedContentId().HasValue)
				{
					flag2 = true;
					break;
				}
			}
			// Marked content on a page that lacks that key is an error.
			if (!flag && flag2)
			{
				AddError(StringDecoder2.GetString(1581103793), num, item2.GetPage().Number, StringDecoder2.GetString(1581089190), false);
			}
			if (!flag)
			{
				continue;
			}
			INumericValue structParents = map2[StringDecoder2.GetString(1580231747)].GetSm();
			// A value that the parent tree does not contain is an error. When the document has no
			// structure resources, every such value is reported.
			if (structParents != null && (GetDocumentState().GetResources() == null || !GetDocumentState().GetResources().GetParentTree().ContainsKey(structParents.IntValue())))
			{
				AddError(StringDecoder2.GetString(1581103793), num, item2.GetPage().Number, StringDecoder2.GetString(1581088878), false);
			}
		}
	}

	/// <summary>
	/// Added only when structure resources exist.
	/// </summary>
	private void AddLanguageNotice()
	{
		if (GetDocumentState().GetResources() != null)
		{
			AddNotice(StringDecoder2.GetString(1581145595), -1, -1, StringDecoder2.GetString(1581088812), false);
		}
	}

	/// <summary>
	/// A valid catalog language ends the check at once, so none of the page or element checks run.
	/// </summary>
	private void CheckLanguages()
	{
		if (HasDocumentLanguage())
		{
			return;
		}
		foreach (PageBase item in GetDocumentState().GetPages())
		{
			int number = item.GetPage().Number;
			// num stays -1, so the errors below that use it carry no object id.
			int num = -1;
			foreach (IMaskable item2 in item.GetChildren3())
			{
				if (!(item2 is IContentOperator))
				{
					continue;
				}
				// Each inline operator whose symbol is not a language code gets its own error.
				if ((item2 as IContentOperator).IsInline() && LanguageCodes.LanguageCodeOrNull((item2 as IContentOperator).GetSymbol()) == null)
				{
					AddError(StringDecoder2.GetString(1581145595), num, number, StringDecoder2.GetString(1581089001), false);
				}
			}
			// Only content without its own language is examined.
			foreach (Annotation2 item3 in ((INodeContainer)item).GetItems())
			{
				if (!string.IsNullOrEmpty(item3.GetLanguage()))
				{
					continue;
				}
				// Gathers the symbols of the inline operators inside the item. s ends up holding
				// the language code of the last such symbol, or null.
				List<string> list = new List<string>();
				string s = StringDecoder2.GetString(1580696624);
				foreach (IMaskable item4 in item3.GetChildren3())
				{
					if (item4 is IContentOperator && (item4 as IContentOperator).IsInline())
					{
						string text = (item4 as IContentOperator).GetSymbol();
						string text2 = LanguageCodes.LanguageCodeOrNull(text);
						if (string.IsNullOrEmpty(text2))
						{
							s = text2;
						}
						else
						{
							s = text2;
						}
						list.Add(text);
					}
				}
				string a2 = item3.Producer();
				string a3 = item3.ModDate();
				string a4 = item3.CreationDate();
				// Reported only when all of these hold: the item and its element (if any) have
				// none of the three values, there is inline content, and the last inline symbol
				// gives no language code.
				if (a2 == null && a3 == null && a4 == null && list.Count > 0 && LanguageCodes.ExtractLanguageCode(s) == null && (item3.SingleValue() == null || (item3.SingleValue().Producer() == null && item3.SingleValue().ModDate() == null && item3.SingleValue().CreationDate() == null)))
				{
					AddError(StringDecoder2.GetString(1581145595), -1, item.GetPage().Number, StringDecoder2.GetString(1581089001), false);
				}
				// Each of the three values, when present, must be a valid language code. Each bad
				// one is a separate error.
				if (!string.IsNullOrEmpty(a2) && LanguageCodes.LanguageCodeOrNull(a2) == null)
				{
					AddError(StringDecoder2.GetString(1581145595), num, number, StringDecoder2.GetString(1581088959), false);
				}
				if (!string.IsNullOrEmpty(a3) && LanguageCodes.LanguageCodeOrNull(a3) == null)
				{
					AddError(StringDecoder2.GetString(1581145595), num, number, StringDecoder2.GetString(1581089545), false);
				}
				if (!string.IsNullOrEmpty(a4) && LanguageCodes.LanguageCodeOrNull(a4) == null)
				{
					AddError(StringDecoder2.GetString(1581145595), num, number, StringDecoder2.GetString(1581089756), false);
				}
			}
		}
		// Finally walks the structure tree from its root.
		CheckElementLanguages(GetDocumentState().GetResources());
	}

	/// <summary>
	/// Recursion stops at any element that has its own language, so that element's subtree is taken
	/// as covered. Non-element nodes have no language and are always descended into.
	/// </summary>
	private void CheckElementLanguages(IParentNode2 a)
	{
		if (a == null)
		{
			return;
		}
		string a2 = null;
		string a3 = null;
		string a4 = null;
		string a5 = null;
		// arg and arg2 stay -1, so these errors carry neither an object id nor a page number.
		int arg = -1;
		int arg2 = -1;
		if (a is IDocumentInfo element)
		{
			a2 = element.GetLanguage();
			a3 = element.Producer();
			a4 = element.ModDate();
			a5 = element.CreationDate();
		}
		if (a2 == null)
		{
			if (!string.IsNullOrEmpty(a3) && LanguageCodes.LanguageCodeOrNull(a3) == null)
			{
				AddError(StringDecoder2.GetString(1581145595), arg2, arg, StringDecoder2.GetString(1581088959), false);
			}
			if (!string.IsNullOrEmpty(a4) && LanguageCodes.LanguageCodeOrNull(a4) == null)
			{
				AddError(StringDecoder2.GetString(1581145595), arg2, arg, StringDecoder2.GetString(1581089545), false);
			}
			if (!string.IsNullOrEmpty(a5) && LanguageCodes.LanguageCodeOrNull(a5) == null)
			{
				AddError(StringDecoder2.GetString(1581145595), arg2, arg, StringDecoder2.GetString(1581089756), false);
			}
			foreach (ITreeNode item in a.GetChildNodes())
			{
				if (item is IParentNode2)
				{
					CheckElementLanguages(item as IParentNode2);
				}
			}
		}
	}

	/// <summary>
	/// True only when the catalog entry is a text value from which ExtractLanguageCode gets a code.
	/// A missing or non-text entry gives false.
	/// </summary>
	private bool HasDocumentLanguage()
	{
		INamedValueMap map = Catalog.GetRootObject().GetDictionary();
		if (map[StringDecoder2.GetString(1581149288)] is ITextCursor)
		{
			string a = (map[StringDecoder2.GetString(1581149288)] as ITextCursor).ReadToken();
			if (LanguageCodes.ExtractLanguageCode(a) != null)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same section pattern as the other groups: open the element, check, flush, close.
	/// </summary>
	private void CheckFigures()
	{
		ReportWriter.WriteStartElement(StringDecoder2.GetString(1581089708));
		CheckFigureElements();
		FlushMessages();
		ReportWriter.WriteEndElement();
	}

	/// <summary>
	/// Works in two passes: first over tagged content on the pages, then over structure elements
	/// that the first pass did not reach.
	/// </summary>
	private void CheckFigureElements()
	{
		List<int> val = new List<int>();
		foreach (PageBase item in GetDocumentState().GetPages())
		{
			int num = item.GetPage().Number;
			List<Annotation2> list = ((INodeContainer)item).GetItems(INodeFilter2.Tagged);
			for (int i = 0; i < list.Count; i++)
			{
				Annotation2 item2 = list[i];
				IDocumentInfo element = item2.SingleValue();
				string text = ((element != null) ? element.Author() : null);
				// Elements whose type IsKnownToken rejects are skipped, including elements with a
				// null type.
				if (!TokenPredicates.IsKnownToken(text))
				{
					continue;
				}
				IChannelState target = element.GetValue().GetWav();
				int id = (target != null) ? target.GetObjectId() : (-1);
				CheckFigureContent(item2, id, num);
				HasCaption(element);
				// Only two of the known types get the text checks below. Their target ids are
				// recorded so the second pass skips them.
				if (text == StringDecoder2.GetString(1581089725) || text == StringDecoder2.GetString(1581089712))
				{
					if (id != -1)
					{
						val.Add(id);
					}
					DefaultValueDictionary<string, IStreamObject> outputText = element.GetField(StringDecoder2.GetString(1581168505));
					// The element's attribute dictionary must hold one key; its absence is an
					// error.
					if (!outputText.ContainsKey(StringDecoder2.GetString(1580232462)))
					{
						AddError(StringDecoder2.GetString(1581089350), id, num, string.Format(StringDecoder2.GetString(1581089368), text), false);
					}
					// The warning needs three conditions together: the dictionary lacks another
					// key, Version() is empty, and the parent is not the tree root.
					if (!outputText.ContainsKey(StringDecoder2.GetString(1581089298)) && string.IsNullOrEmpty(element.Version()) && !(element.GetParent() is TreeRootNode))
					{
						AddWarning(StringDecoder2.GetString(1581103793), id, num, string.Format(StringDecoder2.GetString(1581090387), text), false);
					}
					string text2 = item2.Producer();
					string text3 = element.Producer();
					string text4 = item2.ModDate();
					string text5 = element.ModDate();
					// All four values being empty, on both the content and its element, is an
					// error.
					if (string.IsNullOrEmpty(text2) && string.IsNullOrEmpty(text3) && string.IsNullOrEmpty(text4) && string.IsNullOrEmpty(text5))
					{
						AddError(StringDecoder2.GetString(1581089350), id, num, string.Format(StringDecoder2.GetString(1581089314), text), false);
					}
				}
			}
		}
		// Second pass: structure elements of the same two types that had no tagged content on any
		// page.
		IContentSource source = GetDocumentState().GetResources();
		if (source == null)
		{
			return;
		}
		foreach (IDocumentInfo item3 in source.Elements())
		{
			// Structure elements without a target get -1.
			IChannelState target2 = item3.GetValue().GetWav();
			int num2 = (target2 != null) ? target2.GetObjectId() : (-1);
			// The value passed in the page-number position here is the first selection's object
			// id.
			int arg = ((item3.GetFirstSelection() != null) ? item3.GetFirstSelection().GetObjectId() : (-1));
			string text6 = ((item3 != null) ? item3.Author() : null);
			// The first pass records ids only when they are not -1, so elements without a target
			// are never filtered out here.
			if (TokenPredicates.IsKnownToken(text6) && !val.Contains(num2))
			{
				if (text6 != StringDecoder2.GetString(1581089725) && text6 != StringDecoder2.GetString(1581089712))
				{
					continue;
				}
				HasCaption(item3);
				if (!item3.GetField(StringDecoder2.GetString(1581168505)).ContainsKey(StringDecoder2.GetString(1580232462)))
				{
					AddError(StringDecoder2.GetString(1581089350), num2, arg, string.Format(StringDecoder2.GetString(1581089368), text6), false);
				}
				// Only two values are tested here, not the four used in the first pass.
				string a = item3.Producer();
				string a2 = item3.ModDate();
				if (string.IsNullOrEmpty(a) && string.IsNullOrEmpty(a2))
				{
					AddError(StringDecoder2.GetString(1581089350), num2, arg, string.Format(StringDecoder2.GetString(1581089314), text6), false);
				}
			}
		}
	}

	/// <summary>
	/// Flags content that mixes text and graphics. That is either a path-painting or deprecated
	/// operator inside a BT...ET text object, or, when there is no text object at all, inline
	/// operators together with such operators.
	/// </summary>
	private void CheckFigureContent(Annotation2 a, int b, int c)
	{
		bool flag = false;
		int num = 0;
		int num2 = 0;
		int num3 = 0;
		bool flag2 = false;
		foreach (IContentOperator item in a.GetChildren())
		{
			// num counts text objects, and flag tracks whether the scan is currently inside one.
			if (item.GetOperator() is DraneZo.Operators.BT)
			{
				flag = true;
				num++;
			}
			else if (item.GetOperator() is DraneZo.Operators.ET)
			{
				flag = false;
			}
			else if (item.IsInline())
			{
				num2++;
			}
			else if (item.IsDeprecated() || item.IsPathPainting())
			{
				num3++;
				// Inside a text object, the first such operator decides the result and the scan
				// stops.
				if (flag)
				{
					flag2 = true;
					break;
				}
			}
		}
		// Example: children [inline, path-painting] with no BT give num 0, num2 1 and num3 1, so
		// an error. [BT, ET, path-painting] gives none.
		if (num == 0 && num2 > 0 && num3 > 0)
		{
			flag2 = true;
		}
		if (flag2)
		{
			AddError(StringDecoder2.GetString(1581089350), b, c, StringDecoder2.GetString(1581089533), false);
		}
	}

	/// <summary>
	/// Looks only at direct children and returns true at the first child of one particular type.
	/// </summary>
	private bool HasCaption(IDocumentInfo a)
	{
		IDocumentInfo caption = null;
		foreach (ITreeNode item in a.GetChildNodes())
		{
			if (item is IDocumentInfo)
			{
				IDocumentInfo child = item as IDocumentInfo;
				if (child.Author() == StringDecoder2.GetString(1580717067))
				{
					caption = child;
					break;
				}
			}
		}
		if (caption == null)
		{
			return false;
		}
		return true;
	}

	private void CheckHeadings()
	{
		ReportWriter.WriteStartElement(StringDecoder2.GetString(1581092173));
		CheckHeadingElements();
		FlushMessages();
		ReportWriter.WriteEndElement();
	}

	/// <summary>
	/// Counts elements of the level-0 type and elements with numbered levels. It then reports
	/// mixing the two, a first numbered level other than 1, and a skipped level.
	/// </summary>
	private void CheckHeadingElements()
	{
		IContentSource source = GetDocumentState().GetResources();
		if (source == null)
		{
			return;
		}
		int num = 0;
		int num2 = 0;
		List<int> list = new List<int>();
		foreach (IDocumentInfo item in source.Elements())
		{
			item.GetValue().GetWav()?.GetObjectId();
			int? num3 = GetHeadingLevel(item);
			if (num3.HasValue)
			{
				if (num3.Value == 0)
				{
					num++;
				}
				else if (num3.Value > 0)
				{
					num2++;
					list.Add(num3.Value);
				}
			}
		}
		// Using both the level-0 type and numbered levels in one document is an error.
		if (num > 0 && num2 > 0)
		{
			AddError(StringDecoder2.GetString(1581092162), -1, -1, StringDecoder2.GetString(1581092182), false);
		}
		// The first numbered heading, in tree order, must be level 1.
		if (list.Count > 0 && list[0] != 1)
		{
			AddError(StringDecoder2.GetString(1581092098), -1, -1, StringDecoder2.GetString(1581092118), false);
		}
		// Starts one below the first level, so the first heading never counts as a skip. Example:
		// [1, 2, 4] errs because 4 > 2 + 1, and [1, 3] errs too, while [1, 2, 1] passes.
		int num4 = ((list.Count > 0) ? (list[0] - 1) : 0);
		foreach (int item2 in list)
		{
			if (item2 > num4 + 1)
			{
				AddError(StringDecoder2.GetString(1581092098), -1, -1, StringDecoder2.GetString(1581092316), false);
				break;
			}
			num4 = item2;
		}
		// The per-sibling check runs only when level-0 headings exist.
		if (num > 0)
		{
			CheckUnnumberedHeadings(source);
		}
	}

	/// <summary>
	/// Counts level-0 headings among each node's direct children and reports when more than one
	/// shares a parent. It recurses into every child that is a parent node, so each offending node
	/// adds its own error.
	/// </summary>
	private void CheckUnnumberedHeadings(IParentNode2 a)
	{
		int num = 0;
		foreach (ITreeNode item in a.GetChildNodes())
		{
			if (item is IDocumentInfo)
			{
				IDocumentInfo element = item as IDocumentInfo;
				if (element.Author() == StringDecoder2.GetString(1580565810))
				{
					num++;
				}
			}
			if (item is IParentNode2)
			{
				CheckUnnumberedHeadings(item as IParentNode2);
			}
		}
		if (num > 1)
		{
			AddError(StringDecoder2.GetString(1581092162), -1, -1, StringDecoder2.GetString(1581092255), false);
		}
	}

	/// <summary>
	/// The six fixed types map to levels 1 to 6, and one type maps to 0. Other types are matched
	/// against a pattern whose first group is read as the level. A null or non-matching type gives
	/// null, which callers treat as not a heading.
	/// </summary>
	private int? GetHeadingLevel(IDocumentInfo a)
	{
		int? result = null;
		if (a != null)
		{
			// The pattern is created on every call, even when a fixed type matches first.
			Regex regex = RegexManager.CreateRegex(StringDecoder2.GetString(1581091945));
			string type = a.Author();
			if (type == null)
			{
				result = null;
			}
			else if (type == StringDecoder2.GetString(1580565810))
			{
				result = 0;
			}
			else if (type == StringDecoder2.GetString(1580449337))
			{
				result = 1;
			}
			else if (type == StringDecoder2.GetString(1580443375))
			{
				result = 2;
			}
			else if (type == StringDecoder2.GetString(1580393621))
			{
				result = 3;
			}
			else if (type == StringDecoder2.GetString(1580393644))
			{
				result = 4;
			}
			else if (type == StringDecoder2.GetString(1580393639))
			{
				result = 5;
			}
			else if (type == StringDecoder2.GetString(1580393662))
			{
				result = 6;
			}
			else
			{
				Match match = regex.Match(type);
				if (match.Success)
				{
					// Convert.ToInt32 throws FormatException if the captured group is not a
					// decimal number.
					result = Convert.ToInt32(match.Groups[1].Value);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Table checks run in a fixed order: each table's own layout, then the parents of table parts,
	/// then the tags on page content.
	/// </summary>
	private void CheckTables()
	{
		ReportWriter.WriteStartElement(StringDecoder2.GetString(1581091964));
		FindTables(GetDocumentState().GetResources());
		CheckTableElementParents();
		CheckTableContentTags();
		FlushMessages();
		ReportWriter.WriteEndElement();
	}

	/// <summary>
	/// Recurses through the whole structure tree and keeps descending inside tables, so nested
	/// tables are checked too.
	/// </summary>
	private void FindTables(IParentNode2 a)
	{
		if (a == null)
			return;
		if (a is IDocumentInfo element && element.Author() == StringDecoder2.GetString(1580727752))
		{
			CheckTable(element);
		}
		foreach (ITreeNode item in a.GetChildNodes())
		{
			if (item is IParentNode2)
			{
				FindTables(item as IParentNode2);
			}
		}
	}

	/// <summary>
	/// Works out how many columns each row covers and checks that all rows agree. It also checks
	/// header cells, cell types and one table attribute.
	/// </summary>
	private void CheckTable(IDocumentInfo a)
	{
		List<IDocumentInfo> val = GetTableRows(a);
		List<int> val2 = new List<int>();
		Dictionary<string, int> val3 = new Dictionary<string, int>();
		bool flag = true;
		bool flag2 = true;
		string arg = string.Empty;
		int num4 = 0;
		// A table with no rows, whether direct or inside sections, is not checked further.
		if (val.Count == 0)
		{
			return;
		}
		// val2 holds one running column count per row, each starting at 0.
		foreach (IDocumentInfo item in val)
		{
			val2.Add(0);
		}
		for (int i = 0; i < val.Count; i++)
		{
			foreach (ITreeNode node in val[i].GetChildNodes())
			{
				if (!(node is IDocumentInfo cell))
				{
					continue;
				}
				DefaultValueDictionary<string, IStreamObject> outputText = cell.GetField(StringDecoder2.GetString(1580727752));
				// arg is overwritten for every cell, so the test after the loop uses the value
				// from the last cell seen.
				arg = (outputText.ContainsKey(StringDecoder2.GetString(1580565986)) ? ExpressionHelper.ToStringOrDefault(outputText[StringDecoder2.GetString(1580565986)], null) : string.Empty);
				if (cell.Author() == StringDecoder2.GetString(1580449327) || cell.Author() == StringDecoder2.GetString(1580449300))
				{
					// num is the number of columns the cell takes and num2 the number of rows.
					// Both default to 1 when their keys are missing or unreadable.
					int num = 1;
					int num2 = 1;
					if (outputText.ContainsKey(StringDecoder2.GetString(1581167437)))
					{
						num = ExpressionHelper.ToInt32OrDefault(outputText[StringDecoder2.GetString(1581167437)], 1);
					}
					if (outputText.ContainsKey(StringDecoder2.GetString(1581167427)))
					{
						num2 = ExpressionHelper.ToInt32OrDefault(outputText[StringDecoder2.GetString(1581167427)], 1);
					}
					// The cell's width is added to its own row and to the next num2 - 1 rows; rows
					// past the end are ignored. Example: in row 0, a cell with num 2 and num2 3
					// adds 2 to rows 0, 1 and 2.
					val2[i] += num;
					for (int num3 = i + 1; num3 < i + num2; num3++)
					{
						if (num3 < val2.Count)
						{
							val2[num3] += num;
						}
					}
				}
				else
				{
					// Any other typed child is an error. An untyped child only clears flag2.
					if (!string.IsNullOrEmpty(cell.Author()))
					{
						AddError(StringDecoder2.GetString(1581103793), -1, GetPageNumber(cell), string.Format(StringDecoder2.GetString(1581091955), cell.Author()), false);
					}
					flag2 = false;
				}
				// For the first cell type: when Subject() is set, its value is registered.
				// Otherwise a key must hold one of three values, and a missing key or any other
				// value clears flag.
				if (cell.Author() == StringDecoder2.GetString(1580449327))
				{
					num4++;
					if (cell.Subject() != null)
					{
						if (!val3.ContainsKey(cell.Subject()))
						{
							val3.Add(cell.Subject(), 0);
						}
					}
					else if (outputText.ContainsKey(StringDecoder2.GetString(1581091898)))
					{
						string text = ExpressionHelper.ToStringOrDefault(outputText[StringDecoder2.GetString(1581091898)], null);
						if (text != StringDecoder2.GetString(1580484024) && text != StringDecoder2.GetString(1580483697) && text != StringDecoder2.GetString(1581092046))
						{
							flag = false;
						}
					}
					else
					{
						flag = false;
					}
				}
				// Only cells of the second type that have a list under one key go on to count
				// references.
				if (cell.Author() != StringDecoder2.GetString(1580449300) || !outputText.ContainsKey(StringDecoder2.GetString(1581092035)))
				{
					continue;
				}
				IMutableNodeList val4 = outputText[StringDecoder2.GetString(1581092035)].GetSdl();
				if (val4 == null)
				{
					continue;
				}
				foreach (IStreamObject item2 in val4)
				{
					// Each non-empty string in the list increments its count; an unseen string
					// gets a new entry.
					string text2 = ExpressionHelper.ToStringOrDefault(item2, null);
					if (!string.IsNullOrEmpty(text2))
					{
						if (val3.ContainsKey(text2))
						{
							val3[text2]++;
						}
						else
						{
							val3.Add(text2, 1);
						}
					}
				}
			}
		}
		// Every row must cover the same number of columns as row 0. Only the first mismatching row
		// is reported; for example, counts [3, 3, 2] report row 2.
		int num5 = val2[0];
		for (int i = 0; i < val2.Count; i++)
		{
			if (val2[i] != num5)
			{
				AddError(StringDecoder2.GetString(1581092049), -1, GetPageNumber(val[i]), StringDecoder2.GetString(1581092075), false);
				break;
			}
		}
		foreach (KeyValuePair<string, int> item3 in val3)
		{
			if (GetDocumentState().GetResources() != null && GetDocumentState().GetResources().GetIdTree() != null)
			{
				GetDocumentState().GetResources().GetIdTree().ContainsKey(item3.Key);
			}
		}
		// A cleared flag is an error unless the last cell's value equalled the table type string.
		if (!flag && arg != StringDecoder2.GetString(1580727752))
		{
			AddError(StringDecoder2.GetString(1581092049), -1, GetPageNumber(val[0]), StringDecoder2.GetString(1581091979), false);
		}
		// A table with no cells of the first type gets a warning.
		if (num4 == 0)
		{
			AddWarning(StringDecoder2.GetString(1581092049), -1, GetPageNumber(val[0]), StringDecoder2.GetString(1581092018), false);
		}
		string text3 = null;
		DefaultValueDictionary<string, IStreamObject> outputText2 = a.GetField(StringDecoder2.GetString(1580727752));
		if (outputText2.ContainsKey(StringDecoder2.GetString(1581092718)))
		{
			text3 = ExpressionHelper.ToStringOrDefault(outputText2[StringDecoder2.GetString(1581092718)], null);
		}
		// The warning for a missing table attribute appears only when every cell had one of the
		// two cell types.
		if (flag2 && string.IsNullOrEmpty(text3))
		{
			AddWarning(StringDecoder2.GetString(1581092049), -1, GetPageNumber(val[0]), StringDecoder2.GetString(1581092732), false);
		}
	}

	/// <summary>
	/// Collects rows found directly or inside the three section types into one flat list. Any other
	/// child is an error, except one allowed type directly under the table itself.
	/// </summary>
	private List<IDocumentInfo> GetTableRows(IParentNode2 a)
	{
		List<IDocumentInfo> list = new List<IDocumentInfo>();
		foreach (ITreeNode item in a.GetChildNodes())
		{
			if (!(item is IDocumentInfo element))
			{
				continue;
			}
			if (element.Author() == StringDecoder2.GetString(1580449318))
			{
				list.Add(element);
			}
			else if (element.Author() == StringDecoder2.GetString(1581144349) || element.Author() == StringDecoder2.GetString(1581144329) || element.Author() == StringDecoder2.GetString(1581144337))
			{
				list.AddRange(GetTableRows(element));
			}
			else if ((a as IDocumentInfo).Author() != StringDecoder2.GetString(1580727752) || element.Author() != StringDecoder2.GetString(1580717067))
			{
				// The cast of a to IDocumentInfo succeeds because every caller passes a structure
				// element.
				AddError(StringDecoder2.GetString(1581103793), -1, GetPageNumber(element), string.Format(StringDecoder2.GetString(1581091955), element.Author()), false);
			}
		}
		return list;
	}

	/// <summary>
	/// Checks each table part against its parent's type. Warnings carry the element's target id and
	/// its type.
	/// </summary>
	private void CheckTableElementParents()
	{
		IContentSource source = GetDocumentState().GetResources();
		if (source == null)
		{
			return;
		}
		foreach (IDocumentInfo item in source.Elements())
		{
			bool flag = false;
			IDocumentInfo parent = item.GetParent() as IDocumentInfo;
			// A table part whose parent is not a structure element is always out of place.
			if (parent == null)
			{
				if (item.Author() == StringDecoder2.GetString(1581144349) || item.Author() == StringDecoder2.GetString(1581144329) || item.Author() == StringDecoder2.GetString(1581144337) || item.Author() == StringDecoder2.GetString(1580449318) || item.Author() == StringDecoder2.GetString(1580449327) || item.Author() == StringDecoder2.GetString(1580449300))
				{
					flag = true;
				}
			}
			else
			{
				if (item.Author() == StringDecoder2.GetString(1581144349) || item.Author() == StringDecoder2.GetString(1581144329) || item.Author() == StringDecoder2.GetString(1581144337))
				{
					if (parent.Author() != StringDecoder2.GetString(1580727752))
					{
						flag = true;
					}
				}
				// Rows may sit under the table itself or under any of the three section types.
				if (item.Author() == StringDecoder2.GetString(1580449318) && parent.Author() != StringDecoder2.GetString(1580727752) && parent.Author() != StringDecoder2.GetString(1581144349) && parent.Author() != StringDecoder2.GetString(1581144329) && parent.Author() != StringDecoder2.GetString(1581144337))
				{
					flag = true;
				}
				if ((item.Author() == StringDecoder2.GetString(1580449327) || item.Author() == StringDecoder2.GetString(1580449300)) && parent.Author() != StringDecoder2.GetString(1580449318))
				{
					flag = true;
				}
			}
			if (flag)
			{
				IChannelState target = item.GetValue().GetWav();
				AddWarning(StringDecoder2.GetString(1581103793), (target != null) ? target.GetObjectId() : (-1), GetPageNumber(item), string.Format(StringDecoder2.GetString(1581090387), item.Author()), false);
			}
		}
	}

	/// <summary>
	/// A tag on page content that names the table, a section or a row always warns. A cell tag
	/// warns unless the content's element has exactly that tag as its type.
	/// </summary>
	private void CheckTableContentTags()
	{
		foreach (PageBase page in GetDocumentState().GetPages())
		{
			int number = page.GetPage().Number;
			List<Annotation2> list = ((INodeContainer)page).GetItems(INodeFilter2.Tagged);
			for (int i = 0; i < list.Count; i++)
			{
				Annotation2 item = list[i];
				bool flag = false;
				string tag = TokenPredicates.ResolveAlias(item.GetTag(), GetRoleMap());
				if (tag == StringDecoder2.GetString(1580727752))
				{
					flag = true;
				}
				if (tag == StringDecoder2.GetString(1581144349) || tag == StringDecoder2.GetString(1581144329) || tag == StringDecoder2.GetString(1581144337))
				{
					flag = true;
				}
				if (tag == StringDecoder2.GetString(1580449318))
				{
					flag = true;
				}
				if (tag == StringDecoder2.GetString(1580449327) || tag == StringDecoder2.GetString(1580449300))
				{
					IDocumentInfo element = item.SingleValue();
					if (element == null || element.Author() != tag)
					{
						flag = true;
					}
				}
				if (flag)
				{
					AddWarning(StringDecoder2.GetString(1581103793), -1, number, string.Format(StringDecoder2.GetString(1581090387), tag), false);
				}
			}
		}
	}

	/// <summary>
	/// Same order as the table checks: list layout, then parent relations, then the tags on
	/// content.
	/// </summary>
	private void CheckLists()
	{
		ReportWriter.WriteStartElement(StringDecoder2.GetString(1581092632));
		FindLists(GetDocumentState().GetResources());
		CheckListElementParents();
		CheckListContentTags();
		FlushMessages();
		ReportWriter.WriteEndElement();
	}

	/// <summary>
	/// Like FindTables, keeps descending inside lists, so nested lists are checked too.
	/// </summary>
	private void FindLists(IParentNode2 a)
	{
		if (a == null)
			return;
		if (a is IDocumentInfo element && element.Author() == StringDecoder2.GetString(1580565978))
		{
			CheckList(element);
		}
		foreach (ITreeNode item in a.GetChildNodes())
		{
			if (item is IParentNode2)
			{
				FindLists(item as IParentNode2);
			}
		}
	}

	private void CheckList(IDocumentInfo a)
	{
		// Invalid children are reported inside GetListItems. CheckList itself adds no entries.
		List<IDocumentInfo> val = GetListItems(a);
		a.GetField(StringDecoder2.GetString(1580673972)).ContainsKey(StringDecoder2.GetString(1581092652));
		if (val.Count == 0)
		{
			return;
		}
		int num = 0;
		foreach (IDocumentInfo item in val)
		{
			num = 0;
			foreach (ITreeNode node in item.GetChildNodes())
			{
				IDocumentInfo child = node as IDocumentInfo;
				if (child == null)
				{
					continue;
				}
				if (child.Author() == StringDecoder2.GetString(1581092664) || child.Author() == StringDecoder2.GetString(1581092658))
				{
					num++;
				}
				else
				{
					child.GetRoot();
				}
			}
		}
	}

	/// <summary>
	/// Collects list items among the direct children. Other children are errors only when the
	/// parent is a list, and nested lists, one allowed extra type and artifact-rooted children are
	/// exempt.
	/// </summary>
	private List<IDocumentInfo> GetListItems(IParentNode2 a)
	{
		List<IDocumentInfo> list = new List<IDocumentInfo>();
		foreach (ITreeNode item in a.GetChildNodes())
		{
			IDocumentInfo element = item as IDocumentInfo;
			if (element == null)
			{
				continue;
			}
			if (element.Author() == StringDecoder2.GetString(1580442428))
			{
				list.Add(element);
				continue;
			}
			if (element.Author() != StringDecoder2.GetString(1580565978) && (a as IDocumentInfo).Author() == StringDecoder2.GetString(1580565978) && element.Author() != StringDecoder2.GetString(1580717067) && element.GetRoot() != NodeHandle.Artifact)
			{
				AddError(StringDecoder2.GetString(1581103793), -1, GetPageNumber(element), string.Format(StringDecoder2.GetString(1581091955), element.Author()), false);
			}
		}
		return list;
	}

	/// <summary>
	/// Items need a list parent. One part type may sit under an item or under three other types.
	/// The other part type needs an item parent. Every violation is an error.
	/// </summary>
	private void CheckListElementParents()
	{
		IContentSource source = GetDocumentState().GetResources();
		if (source == null)
		{
			return;
		}
		foreach (IDocumentInfo item in source.Elements())
		{
			IChannelState target = item.GetValue().GetWav();
			int arg = ((target != null) ? target.GetObjectId() : (-1));
			IDocumentInfo parent = item.GetParent() as IDocumentInfo;
			if (item.Author() == StringDecoder2.GetString(1580442428) && (parent == null || parent.Author() != StringDecoder2.GetString(1580565978)))
			{
				AddError(StringDecoder2.GetString(1581092806), arg, GetPageNumber(item), StringDecoder2.GetString(1581092824), false);
			}
			if (item.Author() == StringDecoder2.GetString(1581092664) && (parent == null || (parent.Author() != StringDecoder2.GetString(1580442428) && parent.Author() != StringDecoder2.GetString(1581090530) && parent.Author() != StringDecoder2.GetString(1581166424) && parent.Author() != StringDecoder2.GetString(1581092762))))
			{
				AddError(StringDecoder2.GetString(1581092806), arg, GetPageNumber(item), StringDecoder2.GetString(1581092779), false);
			}
			if (item.Author() == StringDecoder2.GetString(1581092658) && (parent == null || parent.Author() != StringDecoder2.GetString(1580442428)))
			{
				AddError(StringDecoder2.GetString(1581092806), arg, GetPageNumber(item), StringDecoder2.GetString(1581092779), false);
			}
		}
	}

	/// <summary>
	/// A list tag on content always warns. An item tag warns unless the element has that type. The
	/// two part tags also accept an element of the item type.
	/// </summary>
	private void CheckListContentTags()
	{
		foreach (PageBase page in GetDocumentState().GetPages())
		{
			int number = page.GetPage().Number;
			List<Annotation2> list = ((INodeContainer)page).GetItems(INodeFilter2.Tagged);
			for (int j = 0; j < list.Count; j++)
			{
				Annotation2 item = list[j];
				IDocumentInfo element = item.SingleValue();
				bool flag = false;
				string tag = TokenPredicates.ResolveAlias(item.GetTag(), GetRoleMap());
				if (tag == StringDecoder2.GetString(1580565978))
				{
					flag = true;
				}
				if (tag == StringDecoder2.GetString(1580442428) && (element == null || element.Author() != tag))
				{
					flag = true;
				}
				if ((tag == StringDecoder2.GetString(1581092664) || tag == StringDecoder2.GetString(1581092658)) && (element == null || (element.Author() != tag && element.Author() != StringDecoder2.GetString(1580442428))))
				{
					flag = true;
				}
				if (flag)
				{
					AddWarning(StringDecoder2.GetString(1581103793), -1, number, string.Format(StringDecoder2.GetString(1581090387), tag), false);
				}
			}
		}
	}

	private void CheckNotes()
	{
		ReportWriter.WriteStartElement(StringDecoder2.GetString(1581092474));
		CheckNoteElements();
		FlushMessages();
		ReportWriter.WriteEndElement();
	}

	/// <summary>
	/// Each note-type element needs a non-empty Subject() that no earlier note used.
	/// </summary>
	private void CheckNoteElements()
	{
		IContentSource source = GetDocumentState().GetResources();
		if (source == null)
		{
			return;
		}
		List<string> val = new List<string>();
		foreach (IDocumentInfo item in source.Elements())
		{
			IChannelState target = item.GetValue().GetWav();
			int arg = ((target != null) ? target.GetObjectId() : (-1));
			if (item.Author() != StringDecoder2.GetString(1581166424))
			{
				continue;
			}
			if (string.IsNullOrEmpty(item.Subject()))
			{
				AddError(StringDecoder2.GetString(1581092381), arg, GetPageNumber(item), StringDecoder2.GetString(1581092375), false);
				continue;
			}
			// The value is added again even when it is already present, so every repeat errs.
			// Example: "a", "a", "a" gives two errors.
			if (val.Contains(item.Subject()))
			{
				AddError(StringDecoder2.GetString(1581092381), arg, GetPageNumber(item), StringDecoder2.GetString(1581092546), false);
			}
			val.Add(item.Subject());
		}
	}

	private void CheckOptionalContent()
	{
		ReportWriter.WriteStartElement(StringDecoder2.GetString(1581092509));
		CheckOptionalContentConfigs();
		FlushMessages();
		ReportWriter.WriteEndElement();
	}

	/// <summary>
	/// Needs a catalog dictionary under one key and, inside it, both a default configuration and a
	/// group list. If any of these is missing, the check ends without a report.
	/// </summary>
	private void CheckOptionalContentConfigs()
	{
		SourceDocument.rawDocument.GetRootObject().GetDictionary().GetChild(StringDecoder2.GetString(1581156712));
		INamedValueMap map = Catalog.GetRootObject().GetDictionary();
		if (!map.ContainsKey(StringDecoder2.GetString(1581156712)))
		{
			return;
		}
		INamedValueMap properties = map[StringDecoder2.GetString(1581156712)].GetDictionary();
		if (properties == null)
		{
			return;
		}
		INamedValueMap defaultConfig = null;
		IMutableNodeList groups = null;
		IMutableNodeList configs = null;
		if (properties.ContainsKey(StringDecoder2.GetString(1580717241)))
		{
			defaultConfig = properties[StringDecoder2.GetString(1580717241)].GetDictionary();
		}
		if (properties.ContainsKey(StringDecoder2.GetString(1581156701)))
		{
			groups = properties[StringDecoder2.GetString(1581156701)].GetSdl();
		}
		if (properties.ContainsKey(StringDecoder2.GetString(1581102016)))
		{
			configs = properties[StringDecoder2.GetString(1581102016)].GetSdl();
		}
		if (defaultConfig == null || groups == null)
		{
			return;
		}
		// flag starts false for an empty group list, so an empty list is reported as well.
		bool flag = groups.GetCount() > 0;
		bool flag2 = configs != null;
		// Every group must have a non-empty value under one key. The first group that fails clears
		// flag.
		foreach (IStreamObject item in groups)
		{
			bool flag3 = false;
			INamedValueMap map2 = item.GetDictionary();
			if (map2 != null && map2.ContainsKey(StringDecoder2.GetString(1580722739)))
			{
				flag3 = !string.IsNullOrEmpty(ExpressionHelper.ToStringOrDefault(map2[StringDecoder2.GetString(1580722739)], null));
			}
			if (!flag3)
			{
				flag = false;
				break;
			}
		}
		if (!flag || !flag2)
		{
			AddError(StringDecoder2.GetString(1581092523), -1, -1, StringDecoder2.GetString(1581092540), false);
		}
		// The key must appear neither in the default configuration nor in any alternative
		// configuration. One error covers all occurrences.
		bool flag4 = defaultConfig.ContainsKey(StringDecoder2.GetString(1581216452));
		if (configs != null)
		{
			foreach (IStreamObject item2 in configs)
			{
				INamedValueMap map3 = item2.GetDictionary();
				if (map3 != null && map3.ContainsKey(StringDecoder2.GetString(1581216452)))
				{
					flag4 = true;
					break;
				}
			}
		}
		if (flag4)
		{
			AddError(StringDecoder2.GetString(1581092523), -1, -1, StringDecoder2.GetString(1581091191), false);
		}
	}

	private void CheckEmbeddedFiles()
	{
		ReportWriter.WriteStartElement(StringDecoder2.GetString(1581159624));
		CheckEmbeddedFileSpecs();
		FlushMessages();
		ReportWriter.WriteEndElement();
	}

	/// <summary>
	/// Each embedded file needs two keys (error when either is missing) and a third key (warning
	/// when missing). A file with no dictionary gets both entries, and the object id is -1 when
	/// there is no reference object.
	/// </summary>
	private void CheckEmbeddedFileSpecs()
	{
		foreach (FileSpecification embeddedFile in SourceDocument.EmbeddedFiles)
		{
			INamedValueMap map = embeddedFile.GetDictionaryObject();
			int num = ((embeddedFile.GetReferenceObject() == null) ? (-1) : embeddedFile.GetReferenceObject().GetObjectId());
			bool flag = true;
			bool flag2 = true;
			if (map != null)
			{
				flag = !map.ContainsKey(StringDecoder2.GetString(1580565794)) || !map.ContainsKey(StringDecoder2.GetString(1581203857));
				flag2 = !map.ContainsKey(StringDecoder2.GetString(1581091278));
			}
			if (flag)
			{
				AddError(StringDecoder2.GetString(1581091267), num, -1, StringDecoder2.GetString(1581091284), false);
			}
			if (flag2)
			{
				AddWarning(StringDecoder2.GetString(1581091267), num, -1, StringDecoder2.GetString(1581091225), false);
			}
		}
	}

	private void CheckForms()
	{
		ReportWriter.WriteStartElement(StringDecoder2.GetString(1581090887));
		CheckFormFields();
		FlushMessages();
		ReportWriter.WriteEndElement();
	}

	/// <summary>
	/// Runs only when the catalog has an AcroForm. Signature fields get an extra check. Buttons,
	/// text boxes, check boxes and signatures need an alternate name and, when there is no document
	/// language, a language on their element.
	/// </summary>
	private void CheckFormFields()
	{
		if (Catalog.GetRootObject().GetAcroForm() == null)
		{
			return;
		}
		foreach (Field field in SourceDocument.Form.Fields)
		{
			if (field is SignatureField)
			{
				CheckSignatureField(field as SignatureField);
			}
			if (field is ButtonField || field is TextBoxField || field is CheckboxField || field is SignatureField)
			{
				CheckFieldAlternateName(field);
				if (!HasDocumentLanguage())
				{
					CheckFieldElementLanguage(field);
				}
			}
		}
	}

	/// <summary>
	/// Reads a dictionary under one key. A string in it must be one of three values, and any value
	/// other than the first also needs a list under another key. When the dictionary is absent,
	/// nothing is reported.
	/// </summary>
	private void CheckSignatureField(SignatureField a)
	{
		INamedValueMap map = a.GetAnnotationDictionary();
		bool flag = true;
		INamedValueMap value = (map.GetDictionary().ContainsKey(StringDecoder2.GetString(1581090927)) ? map.GetDictionary()[StringDecoder2.GetString(1581090927)].GetDictionary() : null);
		if (map.GetDictionary().ContainsKey(StringDecoder2.GetString(1581090912)))
		{
			map.GetDictionary()[StringDecoder2.GetString(1581090912)].GetDictionary();
		}
		if (value != null)
		{
			string text = (value.ContainsKey(StringDecoder2.GetString(1581208669)) ? ExpressionHelper.ToStringOrDefault(value[StringDecoder2.GetString(1581208669)], null) : null);
			IMutableNodeList list = (value.ContainsKey(StringDecoder2.GetString(1581156606)) ? value[StringDecoder2.GetString(1581156606)].GetSdl() : null);
			if (text != StringDecoder2.GetString(1581167027) && text != StringDecoder2.GetString(1581090939) && text != StringDecoder2.GetString(1581090825))
			{
				flag = false;
			}
			if (flag && text != StringDecoder2.GetString(1581167027) && list == null)
			{
				flag = false;
			}
		}
		if (!flag)
		{
			AddError(StringDecoder2.GetString(1581090847), (a.GetAnnotationReference() != null) ? a.GetAnnotationReference().GetObjectId() : (-1), (a.GetAnnotationPage() != null) ? a.GetAnnotationPage().Number : (-1), string.Format(StringDecoder2.GetString(1581090832), a.FullName), false);
		}
	}

	private void CheckFieldAlternateName(Field a)
	{
		if (string.IsNullOrEmpty(a.AlternateName))
		{
			AddError(StringDecoder2.GetString(1581090847), (a.GetAnnotationReference() != null) ? a.GetAnnotationReference().GetObjectId() : (-1), (a.GetAnnotationPage() != null) ? a.GetAnnotationPage().Number : (-1), string.Format(StringDecoder2.GetString(1581091046), a.FullName), false);
		}
	}

	/// <summary>
	/// Finds the field's structure element through the parent tree by a numeric key, which is -1
	/// when unreadable. An element without a language is an error; a field missing from the parent
	/// tree is not reported.
	/// </summary>
	private void CheckFieldElementLanguage(Field field)
	{
		IItemCollection2 item = null;
		if (field.GetAnnotationDictionary() != null)
		{
			INamedValueMap map = field.GetAnnotationDictionary();
			if (map.ContainsKey(StringDecoder2.GetString(1581216574)) && GetDocumentState().GetResources() != null)
			{
				int item2 = ExpressionHelper.ToInt32OrDefault(field.GetAnnotationDictionary()[StringDecoder2.GetString(1581216574)], -1);
				if (GetDocumentState().GetResources().GetParentTree().ContainsKey(item2))
				{
					item = GetDocumentState().GetResources().GetParentTree()[item2];
				}
			}
		}
		if (item != null && item.SingleValue() != null && (item.SingleValue() as IDocumentInfo).GetLanguage() == null)
		{
			AddError(StringDecoder2.GetString(1581090847), (field.GetAnnotationReference() != null) ? field.GetAnnotationReference().GetObjectId() : (-1), (field.GetAnnotationPage() != null) ? field.GetAnnotationPage().Number : (-1), string.Format(StringDecoder2.GetString(1581091004), field.FullName), false);
		}
	}

	private void CheckReserved()
	{
		ReportWriter.WriteStartElement(StringDecoder2.GetString(1581091612));
		CheckReservedContent();
		FlushMessages();
		ReportWriter.WriteEndElement();
	}

	private void CheckReservedContent()
	{
	}

	private void CheckXfa()
	{
		ReportWriter.WriteStartElement(StringDecoder2.GetString(1581091622));
		CheckXfaDynamicRender();
		FlushMessages();
		ReportWriter.WriteEndElement();
	}

	/// <summary>
	/// Walks from config through two named child elements. It reports when the innermost element's
	/// text equals one fixed value; a missing level at any point ends the check.
	/// </summary>
	private void CheckXfaDynamicRender()
	{
		if (SourceDocument.Form != null && SourceDocument.Form.XFA != null && SourceDocument.Form.XFA.Config != null)
		{
			XmlNode config = SourceDocument.Form.XFA.Config;
			if (config[StringDecoder2.GetString(1581091640)] != null)
			{
				XmlNode xmlNode = config[StringDecoder2.GetString(1581091640)];
				XmlNode xmlNode2 = xmlNode[StringDecoder2.GetString(1581091790)];
				if (xmlNode2 != null && xmlNode2[StringDecoder2.GetString(1581091807)] != null && xmlNode2[StringDecoder2.GetString(1581091807)].InnerText == StringDecoder2.GetString(1580381060))
				{
					AddError(StringDecoder2.GetString(1581091819), -1, -1, StringDecoder2.GetString(1581091836), false);
				}
			}
		}
	}

	private void CheckCatalogEntries()
	{
		ReportWriter.WriteStartElement(StringDecoder2.GetString(1581091731));
		CheckCatalogContent();
		FlushMessages();
		ReportWriter.WriteEndElement();
	}

	/// <summary>
	/// A non-empty document collection requires a catalog language. A particular catalog key only
	/// yields a notice.
	/// </summary>
	private void CheckCatalogContent()
	{
		IDocumentCollection a = GetDocumentState().GetCatalog();
		if (a != null && ExpressionHelper.ToInt32OrDefault(a.GetCount(), 0) > 0 && !HasDocumentLanguage())
		{
			AddError(StringDecoder2.GetString(1581091746), -1, -1, StringDecoder2.GetString(1581091767), false);
		}
		if (Catalog.GetRootObject().GetDictionary().ContainsKey(StringDecoder2.GetString(1581091451)))
		{
			AddNotice(StringDecoder2.GetString(1581091746), -1, -1, StringDecoder2.GetString(1581091338), false);
		}
	}

	private void CheckAnnotations()
	{
		ReportWriter.WriteStartElement(StringDecoder2.GetString(1581101039));
		CheckAnnotationPages();
		FlushMessages();
		ReportWriter.WriteEndElement();
	}

	/// <summary>
	/// Checks annotations page by page, then scans every object in the document for one type value.
	/// </summary>
	private void CheckAnnotationPages()
	{
		foreach (PageBase item in GetDocumentState().GetPages())
		{
			Page page = item.GetPage();
			CheckTabOrder(page);
			foreach (Annotation annotation in page.Annotations)
			{
				CheckAnnotation(annotation, page);
			}
		}
		IDocumentCursor cursor = SourceDocument.rawDocument.GetRootObject().GetObjectCursor();
		foreach (RecordHeader6 header in cursor.GetRange())
		{
			IChannelState obj;
			try
			{
				// An object that fails to load is treated as null and skipped, so one bad object
				// does not stop the scan.
				obj = cursor.Slice(header);
			}
			catch (Exception)
			{
				obj = null;
			}
			if (obj != null)
			{
				INamedValueMap val = obj.GetDictionary();
				if (val != null && val.ContainsKey(StringDecoder2.GetString(1580725613)) && ExpressionHelper.ToStringOrDefault(val[StringDecoder2.GetString(1580725613)], null) == StringDecoder2.GetString(1581091380))
				{
					CheckObjectEntries(val, obj.GetObjectId());
				}
			}
		}
	}

	/// <summary>
	/// Each of the two required keys gets its own error when missing; neither error carries a page
	/// number.
	/// </summary>
	private void CheckObjectEntries(INamedValueMap a, int b)
	{
		if (!a.ContainsKey(StringDecoder2.GetString(1580722983)))
		{
			AddError(StringDecoder2.GetString(1581091524), b, -1, StringDecoder2.GetString(1581091541), false);
		}
		if (!a.ContainsKey(StringDecoder2.GetString(1581209731)))
		{
			AddError(StringDecoder2.GetString(1581091524), b, -1, StringDecoder2.GetString(1581091501), false);
		}
	}

	/// <summary>
	/// Looks the annotation up in the parent tree by a numeric key. It returns null when there is
	/// no dictionary, no key, no structure resources or no entry, or when the entry is not a
	/// structure element.
	/// </summary>
	private IDocumentInfo FindAnnotationElement(Annotation a)
	{
		INamedValueMap map = a.GetAnnotationDictionary();
		IItemCollection2 item = null;
		if (map != null)
		{
			if (map.ContainsKey(StringDecoder2.GetString(1581216574)) && GetDocumentState().GetResources() != null)
			{
				int item2 = ExpressionHelper.ToInt32OrDefault(map[StringDecoder2.GetString(1581216574)], -1);
				if (GetDocumentState().GetResources().GetParentTree().ContainsKey(item2))
				{
					item = GetDocumentState().GetResources().GetParentTree()[item2];
				}
			}
		}
		if (item == null)
		{
			return null;
		}
		return item.SingleValue() as IDocumentInfo;
	}

	/// <summary>
	/// Decides which checks apply from the annotation's visibility and type. It then checks the
	/// element's type, its descriptive values and language, and, for links, a missing key it can
	/// fill in.
	/// </summary>
	private void CheckAnnotation(Annotation a, Page b)
	{
		INamedValueMap map = a.GetAnnotationDictionary();
		int arg = ((a.GetAnnotationReference() != null) ? a.GetAnnotationReference().GetObjectId() : (-1));
		bool flag = map != null && map.ContainsKey(StringDecoder2.GetString(1580249440));
		IDocumentInfo element = FindAnnotationElement(a);
		bool flag2 = true;
		bool flag3 = true;
		// Hidden annotations, and those lying wholly outside the crop box, skip the content checks
		// that follow the type switch.
		bool flag4 = (a.Flags & AnnotationFlags.Hidden) == AnnotationFlags.Hidden;
		bool flag5 = true;
		// Any overlap with the crop box, or either rectangle containing the other, counts as being
		// on the page.
		if (b.CropBox.ContainsRect(a.Rect, 0.0) || a.Rect.ContainsRect(b.CropBox, 0.0) || b.CropBox.IsIntersect(a.Rect))
		{
			flag5 = false;
		}
		if (flag4 || flag5)
		{
			flag2 = false;
		}
		// flag3 stays true for types not listed below, and those annotations must belong to an
		// element of one fixed type.
		if (a.AnnotationType == AnnotationType.TrapNet)
		{
			flag2 = false;
			AddError(StringDecoder2.GetString(1581094250), arg, b.Number, StringDecoder2.GetString(1581094265), false);
		}
		else if (a.AnnotationType == AnnotationType.Widget)
		{
			flag3 = false;
			if (element == null || element.Author() != StringDecoder2.GetString(1581228805))
			{
				AddError(StringDecoder2.GetString(1581094182), arg, b.Number, StringDecoder2.GetString(1581094197), false);
			}
		}
		else if (a.AnnotationType == AnnotationType.Link)
		{
			flag3 = false;
			if (element == null || element.Author() != StringDecoder2.GetString(1580727573))
			{
				AddError(StringDecoder2.GetString(1581094277), arg, b.Number, StringDecoder2.GetString(1581094296), false);
			}
		}
		else if (a.AnnotationType == AnnotationType.Popup)
		{
			flag3 = false;
		}
		else if (a.AnnotationType == AnnotationType.FileAttachment)
		{
			// The same two-level test as CheckEmbeddedFileSpecs, applied to the attachment's file
			// dictionary. No dictionary means both entries are reported.
			bool flag12 = true;
			bool flag13 = true;
			if (map.ContainsKey(StringDecoder2.GetString(1581204892)))
			{
				INamedValueMap fileSpec = map[StringDecoder2.GetString(1581204892)].GetDictionary();
				if (fileSpec != null)
				{
					flag12 = !fileSpec.ContainsKey(StringDecoder2.GetString(1580565794)) || !fileSpec.ContainsKey(StringDecoder2.GetString(1581203857));
					flag13 = !fileSpec.ContainsKey(StringDecoder2.GetString(1581091278));
				}
			}
			if (flag12)
			{
				AddError(StringDecoder2.GetString(1581093995), arg, b.Number, StringDecoder2.GetString(1581094014), false);
			}
			if (flag13)
			{
				AddWarning(StringDecoder2.GetString(1581093995), arg, b.Number, StringDecoder2.GetString(1581094081), false);
			}
		}
		else if (a.AnnotationType == AnnotationType.PrinterMark && element != null)
		{
			flag2 = false;
			AddError(StringDecoder2.GetString(1581094061), arg, b.Number, StringDecoder2.GetString(1581094048), false);
		}
		if (!flag2)
		{
			return;
		}
		// Descriptive text is taken first from the element's Producer() or ModDate(). Otherwise,
		// widgets use a key in their dictionary and all other types use flag.
		bool flag7 = element != null && (element.Producer() != null || element.ModDate() != null);
		if (!flag7)
		{
			if (a.AnnotationType == AnnotationType.Widget)
			{
				flag7 = map.ContainsKey(StringDecoder2.GetString(1581094779));
			}
			else if (a.AnnotationType == AnnotationType.Link)
			{
				flag7 = flag;
			}
			else
			{
				flag7 = flag;
			}
		}
		// Widgets never get this error.
		if (!flag7 && a.AnnotationType != AnnotationType.Widget)
		{
			AddError(StringDecoder2.GetString(1581094770), arg, b.Number, StringDecoder2.GetString(1581094657), false);
		}
		if (element != null && flag && !HasDocumentLanguage() && element.GetLanguage() == null)
		{
			AddError(StringDecoder2.GetString(1581094770), arg, b.Number, StringDecoder2.GetString(1581094848), false);
		}
		if (flag3)
		{
			if (element == null || element.Author() != StringDecoder2.GetString(1581216303))
			{
				AddError(StringDecoder2.GetString(1581094770), arg, b.Number, StringDecoder2.GetString(1581094809), false);
			}
		}
		// A link without the key is always an error. It is repairable when the element has
		// Producer() text or, failing that, ModDate() text, which is then written to Contents.
		// Example: an empty Producer() and a ModDate() of "x" write "x".
		if (a.AnnotationType == AnnotationType.Link && !flag)
		{
			string arg2 = ((element != null) ? (string.IsNullOrEmpty(element.Producer()) ? ((!string.IsNullOrEmpty(element.ModDate())) ? element.ModDate() : string.Empty) : element.Producer()) : string.Empty);
			bool flag11 = !string.IsNullOrEmpty(arg2);
			AddError(StringDecoder2.GetString(1581094277), arg, b.Number, StringDecoder2.GetString(1581094509), flag11);
			if (CanModify() && flag11)
			{
				a.Contents = arg2;
			}
		}
	}

	/// <summary>
	/// Only pages that have annotations are checked. The page key must exist and its string form
	/// must equal one fixed value.
	/// </summary>
	private void CheckTabOrder(Page a)
	{
		if (a.Annotations.Count <= 0)
		{
			return;
		}
		INamedValueMap map = a.rawPage.GetDictionary();
		if (map[StringDecoder2.GetString(1581182068)] == null || map[StringDecoder2.GetString(1581182068)].ToString() != StringDecoder2.GetString(1580566002))
		{
			AddError(StringDecoder2.GetString(1581094448), -1, a.Number, StringDecoder2.GetString(1581094599), false);
		}
	}

	private void CheckActions()
	{
		ReportWriter.WriteStartElement(StringDecoder2.GetString(1581094544));
		CheckDocumentActions();
		FlushMessages();
		ReportWriter.WriteEndElement();
	}

	/// <summary>
	/// Looks for a relevant action at document level first, then on page open and close, then on
	/// any annotation, and stops at the first found. One notice covers the whole document.
	/// </summary>
	private void CheckDocumentActions()
	{
		bool flag = false;
		flag = IsRelevantAction(SourceDocument.Actions.AfterPrinting) || IsRelevantAction(SourceDocument.Actions.AfterSaving) || IsRelevantAction(SourceDocument.Actions.BeforeClosing) || IsRelevantAction(SourceDocument.Actions.BeforePrinting) || IsRelevantAction(SourceDocument.Actions.BeforeSaving);
		if (!flag)
		{
			int num = SourceDocument.Pages.Count;
			int num2 = 1;
			// Pages are indexed from 1 to Count inclusive.
			while (num2 < num + 1)
			{
				Page page = SourceDocument.Pages[num2];
				flag = IsRelevantAction(page.Actions.OnOpen) || IsRelevantAction(page.Actions.OnClose);
				if (flag)
				{
					break;
				}
				num2++;
			}
		}
		if (!flag)
		{
			int num = SourceDocument.Pages.Count;
			for (int i = 1; i < num + 1; i++)
			{
				foreach (Annotation annotation in SourceDocument.Pages[i].Annotations)
				{
					foreach (PdfAction action in annotation.Actions)
					{
						flag = IsRelevantAction(action);
						if (flag)
						{
							break;
						}
					}
					if (flag)
					{
						break;
					}
				}
				if (flag)
				{
					break;
				}
			}
		}
		if (flag)
		{
			AddNotice(StringDecoder2.GetString(1581094566), -1, -1, StringDecoder2.GetString(1581094587), false);
		}
	}

	/// <summary>
	/// A null action is not relevant. Any other action is relevant unless it lacks one key and has
	/// another whose value is one of two fixed values.
	/// </summary>
	private bool IsRelevantAction(PdfAction a)
	{
		bool result = false;
		if (a != null)
		{
			result = true;
			if (!a.GetActionDictionary().ContainsKey(StringDecoder2.GetString(1580231953)) && a.GetActionDictionary().ContainsKey(StringDecoder2.GetString(1580566002)) && (ExpressionHelper.ToStringOrDefault(a.GetActionDictionary()[StringDecoder2.GetString(1580566002)], null) == StringDecoder2.GetString(1581203928) || ExpressionHelper.ToStringOrDefault(a.GetActionDictionary()[StringDecoder2.GetString(1580566002)], null) == StringDecoder2.GetString(1580230637)))
			{
				result = false;
			}
		}
		return result;
	}

	private void CheckXObjects()
	{
		ReportWriter.WriteStartElement(StringDecoder2.GetString(1580205649));
		CheckXObjectContent();
		FlushMessages();
		ReportWriter.WriteEndElement();
	}

	/// <summary>
	/// First checks the form XObjects met in page content, then walks the page resources
	/// recursively.
	/// </summary>
	private void CheckXObjectContent()
	{
		foreach (PageBase item in GetDocumentState().GetPages())
		{
			foreach (ICollectionItem item2 in item.GetXObjects())
			{
				if (item2 is IDocumentNode4)
				{
					IDocumentNode4 a = (IDocumentNode4)item2;
					CheckFormXObject(a, item.GetPage().Number);
					CheckReferenceXObject(a.GetNode(), (a.GetStyle() != null) ? a.GetStyle().GetObjectId() : (-1), item.GetPage().Number);
				}
			}
		}
		// The visited list is shared across all pages. Each form or image is checked once and
		// reported with the first page that uses it, and recursion through forms that reference
		// each other comes to an end.
		List<int> val = new List<int>();
		int num = SourceDocument.Pages.Count;
		for (int num2 = 1; num2 < num + 1; num2++)
		{
			Page page = SourceDocument.Pages[num2];
			CheckResourceXObjects(page.Resources, page.Number, val);
		}
	}

	private void CheckResourceXObjects(Resources a, int b, List<int> c)
	{
		foreach (XForm form in a.Forms)
		{
			if (form.rawForm == null)
			{
				continue;
			}
			if (!c.Contains(form.rawForm.GetObjectId()))
			{
				CheckReferenceXObject(form.rawForm.GetDictionary(), form.rawForm.GetObjectId(), b);
				c.Add(form.rawForm.GetObjectId());
				// Recursion into a form's own resources happens only on its first visit.
				CheckResourceXObjects(form.GetResources(), b, c);
			}
		}
		foreach (XImage image in a.Images)
		{
			if (image.GetRawImage() != null && !c.Contains(image.GetRawImage().GetObjectId()))
			{
				CheckReferenceXObject(image.GetRawImage().GetDictionary(), image.GetRawImage().GetObjectId(), b);
				c.Add(image.GetRawImage().GetObjectId());
			}
		}
	}

	/// <summary>
	/// For a form outside tagged and artifact content, the first closed operator with no tagged,
	/// artifact or marked ancestor is an error. A form inside an artifact must contain no tagged
	/// content, and one inside tagged content must contain no artifacts.
	/// </summary>
	private void CheckFormXObject(IDocumentNode4 a, int b)
	{
		a.GetRecord();
		Annotation2 artifact = a.FindAncestor(INodeFilter2.Artifact);
		Annotation2 tagged = a.FindAncestor(INodeFilter2.Tagged);
		bool flag = false;
		if (a is IPdfFormHost)
		{
			if (artifact == null && tagged == null)
			{
				foreach (IContentOperator item in a.GetChildren())
				{
					if (item.IsClosed())
					{
						bool inTagged = item.FindAncestor(INodeFilter2.Tagged) != null;
						bool inArtifact = item.FindAncestor(INodeFilter2.Artifact) != null;
						bool inMarked = item.FindAncestor(INodeFilter2.Marked) != null;
						if (!inTagged && !inArtifact && !inMarked)
						{
							flag = true;
							break;
						}
					}
				}
			}
			else
			{
				if (artifact != null && ((INodeContainer)a).GetItems(INodeFilter2.Tagged).Count > 0)
				{
					flag = true;
				}
				if (tagged != null && ((INodeContainer)a).GetItems(INodeFilter2.Artifact).Count > 0)
				{
					flag = true;
				}
			}
		}
		if (flag)
		{
			AddError(StringDecoder2.GetString(1581093141), (a.GetStyle() != null) ? a.GetStyle().GetObjectId() : (-1), b, StringDecoder2.GetString(1581093166), false);
		}
	}

	/// <summary>
	/// Reports any XObject dictionary that holds one particular key.
	/// </summary>
	private void CheckReferenceXObject(INamedValueMap a, int b, int c)
	{
		if (a != null && a.ContainsKey(StringDecoder2.GetString(1581160872)))
		{
			AddError(StringDecoder2.GetString(1581093141), b, c, StringDecoder2.GetString(1581093364), false);
		}
	}

	/// <summary>
	/// Writes its own report section. A missing identifier is reported and, when allowed, added. An
	/// existing but different identifier is replaced without a report entry.
	/// </summary>
	private void UpdatePdfUaIdentifier(XmpDictionary a)
	{
		ReportWriter.WriteStartElement(StringDecoder2.GetString(1581092937));
		XmpValue xmpValue = a.GetExtensionValue(StringDecoder2.GetString(1581158192), StringDecoder2.GetString(1580465573));
		if (xmpValue == null)
		{
			if (CanModify())
			{
				a.SetExtensionValue(StringDecoder2.GetString(1581158192), StringDecoder2.GetString(1580465573), new XmpValue(GetFormatName(TargetFormat)), StringDecoder2.GetString(1581100747));
			}
			AddError(StringDecoder2.GetString(1581218789), -1, -1, string.Format(StringDecoder2.GetString(1581092973), StringDecoder2.GetString(1580247898)), true);
		}
		else if (CanModify() && xmpValue.ToString() != GetFormatName(TargetFormat))
		{
			a.SetExtensionValue(StringDecoder2.GetString(1581158192), StringDecoder2.GetString(1580465573), new XmpValue(GetFormatName(TargetFormat)), StringDecoder2.GetString(1581100747));
		}
		FlushMessages();
		ReportWriter.WriteEndElement();
	}

	protected override void OnInitialized(PdfFormatConversionOptions a)
	{
	}

	protected override bool ProcessContents(OperatorCollection a, Resources b, Stream c)
	{
		return false;
	}

	protected override string GetIntentKey()
	{
		return string.Empty;
	}

	protected override string GetVersionName(PdfFormat a)
	{
		return StringDecoder2.GetString(1581092873) + GetFormatName(a);
	}

	/// <summary>
	/// Always returns true. The minimal path only checks the document and updates the identifier.
	/// The full path runs every group in a fixed order, and CheckFonts relies on the state that
	/// InitializeState built.
	/// </summary>
	protected override bool RequiresContentPass()
	{
		InitializeState();
		if (SourceDocument.IsMinimalCheck())
		{
			CheckDocument();
			UpdatePdfUaIdentifier(Catalog.GetRootObject().GetXmpMetadata());
		}
		else
		{
			CheckDocument();
			CheckFonts();
			CheckFigures();
			CheckHeadings();
			CheckTables();
			CheckLists();
			CheckNotes();
			CheckOptionalContent();
			CheckEmbeddedFiles();
			CheckForms();
			CheckReserved();
			CheckXfa();
			CheckCatalogEntries();
			CheckAnnotations();
			CheckActions();
			CheckXObjects();
			if (!SourceDocument.SkipsMetadataUpdate())
			{
				UpdatePdfUaIdentifier(Catalog.GetRootObject().GetXmpMetadata());
			}
		}
		return true;
	}

	/// <summary>
	/// A missing modify permission fails the check only when changes are to be made. A missing copy
	/// or screen-reader permission is reported but leaves the result unchanged. Unencrypted
	/// documents pass with no entries.
	/// </summary>
	protected override bool CheckPermissions()
	{
		ReportWriter.WriteStartElement(StringDecoder2.GetString(1581104831));
		bool result = true;
		if (SourceDocument.IsEncrypted)
		{
			DraneZo.Facades.DocumentPrivilege val = new DraneZo.Facades.DocumentPrivilege(SourceDocument.Permissions);
			if (!val.AllowModifyContents && CanModify())
			{
				AddError(StringDecoder2.GetString(1581092895), -1, -1, StringDecoder2.GetString(1581092880), false);
				result = false;
			}
			if (!val.AllowCopy || !val.AllowScreenReaders)
			{
				AddError(StringDecoder2.GetString(1581092895), -1, -1, StringDecoder2.GetString(1581093093), false);
			}
		}
		FlushMessages();
		ReportWriter.WriteEndElement();
		return result;
	}

	/// <summary>
	/// Both overloads set up the base state first, then return ExecuteConversion's result.
	/// </summary>
	public override bool Initialize(XmlTextWriter a, PdfFormat b, Document c, bool d, ConvertErrorAction e)
	{
		base.Initialize(a, b, c, d, e);
		return ExecuteConversion();
	}

	public override bool Initialize(PdfFormatConversionOptions a)
	{
		base.Initialize(a);
		return ExecuteConversion();
	}

	/// <summary>
	/// Resets all per-run font state. TextHandler logs into the same messages buffer as the checks.
	/// </summary>
	private void InitializeConverter()
	{
		PageItems = new Dictionary<int, TextCollector2>();
		Context = new ConverterContext(this);
		TextHandler = new TextShowHandler(this, Context);
		TextHandler.SetLogger(messages);
		ImageRegistry = HandlerFactory2.CreateContainer(GetResourceStore());
		IccCache = new Dictionary<string, ResourceEntry>();
		ConversionFlags = new PaintFlags();
		PatchTracker = new FlowGraphBuilder(Context, GetPageItems());
	}

	/// <summary>
	/// For each page, registers the fonts in the page resources and in the XObject resources, then
	/// scans the page content and annotation forms, so every font that text uses gets an entry.
	/// </summary>
	private void CollectFonts()
	{
		foreach (PageBase item in GetDocumentState().GetPages())
		{
			if (item.GetResourceSet() != null)
			{
				RegisterFonts(item.GetResourceSet().Fonts, item.GetPage());
			}
			foreach (ICollectionItem item2 in item.GetXObjects())
			{
				if (item2.GetResourceSet() != null)
				{
					RegisterFonts(item2.GetResourceSet().Fonts, item2.GetPage());
				}
			}
			ProcessOperators(item.GetPage(), item.GetPage().Contents, item.GetPage().Resources, item.GetPage().Number, messages);
			ProcessAnnotationForms(item.GetPage(), item.GetPage().Number, messages);
		}
	}

	/// <summary>
	/// FontCollection is indexed from 1. A font id seen for the first time gets a GlyphSet tagged
	/// with the page number; a known id only records the page.
	/// </summary>
	private void RegisterFonts(FontCollection a, Page b)
	{
		if (a == null)
		{
			return;
		}
		int num = a.Count;
		for (int i = 0; i < num; i++)
		{
			Font item = a[i + 1];
			if (item == null || item.GetFontHost() == null)
			{
				continue;
			}
			IFontHost val = item.GetFontHost();
			if (!GetPageItems().ContainsKey(val.GetObjectId()))
			{
				GetPageItems()[val.GetObjectId()] = new GlyphSet(val, ClassifyFont(val), TextHandler, b.Number);
			}
			else
			{
				GetPageItems()[val.GetObjectId()].RecordCode(b.Number);
			}
		}
	}

	/// <summary>
	/// Null or empty content is skipped. Each text segment with non-empty text is assigned to a
	/// GlyphSet keyed by its font's original object id, and the font may be replaced along the way.
	/// </summary>
	protected override void ProcessOperators(Page a, OperatorCollection b, Resources c, int d, EntryCache e)
	{
		if (b == null || b.IsEmptyCollection())
		{
			return;
		}
		TextExtractor extractor = new TextExtractor(a, c, (BaseOperatorCollection)b);
		// Searching for an empty string returns every text run on the page.
		QueryState[] array = extractor.SearchText(string.Empty, false);
		// The engine session is ended in finally, so an exception inside the loop still closes it.
		try
		{
			extractor.GetEngine().BeginSession();
			for (int i = 0; i < array.Length; i++)
			{
				QueryState state = array[i];
				for (int j = 0; j < state.Items.Length; j++)
				{
					TextSegment3 segment = state.Items[j];
					IFontHost font = segment.GetGraphicsState().GetFont();
					int renderingMode = segment.GetGraphicsState().GetRenderingMode();
					int fontId = font.GetObjectId();
					if (string.IsNullOrEmpty(segment.GetCharacters().GetText()))
					{
						continue;
					}
					// A font not seen yet, or any segment with rendering mode 3, is classified
					// afresh and gets a new GlyphSet that replaces the existing entry.
					if (!GetPageItems().ContainsKey(fontId) || renderingMode == 3)
					{
						GlyphResolver kind = ClassifyFont(font);
						switch (kind)
						{
						// Vertical fonts are replaced only when the rendering mode is not 3.
						case GlyphResolver.Vertical:
							if (renderingMode != 3)
							{
								font = FixVerticalFont(segment, font, a);
							}
							break;
						case GlyphResolver.NotEmbedded:
							font = FixNotEmbeddedFont(font as FontResource, fontId, segment, d);
							break;
						case GlyphResolver.TrueType:
							font = ReplaceTrueTypeFont(font, fontId, segment, d);
							break;
						}
						GetPageItems()[fontId] = new GlyphSet(font, kind, TextHandler, d);
						// When a different font was swapped in, it is stored as the secondary
						// source so later segments of the same font reuse it.
						if (kind != GlyphResolver.Embedded && fontId != font.GetObjectId())
						{
							GetPageItems()[fontId].SetSecondarySource(font);
						}
					}
					else if (GetPageItems()[fontId].GetRenderContext() != GlyphResolver.Embedded)
					{
						// For a known font that is not Embedded: a stored replacement is reused by
						// re-encoding the segment text into it; otherwise the repair for the
						// recorded class runs again.
						if (GetPageItems()[fontId].GetSecondarySource() != null)
						{
							string text = segment.Encoder.Encode(GetPageItems()[fontId].GetSecondarySource()).GetValue();
							segment.ApplyStyleChange(GetPageItems()[fontId].GetSecondarySource(), text, false);
						}
						else
						{
							switch (GetPageItems()[fontId].GetRenderContext())
							{
							case GlyphResolver.Vertical:
								font = FixVerticalFont(segment, font, a);
								break;
							case GlyphResolver.NotEmbedded:
								font = FixNotEmbeddedFont(font as FontResource, fontId, segment, d);
								break;
							case GlyphResolver.TrueType:
								font = ReplaceTrueTypeFont(font, fontId, segment, d);
								break;
							}
							// Unlike the first-use branch, the replacement is stored here only
							// when CanModify().
							if (CanModify() && fontId != font.GetObjectId())
							{
								GetPageItems()[fontId].SetSecondarySource(font);
							}
						}
					}
					GetPageItems()[fontId].ProcessPage(segment, a);
					// The current page number is recorded unless it is already the last entry.
					// Example: a list [1, 3] stays as it is for a segment on page 3 and gets 4
					// recorded for page 4.
					if (GetPageItems()[fontId].GetCodeList()[GetPageItems()[fontId].GetCodeList().Length - 1] != d)
					{
						GetPageItems()[fontId].RecordCode(d);
					}
					// For SpectrumChannel fonts, a segment with rendering mode 3 marks the set
					// pending; any other segment marks it complete the first time.
					if (GetPageItems()[fontId].GetContent() is SpectrumChannel)
					{
						if (renderingMode == 3)
						{
							(GetPageItems()[fontId] as GlyphSet).MarkPending();
						}
						else if (!(GetPageItems()[fontId] as GlyphSet).IsComplete())
						{
							(GetPageItems()[fontId] as GlyphSet).MarkComplete();
						}
					}
				}
			}
		}
		finally
		{
			extractor.GetEngine().EndSession();
		}
	}

	/// <summary>
	/// Produces two report sections: language first, then fonts. Fonts are collected and checked
	/// one by one, pending changes are applied when allowed, affected pages are processed, and
	/// resources are released before flushing.
	/// </summary>
	private void CheckFonts()
	{
		ReportWriter.WriteStartElement(StringDecoder2.GetString(1580483930));
		AddLanguageNotice();
		CheckLanguages();
		FlushMessages();
		ReportWriter.WriteEndElement();
		ReportWriter.WriteStartElement(StringDecoder2.GetString(1580464254));
		CollectFonts();
		foreach (int key in GetPageItems().Keys)
		{
			CheckFont(GetPageItems()[key], messages);
		}
		if (CanModify())
		{
			ApplyPendingFixes();
		}
		ProcessPagesWith(messages, GetPagesNeedingUpdate());
		foreach (int key2 in GetPageItems().Keys)
		{
			GetPageItems()[key2].ReleaseResources();
		}
		FlushMessages();
		ReportWriter.WriteEndElement();
	}

	/// <summary>
	/// Skips fonts that are neither Embedded nor NotEmbedded unless they have a replacement, and
	/// fonts without resources. The first page that used the font labels every entry for it.
	/// </summary>
	private void CheckFont(TextCollector2 a, FontNameRewriter b)
	{
		if ((a.GetRenderContext() != GlyphResolver.Embedded && a.GetRenderContext() != GlyphResolver.NotEmbedded && a.GetSecondarySource() == null) || a.GetResources() == null)
		{
			return;
		}
		IFontHost val = a.GetContent();
		int arg = a.GetCodeList()[0];
		SignatureSlot val2 = new SignatureSlot(a, arg, b, Context);
		if (val is PdfFontWrapper)
		{
			CheckWrappedFont(val as PdfFontWrapper, a, b, arg);
		}
		else if (val is SpectrumChannel)
		{
			CheckTrueTypeFont(val as SpectrumChannel, val2, arg);
		}
		else if (val is TextMeasurer7)
		{
			CheckType1Font(val as TextMeasurer7, a, arg);
		}
		// After the type-specific checks, the stream reader, Unicode repair, program repair and
		// descriptor step run for every checked font; Reset then clears the collector.
		ContentFactory.CreateStreamReader(val2).Run();
		RepairUnicodeMapping(a);
		RepairFontProgram(val2);
		ObjectFactory7.CreateDescriptor(val2, StringDecoder2.GetString(1581093698)).Execute();
		a.Reset();
	}

	/// <summary>
	/// Only glyphs with no character and fewer than two indices are examined. The repairer is
	/// created on first need: WrappedFontRepairer when the content resolves to a PdfFontWrapper,
	/// otherwise LayoutGlyphRepairer.
	/// </summary>
	private void RepairUnicodeMapping(TextCollector2 a)
	{
		BoundElement element = a.GetContent() as BoundElement;
		PdfFontWrapper val = GlyphHelper.ResolveCanvas(a.GetContent());
		bool flag = val != null;
		IGlyphRepairer repairer = null;
		FontCharacterKey[] array = a.GetGlyphs();
		foreach (FontCharacterKey val3 in array)
		{
			if (val3.GetSymbol() == 0 && val3.GetIndices().Length < 2)
			{
				if (repairer == null)
				{
					repairer = (flag ? ((IGlyphRepairer)new WrappedFontRepairer(val, this)) : ((IGlyphRepairer)new LayoutGlyphRepairer(element)));
				}
				// TryRepair returns true exactly when the glyph still has no character, so both
				// tests agree. When changes are not allowed, the first error ends the loop;
				// otherwise every such glyph is reported.
				if (repairer.TryRepair(val3) || val3.GetSymbol() == 0)
				{
					AddError(StringDecoder2.GetString(1581145595), element.GetObjectId(), a.GetCodeList()[0], StringDecoder2.GetString(1581145387), true);
					if (!CanModify())
					{
						break;
					}
					// Takes the character from the font layout at the glyph's font id, using a
					// space when that gives '\0', and records the mapping in the owner's context.
					char c = element.GetTextLayout().GetCharAt((int)val3.GetFontId(), true);
					if (c == '\0')
					{
						c = ' ';
					}
					val3.SetSymbol(c);
					if (element.GetOwner() != null)
					{
						element.GetOwner().GetContext().AddMapping(val3.GetFontId(), c);
					}
				}
			}
		}
	}

	/// <summary>
	/// Subset fonts also get the ToUnicode and CIDSet checks on their wrapped FontFile.
	/// </summary>
	private void CheckWrappedFont(PdfFontWrapper a, TextCollector2 b, FontNameRewriter c, int d)
	{
		ProcessFileSpecification(a, a.GetObjectId(), d, c, StringDecoder2.GetString(1581093713));
		CheckFontDescriptor(a, b, d);
		if (a.IsSubset())
		{
			FontFile fontFile = a.GetWrappedTarget() as FontFile;
			CheckToUnicode(fontFile, b, d);
			CheckCidSet(fontFile, b, d);
		}
	}

	/// <summary>
	/// Applies only when the collector has a span record, which is also what the new map is built
	/// from.
	/// </summary>
	private void CheckToUnicode(FontFile a, TextCollector2 b, int c)
	{
		if (!b.HasSpanRecord())
		{
			return;
		}
		if (a.GetToUnicode() == null)
		{
			AddError(StringDecoder2.GetString(1581093734), a.GetObjectId(), c, string.Format(StringDecoder2.GetString(1581099108), DocumentAccess.GetDefaultSettings().GetFontName(a)), true);
			if (CanModify())
			{
				a.EncodingMap(b.GetSpanRecord());
			}
		}
	}

	/// <summary>
	/// A font without a CIDSet is not checked. GlyphMapper3 layouts are checked glyph by glyph; all
	/// others need a ScriptSession resource and are checked through its mapping.
	/// </summary>
	private void CheckCidSet(FontFile a, TextCollector2 b, int c)
	{
		if (a.GetDescriptor().GetCidSet() == null)
		{
			return;
		}
		if (a.GetTextLayout() is GlyphMapper3)
		{
			CheckCidSetForGlyphs(a, b, c);
			return;
		}
		ScriptSession session = b.GetResources() as ScriptSession;
		if (session == null)
		{
			return;
		}
		CheckCidSetForMapping(a, session, b, c);
	}

	/// <summary>
	/// Every glyph must be a SymbolKey whose raw value the CIDSet contains. A glyph that is not a
	/// SymbolKey is reported as not repairable and ends the check. The first missing value is
	/// repairable and, when allowed, triggers a rebuild of the CIDSet for all glyphs.
	/// </summary>
	private void CheckCidSetForGlyphs(FontFile a, TextCollector2 b, int c)
	{
		if (a.GetToUnicode() == null)
		{
			return;
		}
		bool flag = true;
		GlyphInfo[] array = b.GetResources().GetGlyphTable().GetItems();
		for (int i = 0; i < array.Length; i++)
		{
			SymbolKey val = array[i] as SymbolKey;
			if (val == null)
			{
				AddError(StringDecoder2.GetString(1581093751), a.GetObjectId(), c, string.Format(StringDecoder2.GetString(1581144885), DocumentAccess.GetDefaultSettings().GetFontName(a)), false);
				return;
			}
			if (!a.GetDescriptor().GetCidSet().Contains((int)val.GetRawValue()))
			{
				AddError(StringDecoder2.GetString(1581093751), a.GetObjectId(), c, string.Format(StringDecoder2.GetString(1581144885), DocumentAccess.GetDefaultSettings().GetFontName(a)), true);
				flag = false;
				break;
			}
		}
		if (CanModify() && !flag)
		{
			a.GetDescriptor().GetCidSet().Rebuild(array.Length);
		}
	}

	/// <summary>
	/// An unlocked session cannot be checked and is reported as not repairable. Otherwise all
	/// mapped values must be in the CIDSet, and missing ones are added when allowed.
	/// </summary>
	private void CheckCidSetForMapping(FontFile a, ScriptSession b, TextCollector2 c, int d)
	{
		if (!b.IsLocked())
		{
			AddError(StringDecoder2.GetString(1581093751), a.GetObjectId(), d, string.Format(StringDecoder2.GetString(1581144885), DocumentAccess.GetDefaultSettings().GetFontName(a)), false);
			return;
		}
		ushort[] val = b.GetMapping();
		if (!a.GetDescriptor().GetCidSet().ContainsAll(val))
		{
			AddError(StringDecoder2.GetString(1581093751), a.GetObjectId(), d, string.Format(StringDecoder2.GetString(1581144885), DocumentAccess.GetDefaultSettings().GetFontName(a)), true);
			if (!CanModify())
			{
				return;
			}
			a.GetDescriptor().GetCidSet().AddAll(val);
		}
	}

	/// <summary>
	/// The descriptor's symbolic flag picks the branch. A missing descriptor is written straight to
	/// the report, outside the messages buffer, so it appears before the section's buffered
	/// entries.
	/// </summary>
	private void CheckTrueTypeFont(SpectrumChannel a, SignatureSlot b, int c)
	{
		string d = StringDecoder2.GetString(1581093636);
		if (a.GetDescriptor() == null)
		{
			WriteReportEntry(StringDecoder2.GetString(1580487510), d, a.GetObjectId().ToString(), c.ToString(), string.Format(StringDecoder2.GetString(1581099247), DocumentAccess.GetDefaultSettings().GetFontName(a)), false, null);
			return;
		}
		if ((a.GetDescriptor().GetFlags() & FontFlags.Symbolic) == 0)
		{
			CheckNonSymbolicFont(a, b, c, d);
			return;
		}
		CheckSymbolicFont(a, b, c, d);
	}

	/// <summary>
	/// No encoding means nothing to check. A missing or empty cmap table ends the check after the
	/// encoding test.
	/// </summary>
	private void CheckNonSymbolicFont(SpectrumChannel a, SignatureSlot b, int c, string d)
	{
		if (a.Encoding() == null)
		{
			return;
		}
		CheckFontSubtype(a, b, c, d);
		OpenTypeFont openType = b.Collector.GetResources() as OpenTypeFont;
		if (openType.GetTables().GetCmapTable() == null || openType.GetTables().GetCmapTable().GetSubtables().Length == 0)
		{
			AddError(d, a.GetObjectId(), c, string.Format(StringDecoder2.GetString(1581093659), DocumentAccess.GetDefaultSettings().GetFontName(a)), false);
			return;
		}
		INamedValueMap val = a.Encoding().GetDictionary();
		if (val != null && val.ContainsKey(StringDecoder2.GetString(1580212074)))
		{
			CheckFontFlags(a, b, c, d, val);
		}
		// Table validation is skipped for fonts marked pending.
		if (!(b.Collector as GlyphSet).IsPending())
		{
			ContentFactory.CreateTable(a, b, c, d, false).Validate();
		}
	}

	/// <summary>
	/// A symbolic font must not have an encoding; when allowed, the entry is removed. The cmap must
	/// then be present, and a font with no (3,0) subtable and more than one subtable gets an extra
	/// step.
	/// </summary>
	private void CheckSymbolicFont(SpectrumChannel a, SignatureSlot b, int c, string d)
	{
		if (a.Encoding() != null)
		{
			AddError(StringDecoder2.GetString(1581093636), a.GetObjectId(), c, string.Format(StringDecoder2.GetString(1581099927), DocumentAccess.GetDefaultSettings().GetFontName(a)), true);
			if (CanModify())
			{
				a.GetDictionary().RemoveChild(StringDecoder2.GetString(1580571784));
			}
		}
		OpenTypeFont openType = b.Collector.GetResources() as OpenTypeFont;
		if (openType.GetTables().GetCmapTable() == null || openType.GetTables().GetCmapTable().GetSubtables().Length == 0)
		{
			AddError(d, a.GetObjectId(), c, string.Format(StringDecoder2.GetString(1581093659), DocumentAccess.GetDefaultSettings().GetFontName(a)), false);
			return;
		}
		if (openType.GetTables().GetCmapTable().FindSubtables(3, 0).Length == 0 && openType.GetTables().GetCmapTable().GetSubtables().Length != 1)
		{
			ContentFactory.CreateNamedItem(b, d).Apply();
		}
		if (!(b.Collector as GlyphSet).IsPending())
		{
			ContentFactory.CreateTable(a, b, c, d, true).Validate();
		}
	}

	/// <summary>
	/// A name encoding must be MacRoman or WinAnsi. A dictionary encoding must have a base key
	/// holding one of those two. Anything else is reported and, when allowed, set to WinAnsi.
	/// </summary>
	protected void CheckFontSubtype(SpectrumChannel a, SignatureSlot b, int c, string d)
	{
		if (a.Encoding().HasYuv())
		{
			if (a.Encoding().ToString() != KeywordTable2.FormatName(ImageFormat2.MacRoman) && a.Encoding().ToString() != KeywordTable2.FormatName(ImageFormat2.WinAnsi))
			{
				AddError(d, a.GetObjectId(), c, string.Format(StringDecoder2.GetString(1581099859), DocumentAccess.GetDefaultSettings().GetFontName(a)), true);
				if (CanModify())
				{
					a.GetDictionary().AddChild(StringDecoder2.GetString(1580571784), PdfObjectFactory.CreateName(KeywordTable2.FormatName(ImageFormat2.WinAnsi)));
				}
			}
			return;
		}
		INamedValueMap val = a.Encoding().GetDictionary();
		if (val != null && (!val.ContainsKey(StringDecoder2.GetString(1581129906)) || (val.GetChild(StringDecoder2.GetString(1581129906)).ToString() != KeywordTable2.FormatName(ImageFormat2.MacRoman) && val.GetChild(StringDecoder2.GetString(1581129906)).ToString() != KeywordTable2.FormatName(ImageFormat2.WinAnsi))))
		{
			AddError(d, a.GetObjectId(), c, string.Format(StringDecoder2.GetString(1581099859), DocumentAccess.GetDefaultSettings().GetFontName(a)), true);
			if (CanModify())
			{
				if (val.ContainsKey(StringDecoder2.GetString(1581129906)))
				{
					val.RemoveChild(StringDecoder2.GetString(1581129906));
				}
				val.SetChild(StringDecoder2.GetString(1581129906), PdfObjectFactory.CreateName(KeywordTable2.FormatName(ImageFormat2.WinAnsi)));
			}
		}
	}

	/// <summary>
	/// Every name in the differences list must map to a character. The first that maps to 0 is
	/// reported and, when allowed, the whole key is removed. If all names map, the font must be a
	/// subset whose cmap has exactly one (3,1) subtable; otherwise the key is reported and removed
	/// as well.
	/// </summary>
	protected void CheckFontFlags(SpectrumChannel a, SignatureSlot b, int c, string d, INamedValueMap e)
	{
		string keyName;
		IMutableNodeList differences;
		TextKeyResolver.ReadKeyNames(a, out keyName, out differences);
		if (differences == null)
		{
			return;
		}
		bool flag = true;
		for (int i = 0; i < differences.GetCount(); i++)
		{
			IStreamObject obj = differences[i];
			if (obj.HasYuv() && CharacterMapper3.ReadCharLocked(obj.GetYuv().GetValue()) == 0)
			{
				flag = false;
				AddError(d, a.GetObjectId(), c, string.Format(StringDecoder2.GetString(1581093852), DocumentAccess.GetDefaultSettings().GetFontName(a)), true);
				if (!CanModify())
				{
					break;
				}
				e.RemoveChild(StringDecoder2.GetString(1580212074));
				return;
			}
		}
		if (!flag)
		{
			return;
		}
		bool flag2 = false;
		if (a.IsSubset())
		{
			flag2 = (b.Collector.GetResources() as OpenTypeFont).GetTables().GetCmapTable().FindSubtables(3, 1).Length == 1;
		}
		if (!flag2)
		{
			AddError(d, a.GetObjectId(), c, string.Format(StringDecoder2.GetString(1581093852), DocumentAccess.GetDefaultSettings().GetFontName(a)), true);
			if (CanModify())
			{
				e.RemoveChild(StringDecoder2.GetString(1580212074));
			}
		}
	}

	/// <summary>
	/// Only subset fonts reach CheckCharSet.
	/// </summary>
	private void CheckType1Font(TextMeasurer7 a, TextCollector2 b, int c)
	{
		if (a.IsSubset())
		{
			CheckCharSet(a, b, c);
		}
	}

	/// <summary>
	/// Glyph names come from one of three sources: CompactFontFormat fonts use their metrics
	/// session, FontRequest fonts use the fallback font's session, and the rest use the collector's
	/// glyph table.
	/// </summary>
	private void CheckCharSet(TextMeasurer7 a, TextCollector2 b, int c)
	{
		if (a.GetDescriptor().GetCharSet() == null)
		{
			return;
		}
		if (a.GetFontInfo().GetFormat() == FontFormat.CompactFontFormat)
		{
			CheckCharSetMapping(a, a.GetMetrics() as ScriptSession, b, c);
		}
		else if (a.GetFontInfo() is FontRequest)
		{
			OpenTypeFont openType = b.GetResources() as OpenTypeFont;
			CheckCharSetMapping(a, openType.GetFallbackFont() as ScriptSession, b, c);
		}
		else
		{
			GlyphInfo[] array = b.GetResources().GetGlyphTable().GetItems();
			bool flag = true;
			int num = 0;
			for (int i = 0; i < array.Length; i++)
			{
				LabelValue2 label = array[i] as LabelValue2;
				// The first non-empty label missing from the character set is reported. When
				// allowed, that label and every later missing label are added in one call.
				if (!label.GetText().Equals(LabelValue2.GetEmptyInstance().GetText()) && !a.GetDescriptor().GetCharSet().ContainsKey(label.GetText()))
				{
					AddError(StringDecoder2.GetString(1581093751), a.GetObjectId(), c, string.Format(StringDecoder2.GetString(1581099050), a.GetObjectId()), true);
					flag = false;
					num = i;
					break;
				}
			}
			if (CanModify() && !flag)
			{
				List<LabelValue2> list = new List<LabelValue2>();
				list.Add(array[num] as LabelValue2);
				for (int j = num + 1; j < array.Length; j++)
				{
					LabelValue2 label2 = array[j] as LabelValue2;
					if (!a.GetDescriptor().GetCharSet().ContainsKey(label2.GetText()) && !label2.GetText().Equals(LabelValue2.GetEmptyInstance().GetText()))
					{
						list.Add(label2);
					}
				}
				a.GetDescriptor().GetCharSet().AddItems(list.ToArray());
				a.GetDescriptor().SetCharSet(a.GetDescriptor().GetCharSet());
			}
		}
	}

	/// <summary>
	/// Index 0 of the mapping is skipped. The first name missing from the character set is
	/// reported; when allowed, it and all later missing names are added and the set is stored back.
	/// </summary>
	private void CheckCharSetMapping(TextMeasurer7 a, ScriptSession b, TextCollector2 c, int d)
	{
		if (b == null)
		{
			return;
		}
		bool flag = true;
		ushort[] array = b.GetMapping();
		string text = null;
		int num = 0;
		NameTable7 names = b.Encoding() as NameTable7;
		for (int i = 1; i < array.Length; i++)
		{
			text = names.GetNameAt(array[i]);
			if (text != null && !text.Equals(LabelValue2.GetEmptyInstance().GetText()) && !a.GetDescriptor().GetCharSet().ContainsKey(text))
			{
				AddError(StringDecoder2.GetString(1581093751), a.GetObjectId(), d, string.Format(StringDecoder2.GetString(1581099050), a.GetObjectId()), true);
				flag = false;
				num = i;
				break;
			}
		}
		if (CanModify() && !flag)
		{
			List<string> list = new List<string>();
			list.Add(text);
			for (int j = num + 1; j < array.Length; j++)
			{
				text = names.GetNameAt(array[j]);
				if (text != null && !text.Equals(LabelValue2.GetEmptyInstance().GetText()) && !a.GetDescriptor().GetCharSet().ContainsKey(text))
				{
					list.Add(text);
				}
			}
			a.GetDescriptor().GetCharSet().AddNames(list.ToArray());
			a.GetDescriptor().SetCharSet(a.GetDescriptor().GetCharSet());
		}
	}

	/// <summary>
	/// Skipped when the font's parser is a CMapAdapter.
	/// </summary>
	private void CheckFontDescriptor(PdfFontWrapper a, TextCollector2 b, int c)
	{
		if (!(a.GetFontObject().BuildParser() is CMapAdapter) && !IsDescriptorCompatible(a.GetWrappedTarget().FontDescriptor(), a.GetFontObject().GetSource()))
		{
			AddError(StringDecoder2.GetString(1581093783), a.GetObjectId(), c, StringDecoder2.GetString(1581093796), false);
		}
	}

	/// <summary>
	/// Family and style must match by name, and the descriptor's weight must be at least the
	/// source's weight. Example: 700 against 400 passes, and 400 against 700 fails. A null on
	/// either side fails.
	/// </summary>
	private bool IsDescriptorCompatible(FontDescriptorData a, FontDescriptor6 b)
	{
		if (a != null && b != null && GlyphHelper.HasNameEquals(a.GetFontFamily(), b.GetFamilyName()) && GlyphHelper.HasNameEquals(a.GetFontStyle(), b.GetStyleName()))
		{
			return a.GetFontWeight().IntValue() >= b.GetWeight();
		}
		return false;
	}

	/// <summary>
	/// Takes the first table from the font's own info or, failing that, from the resource node's
	/// context. A SizedEntry triggers the CID mapping repair, and then a handler runs if one is
	/// created.
	/// </summary>
	private void RepairFontProgram(SignatureSlot a)
	{
		IFontHost font = a.Collector.GetContent();
		IDocumentNode3 node = a.Collector.GetResources();
		ResourceKey5 val = null;
		if (font.GetFontInfo() != null)
		{
			val = font.GetFontInfo().GetTables()[0];
		}
		else if (font.GetMetrics().GetFontInfo() != null)
		{
			val = node.Context().GetTables()[0];
		}
		if (val is SizedEntry)
		{
			GlyphHelper.RepairCidMapping(font as BoundElement, node, a);
		}
		IContentHandler handler = HandlerFactory2.CreateHandler(a, StringDecoder2.GetString(1581093376));
		if (handler != null)
		{
			handler.Handle();
		}
	}

	/// <summary>
	/// The order of tests matters. A vertical font is Vertical even if it is a subset, and a
	/// symbolic standard font is Symbolic even if it is TrueType. Only subset fonts that match no
	/// earlier class count as Embedded.
	/// </summary>
	internal static GlyphResolver ClassifyFont(IFontHost a)
	{
		if (a.IsVerticalLayout())
		{
			return GlyphResolver.Vertical;
		}
		if (IsSymbolicStandardFont(a))
		{
			return GlyphResolver.Symbolic;
		}
		if (GlyphHelper.IsTrueTypeFont(a, a.GetFontInfo()))
		{
			return GlyphResolver.TrueType;
		}
		if (a.IsSubset())
		{
			return GlyphResolver.Embedded;
		}
		return GlyphResolver.NotEmbedded;
	}

	/// <summary>
	/// Each of two layer-name markers requires an embedded file whose header signature equals the
	/// constant paired with that marker. Anything else is not symbolic.
	/// </summary>
	private static bool IsSymbolicStandardFont(IFontHost a)
	{
		if (a.GetLayer() == null)
		{
			return false;
		}
		if (a.GetLayer().GetValue().Contains(StringDecoder2.GetString(1581142401)) && a.GetDescriptor() != null && a.GetDescriptor().GetEmbeddedFile() != null && a.GetDescriptor().GetEmbeddedFile().GetHeader().GetSignature() == 25154L)
		{
			return true;
		}
		if (a.GetLayer().GetValue().Contains(StringDecoder2.GetString(1581142443)) && a.GetDescriptor() != null && a.GetDescriptor().GetEmbeddedFile() != null)
		{
			return a.GetDescriptor().GetEmbeddedFile().GetHeader().GetSignature() == 28028L;
		}
		return false;
	}

	/// <summary>
	/// Non-vertical fonts pass through unchanged. For documents below version 1.3, a cached or
	/// newly built SpectrumChannel is tried first. If none can be built, the general path loads a
	/// substitute through a styled run and caches it.
	/// </summary>
	private IFontHost FixVerticalFont(TextSegment3 a, IFontHost b, Page c)
	{
		if (!b.IsVerticalLayout())
		{
			return b;
		}
		AddError(StringDecoder2.GetString(1581093399), b.GetObjectId(), c.Number, string.Format(StringDecoder2.GetString(1581099606), b.GetLayer()), true);
		if (CanModify())
		{
			IFontHost val = null;
			if (SourceDocument.rawDocument.GetVersion() < 1.3)
			{
				if (replacedFonts.ContainsKey(b.GetObjectId()))
				{
					val = replacedFonts[b.GetObjectId()];
				}
				else
				{
					val = CreateReplacementFont(b, c);
					if (val != null)
					{
						replacedFonts.Add(b.GetObjectId(), val);
					}
				}
				if (val != null)
				{
					// The segment text is re-encoded for the replacement before the replacement is
					// applied.
					string s = a.Encoder.Encode(val).GetValue();
					a.ApplyStyleChange(val, s, false);
					return a.GetGraphicsState().GetFont();
				}
			}
			if (replacedFonts.ContainsKey(b.GetObjectId()))
			{
				val = replacedFonts[b.GetObjectId()];
				string s = a.Encoder.Encode(val).GetValue();
				a.ApplyStyleChange(val, s, false);
				return a.GetGraphicsState().GetFont();
			}
			FontFile2 fontFile = FontResolver8.GetSubstitutionForFont(b).GetFontFile();
			a.CreateStyledRun(PdfObjectFactory.LoadFontFromCache(b.GetResolvedSettings(), fontFile), true, true, a.GetCharacters().GetText(), FontFlags3.Substitute, b, (Font)null);
			val = a.GetGraphicsState().GetFont();
			if (val != null)
			{
				replacedFonts.Add(b.GetObjectId(), val);
				return val;
			}
			return a.GetGraphicsState().GetFont();
		}
		return b;
	}

	/// <summary>
	/// Returns null unless the substitute loads as an OpenTypeFont.
	/// </summary>
	private IFontHost CreateReplacementFont(IFontHost a, Page b)
	{
		if (!(PdfObjectFactory.LoadFontFromCache(a.GetResolvedSettings(), FontResolver8.GetSubstitutionForFont(a).GetFontFile()) is OpenTypeFont openType))
		{
			return null;
		}
		return new SpectrumChannel((DocumentContext)b.Resources.ownerContext, openType);
	}

	/// <summary>
	/// Subset fonts and text with rendering mode 3 are left alone, and fonts without strikeout go
	/// to SubstituteFont. The rest are reported, repairable only when not vertical. A font that is
	/// not embedded gets a second error and is kept.
	/// </summary>
	private IFontHost FixNotEmbeddedFont(FontResource a, int b, TextSegment3 c, int d)
	{
		if (a.IsSubset())
		{
			return a;
		}
		if (c.GetGraphicsState().GetRenderingMode() == 3)
		{
			return a;
		}
		if (!a.HasStrikeout())
		{
			return SubstituteFont(a, b, c, d);
		}
		bool flag = !a.IsVerticalLayout();
		AddError(StringDecoder2.GetString(1581093399), b, d, string.Format(StringDecoder2.GetString(1581099606), DocumentAccess.GetDefaultSettings().GetFontName(a)), flag);
		if (!IsFontEmbedded((IFontHost)a))
		{
			AddError(StringDecoder2.GetString(1581093399), b, d, string.Format(StringDecoder2.GetString(1581099633), a.GetPostScriptName()), false);
			return a;
		}
		if (CanModify() && flag)
		{
			return ResolveFont(a, GetPageItems());
		}
		return a;
	}

	/// <summary>
	/// With no substitution found, the font is registered as missing and reported as not
	/// repairable.
	/// </summary>
	private IFontHost SubstituteFont(FontResource a, int b, TextSegment3 c, int d)
	{
		FontSubstitution val = FontResolver8.FindSubstitution(a.GetPostScriptName(), true, true);
		if (val != null)
		{
			return ApplySubstitution(val, a, b, c, d);
		}
		ConversionOptions.RegisterMissingFont(a.GetPostScriptName());
		AddError(StringDecoder2.GetString(1581093399), b, d, string.Format(StringDecoder2.GetString(1581099606), DocumentAccess.GetDefaultSettings().GetFontName(a)), false);
		return a;
	}

	/// <summary>
	/// With InspectOnly, only reports. A substitute that is not embedded is reported and the
	/// original is kept; otherwise the segment is rewritten with the substitute and the new current
	/// font is returned.
	/// </summary>
	private IFontHost ApplySubstitution(FontSubstitution a, IFontHost b, int c, TextSegment3 d, int e)
	{
		AddError(StringDecoder2.GetString(1581093399), c, e, string.Format(StringDecoder2.GetString(1581099606), DocumentAccess.GetDefaultSettings().GetFontName(b)), true);
		if (InspectOnly)
		{
			return b;
		}
		IDocumentNode3 substitute = PdfObjectFactory.LoadFontFromCache(b.GetResolvedSettings(), a.GetFontFile());
		if (!IsFontEmbedded(substitute))
		{
			AddError(StringDecoder2.GetString(1581093399), c, e, string.Format(StringDecoder2.GetString(1581099633), substitute.Author()), false);
			ConversionOptions.RegisterMissingFont(b.GetPostScriptName());
			return b;
		}
		d.CreateStyledRun(substitute, false, true, d.GetCharacters().GetText(), FontFlags3.Substitute, b, (Font)null);
		GetFontId(d.GetGraphicsState().GetFont());
		return d.GetGraphicsState().GetFont();
	}

	/// <summary>
	/// Always reports. Unless InspectOnly is set, it rewrites the segment with the substitute font
	/// and returns the font that is now current.
	/// </summary>
	private IFontHost ReplaceTrueTypeFont(IFontHost a, int b, TextSegment3 c, int d)
	{
		AddError(StringDecoder2.GetString(1581093412), a.GetObjectId(), d, string.Format(StringDecoder2.GetString(1581093435), a.GetLayer()), true);
		if (InspectOnly)
		{
			return a;
		}
		FontFile2 fontFile = FontResolver8.GetSubstitutionForFont(a).GetFontFile();
		c.CreateStyledRun(PdfObjectFactory.LoadFontFromCache(a.GetResolvedSettings(), fontFile), true, true, c.GetCharacters().GetText(), FontFlags3.Substitute, a, (Font)null);
		return c.GetGraphicsState().GetFont();
	}

	/// <summary>
	/// Uses the font's encoding name, or its family and style string, to decide whether a lookup
	/// table applies. It then maps the glyph code through the encoding.
	/// </summary>
	private sealed class WrappedFontRepairer : LayoutGlyphRepairer
	{
		private readonly PdfFontWrapper font;

		private readonly PdfFormat2Handler owner;

		public WrappedFontRepairer(PdfFontWrapper a, PdfFormat2Handler b) : base(a)
		{
			font = a;
			owner = b;
		}

		public override bool TryRepair(FontCharacterKey a)
		{
			bool flag = false;
			if (font.Encoding() != null && font.Encoding().HasYuv())
			{
				string text = font.Encoding().GetYuv().GetValue();
				flag = ResourceKeyRegistry.GetInstance().ContainsPrimaryKey(text);
			}
			// Builds the secondary key from family and style and strips one substring before the
			// lookup.
			string a2 = string.Format(StringDecoder2.GetString(1580466637), font.GetWrappedTarget().FontDescriptor().GetFontFamily(), font.GetWrappedTarget().FontDescriptor().GetFontStyle());
			a2 = a2.Replace(StringDecoder2.GetString(1580726296), string.Empty);
			if (!flag)
			{
				flag = ResourceKeyRegistry.GetInstance().ContainsSecondaryKey(a2);
			}
			if (!flag)
			{
				return false;
			}
			TextFontHandler val = font.GetTextLayout() as TextFontHandler;
			int num = val.GetEncoding().MapCode((char)a.GetFontId());
			// Non-embedded fonts other than two named ones map through the resolved font.
			// Otherwise a resource named from the key plus a suffix is resolved through the
			// owner's shared locator.
			if (!val.IsEmbedded() && a2 != StringDecoder2.GetString(1581129938) && a2 != StringDecoder2.GetString(1581129977))
			{
				a.SetSymbol(val.GetResolvedFont().MapCode((char)num));
			}
			else
			{
				string text = a2 + StringDecoder2.GetString(1581129950);
				if (owner.cmapLocator == null)
				{
					owner.cmapLocator = ContentFactory.CreateDefaultContext();
				}
				ChartHost val2 = owner.cmapLocator.Resolve(text);
				if (val2 != null)
				{
					a.SetSymbol((char)val2.GetContext().Lookup((uint)num));
				}
			}
			// Returns true when the glyph still has no character, which the caller treats as a
			// failed repair.
			return a.GetSymbol() == '\0';
		}
	}

	/// <summary>
	/// Repairs by glyph name: it reads the glyph's name from the layout's key table and converts
	/// that name to a character.
	/// </summary>
	private class LayoutGlyphRepairer : IGlyphRepairer
	{
		private readonly BoundElement element;

		public LayoutGlyphRepairer(BoundElement a)
		{
			element = a;
		}

		public virtual bool TryRepair(FontCharacterKey a)
		{
			bool flag = false;
			// Fonts with a special name are always tried; others are tried only when the layout's
			// use flag is set.
			flag = ((!GlyphHelper.IsSpecialFontName(element)) ? (element.GetTextLayout() as TextKeyResolver).GetUseFlag() : true);
			if (!flag)
			{
				return false;
			}
			string text = (element.GetTextLayout() as TextKeyResolver).GetKeyTable().GetName((int)a.GetFontId());
			a.SetSymbol(CharacterMapper3.ReadCharLocked(text));
			return a.GetSymbol() == '\0';
		}
	}

	/// <summary>
	/// TryRepair returns true when the glyph still has no character after the attempt.
	/// </summary>
	private interface IGlyphRepairer
	{
		bool TryRepair(FontCharacterKey a);
	}
}
