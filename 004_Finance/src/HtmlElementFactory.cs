/*
 * Maps a tag name to the constructor of a matching HTML DOM element class and builds elements for
 * a Document. The constructor fills a per-instance dictionary from XbrlNames keys to
 * ElementFactory delegates. Each delegate is created once and kept in a static field, so later
 * factory instances reuse it. CreateElement normalizes the tag name and calls the registered
 * delegate when there is one. Otherwise it returns a plain block HTMLElement for names in
 * XbrlNames.cie, or an HTMLUnknownElement for anything else. The namespace URI never affects which
 * class is chosen; it is only passed on to the new element.
 */
using System;
using System.Collections.Generic;
using Aspose.Finance.Xbrl.Dom;
using Aspose.Finance.Xbrl.Dom.Html;

/// <summary>
/// Stateless after construction: the only instance state is the read-only lookup table. Element
/// creation allocates a new element on every call and never reuses one.
/// </summary>
internal sealed class HtmlElementFactory
{
	/// <summary>
	/// Builds the lookup table. Each entry uses the null-coalescing pattern "cached ?? (cached =
	/// new delegate)". The first constructor run in the process creates and stores every delegate,
	/// and each later run takes the stored one instead of allocating again.
	/// </summary>
	public HtmlElementFactory()
	{
		// StringComparer.OrdinalIgnoreCase makes lookups ignore letter case, so keys that differ
		// only in case count as the same key. Dictionary.Add throws ArgumentException on a
		// repeated key. Every XbrlNames key below must therefore be distinct ignoring case, or
		// constructing the factory fails.
		Dictionary<string, HtmlElementFactory.ElementFactory> factories = new Dictionary<string, HtmlElementFactory.ElementFactory>(StringComparer.OrdinalIgnoreCase);
		// Each registration pairs a key with a creator method further down. For example, a lookup
		// that matches XbrlNames.cdx runs CreateDiv, which returns a new HTMLDivElement bound to
		// the caller's document and namespace URI.
		factories.Add(XbrlNames.cdx, HtmlElementFactory.divFactory ?? (HtmlElementFactory.divFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateDiv)));
		factories.Add(XbrlNames.ced, HtmlElementFactory.anchorFactory ?? (HtmlElementFactory.anchorFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateAnchor)));
		factories.Add(XbrlNames.ceq, HtmlElementFactory.imageFactory ?? (HtmlElementFactory.imageFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateImage)));
		factories.Add(XbrlNames.ccc, HtmlElementFactory.paragraphFactory ?? (HtmlElementFactory.paragraphFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateParagraph)));
		factories.Add(XbrlNames.cek, HtmlElementFactory.brFactory ?? (HtmlElementFactory.brFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateBR)));
		factories.Add(XbrlNames.cbz, HtmlElementFactory.inputFactory ?? (HtmlElementFactory.inputFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateInput)));
		factories.Add(XbrlNames.cef, HtmlElementFactory.buttonFactory ?? (HtmlElementFactory.buttonFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateButton)));
		factories.Add(XbrlNames.ccb, HtmlElementFactory.textAreaFactory ?? (HtmlElementFactory.textAreaFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateTextArea)));
		// From here on, some creators pass a name into the element constructor, because one
		// element class serves several keys. Each of those creators must pass the same XbrlNames
		// constant it is registered under here. Otherwise the element is built with a different
		// name from the one that selected it.
		factories.Add(XbrlNames.ccr, HtmlElementFactory.listItemFactory ?? (HtmlElementFactory.listItemFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateListItem)));
		// The six heading keys, XbrlNames.cdr through XbrlNames.cdw, all end in
		// HTMLHeadingElement. They differ only in the name each creator hands to the constructor.
		factories.Add(XbrlNames.cdr, HtmlElementFactory.heading1Factory ?? (HtmlElementFactory.heading1Factory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateHeading1)));
		factories.Add(XbrlNames.cds, HtmlElementFactory.heading2Factory ?? (HtmlElementFactory.heading2Factory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateHeading2)));
		factories.Add(XbrlNames.cdt, HtmlElementFactory.heading3Factory ?? (HtmlElementFactory.heading3Factory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateHeading3)));
		factories.Add(XbrlNames.cdu, HtmlElementFactory.heading4Factory ?? (HtmlElementFactory.heading4Factory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateHeading4)));
		factories.Add(XbrlNames.cdv, HtmlElementFactory.heading5Factory ?? (HtmlElementFactory.heading5Factory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateHeading5)));
		factories.Add(XbrlNames.cdw, HtmlElementFactory.heading6Factory ?? (HtmlElementFactory.heading6Factory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateHeading6)));
		factories.Add(XbrlNames.ccp, HtmlElementFactory.unorderedListFactory ?? (HtmlElementFactory.unorderedListFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateUnorderedList)));
		factories.Add(XbrlNames.cco, HtmlElementFactory.orderedListFactory ?? (HtmlElementFactory.orderedListFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateOrderedList)));
		factories.Add(XbrlNames.ccq, HtmlElementFactory.definitionListFactory ?? (HtmlElementFactory.definitionListFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateDefinitionList)));
		factories.Add(XbrlNames.cdj, HtmlElementFactory.linkFactory ?? (HtmlElementFactory.linkFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateLink)));
		factories.Add(XbrlNames.cam, HtmlElementFactory.metaFactory ?? (HtmlElementFactory.metaFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateMeta)));
		factories.Add(XbrlNames.cch, HtmlElementFactory.labelFactory ?? (HtmlElementFactory.labelFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateLabel)));
		factories.Add(XbrlNames.ccf, HtmlElementFactory.fieldSetFactory ?? (HtmlElementFactory.fieldSetFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateFieldSet)));
		factories.Add(XbrlNames.ccg, HtmlElementFactory.legendFactory ?? (HtmlElementFactory.legendFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateLegend)));
		factories.Add(XbrlNames.ccj, HtmlElementFactory.formFactory ?? (HtmlElementFactory.formFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateForm)));
		factories.Add(XbrlNames.cdg, HtmlElementFactory.selectFactory ?? (HtmlElementFactory.selectFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateSelect)));
		factories.Add(XbrlNames.ccl, HtmlElementFactory.preFactory ?? (HtmlElementFactory.preFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreatePre)));
		factories.Add(XbrlNames.cem, HtmlElementFactory.hrFactory ?? (HtmlElementFactory.hrFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateHR)));
		factories.Add(XbrlNames.cen, HtmlElementFactory.directoryFactory ?? (HtmlElementFactory.directoryFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateDirectory)));
		factories.Add(XbrlNames.cbk, HtmlElementFactory.fontFactory ?? (HtmlElementFactory.fontFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateFont)));
		factories.Add(XbrlNames.cbh, HtmlElementFactory.paramFactory ?? (HtmlElementFactory.paramFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateParam)));
		// The three quote keys share HTMLQuoteElement, and each passes its own key as the element
		// name, just as the headings do.
		factories.Add(XbrlNames.cdz, HtmlElementFactory.quote1Factory ?? (HtmlElementFactory.quote1Factory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateQuote1)));
		factories.Add(XbrlNames.cdy, HtmlElementFactory.quote2Factory ?? (HtmlElementFactory.quote2Factory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateQuote2)));
		factories.Add(XbrlNames.cea, HtmlElementFactory.quote3Factory ?? (HtmlElementFactory.quote3Factory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateQuote3)));
		factories.Add(XbrlNames.cbj, HtmlElementFactory.canvasFactory ?? (HtmlElementFactory.canvasFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateCanvas)));
		factories.Add(XbrlNames.cbp, HtmlElementFactory.tableCaptionFactory ?? (HtmlElementFactory.tableCaptionFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateTableCaption)));
		// The table cell, table section and mod entries also share classes. XbrlNames.cbx and cbw
		// both build HTMLTableCellElement. XbrlNames.cbu, cbv and cbt build
		// HTMLTableSectionElement, each passing its own key.
		factories.Add(XbrlNames.cbx, HtmlElementFactory.tableCell1Factory ?? (HtmlElementFactory.tableCell1Factory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateTableCell1)));
		factories.Add(XbrlNames.cby, HtmlElementFactory.tableRowFactory ?? (HtmlElementFactory.tableRowFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateTableRow)));
		factories.Add(XbrlNames.cbs, HtmlElementFactory.tableFactory ?? (HtmlElementFactory.tableFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateTable)));
		factories.Add(XbrlNames.cbu, HtmlElementFactory.tableSection1Factory ?? (HtmlElementFactory.tableSection1Factory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateTableSection1)));
		factories.Add(XbrlNames.cbw, HtmlElementFactory.tableCell2Factory ?? (HtmlElementFactory.tableCell2Factory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateTableCell2)));
		factories.Add(XbrlNames.cbv, HtmlElementFactory.tableSection2Factory ?? (HtmlElementFactory.tableSection2Factory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateTableSection2)));
		factories.Add(XbrlNames.cbt, HtmlElementFactory.tableSection3Factory ?? (HtmlElementFactory.tableSection3Factory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateTableSection3)));
		factories.Add(XbrlNames.cbq, HtmlElementFactory.tableColFactory ?? (HtmlElementFactory.tableColFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateTableCol)));
		// XbrlNames.cbm and cbl both build HTMLModElement, told apart only by the name argument in
		// CreateMod1 and CreateMod2.
		factories.Add(XbrlNames.cbm, HtmlElementFactory.mod1Factory ?? (HtmlElementFactory.mod1Factory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateMod1)));
		factories.Add(XbrlNames.cbl, HtmlElementFactory.mod2Factory ?? (HtmlElementFactory.mod2Factory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateMod2)));
		factories.Add(XbrlNames.cbe, HtmlElementFactory.appletFactory ?? (HtmlElementFactory.appletFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateApplet)));
		factories.Add(XbrlNames.cbi, HtmlElementFactory.objectFactory ?? (HtmlElementFactory.objectFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateObject)));
		factories.Add(XbrlNames.cdi, HtmlElementFactory.optGroupFactory ?? (HtmlElementFactory.optGroupFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateOptGroup)));
		factories.Add(XbrlNames.cdh, HtmlElementFactory.optionFactory ?? (HtmlElementFactory.optionFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateOption)));
		// Entries are independent of one another, so their order in this list has no effect on
		// lookups. To add a tag, add a creator method, a cache field and one Add call here.
		factories.Add(XbrlNames.caq, HtmlElementFactory.styleFactory ?? (HtmlElementFactory.styleFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateStyle)));
		factories.Add(XbrlNames.cap, HtmlElementFactory.scriptFactory ?? (HtmlElementFactory.scriptFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateScript)));
		factories.Add(XbrlNames.cdm, HtmlElementFactory.iframeFactory ?? (HtmlElementFactory.iframeFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateIFrame)));
		factories.Add(XbrlNames.cdk, HtmlElementFactory.frameSetFactory ?? (HtmlElementFactory.frameSetFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateFrameSet)));
		factories.Add(XbrlNames.cdl, HtmlElementFactory.frameFactory ?? (HtmlElementFactory.frameFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateFrame)));
		factories.Add(XbrlNames.cet, HtmlElementFactory.addressFactory ?? (HtmlElementFactory.addressFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateAddress)));
		factories.Add(XbrlNames.cfh, HtmlElementFactory.mapFactory ?? (HtmlElementFactory.mapFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateMap)));
		factories.Add(XbrlNames.ccn, HtmlElementFactory.dataListFactory ?? (HtmlElementFactory.dataListFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateDataList)));
		factories.Add(XbrlNames.cbn, HtmlElementFactory.templateFactory ?? (HtmlElementFactory.templateFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateTemplate)));
		factories.Add(XbrlNames.can, HtmlElementFactory.titleFactory ?? (HtmlElementFactory.titleFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateTitle)));
		factories.Add(XbrlNames.cal, HtmlElementFactory.headFactory ?? (HtmlElementFactory.headFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateHead)));
		factories.Add(XbrlNames.cak, HtmlElementFactory.bodyFactory ?? (HtmlElementFactory.bodyFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateBody)));
		factories.Add(XbrlNames.caj, HtmlElementFactory.htmlFactory ?? (HtmlElementFactory.htmlFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateHtml)));
		factories.Add(XbrlNames.cee, HtmlElementFactory.areaFactory ?? (HtmlElementFactory.areaFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateArea)));
		factories.Add(XbrlNames.cau, HtmlElementFactory.menuFactory ?? (HtmlElementFactory.menuFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateMenu)));
		factories.Add(XbrlNames.ceb, HtmlElementFactory.baseFactory ?? (HtmlElementFactory.baseFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateBase)));
		factories.Add(XbrlNames.cec, HtmlElementFactory.baseFontFactory ?? (HtmlElementFactory.baseFontFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateBaseFont)));
		factories.Add(XbrlNames.cck, HtmlElementFactory.isIndexFactory ?? (HtmlElementFactory.isIndexFactory = new HtmlElementFactory.ElementFactory(HtmlElementFactory.CreateIsIndex)));
		// The table is assigned only after every Add has succeeded. An exception partway through
		// therefore leaves no half-filled instance in use, though static delegates cached before
		// the failure stay set.
		this.elementFactories = factories;
	}

	/// <summary>
	/// Resolves a tag name in three steps: registered specific class, then generic block element,
	/// then unknown element. It never returns null on any of these paths. The document and
	/// namespace URI go unchanged to whichever constructor is chosen.
	/// </summary>
	public HTMLElement CreateElement(Document document, string tagName, string namespaceUri)
	{
		// Receives the matched delegate from TryGetValue. It stays null when no key matches and is
		// used only on the success branch.
		HtmlElementFactory.ElementFactory factory = null;
		// The normalized name, not the raw tagName, drives the dictionary lookup, the cie
		// membership test and the default name of an unknown element. The table itself already
		// ignores case, but the cie test may not.
		string localName = StringUtil.LowerFirstUpperChar(tagName);
		// A case-insensitive hit means the tag has a dedicated element class. The delegate alone
		// decides which class and which name the element gets.
		if (this.elementFactories.TryGetValue(localName, out factory))
		{
			// Delegates that take no name argument rely on the element class to supply its own tag
			// name. Only the shared-class creators pass one explicitly.
			return factory(document, namespaceUri);
		}
		// Names not in the table but present in XbrlNames.cie still count as known. They get the
		// base HTMLElement class rather than HTMLUnknownElement.
		bool flag = XbrlNames.cie.Contains(localName);
		if (flag)
		{
			// MarkupType.Block is fixed for every name in this set. Any cie member that needs
			// different markup handling has to be registered in the table with its own class
			// instead.
			return new HTMLElement(document, localName, namespaceUri, MarkupType.Block);
		}
		// Checks whether the raw tagName contains the substring returned by StringTable2.fmp. The
		// test runs on the unnormalized name, so it sees the caller's original spelling.
		bool flag2 = tagName.IndexOf(StringTable2.fmp(1901543926)) != -1;
		if (flag2)
		{
			// When the substring is present, the unknown element keeps the caller's exact tagName
			// instead of the normalized one. Otherwise the normalized form is used.
			localName = tagName;
		}
		// Fallback for every unregistered name. It still yields an element tied to the document,
		// so callers do not need to handle a missing result.
		return new HTMLUnknownElement(document, localName, namespaceUri);
	}

	/// <summary>
	/// Each creator below matches ElementFactory exactly, so the constructor can wrap it in a
	/// delegate. Apart from the shared-class cases, a creator just forwards both arguments to one
	/// element constructor.
	/// </summary>
	private static HTMLElement CreateDiv(Document document, string namespaceUri)
	{
		return new HTMLDivElement(document, namespaceUri);
	}

	private static HTMLElement CreateAnchor(Document document, string namespaceUri)
	{
		return new HTMLAnchorElement(document, namespaceUri);
	}

	private static HTMLElement CreateImage(Document document, string namespaceUri)
	{
		return new HTMLImageElement(document, namespaceUri);
	}

	private static HTMLElement CreateParagraph(Document document, string namespaceUri)
	{
		return new HTMLParagraphElement(document, namespaceUri);
	}

	private static HTMLElement CreateBR(Document document, string namespaceUri)
	{
		return new HTMLBRElement(document, namespaceUri);
	}

	private static HTMLElement CreateInput(Document document, string namespaceUri)
	{
		return new HTMLInputElement(document, namespaceUri);
	}

	private static HTMLElement CreateButton(Document document, string namespaceUri)
	{
		return new HTMLButtonElement(document, namespaceUri);
	}

	private static HTMLElement CreateTextArea(Document document, string namespaceUri)
	{
		return new HTMLTextAreaElement(document, namespaceUri);
	}

	/// <summary>
	/// Passes XbrlNames.ccr explicitly, the same key this creator is registered under in the
	/// constructor.
	/// </summary>
	private static HTMLElement CreateListItem(Document document, string namespaceUri)
	{
		return new HTMLLIElement(document, XbrlNames.ccr, namespaceUri);
	}

	/// <summary>
	/// The name argument is the only thing that separates the six heading creators. Changing it
	/// here without changing the matching registration would give the element a name that differs
	/// from the key that produced it.
	/// </summary>
	private static HTMLElement CreateHeading1(Document document, string namespaceUri)
	{
		return new HTMLHeadingElement(document, XbrlNames.cdr, namespaceUri);
	}

	private static HTMLElement CreateHeading2(Document document, string namespaceUri)
	{
		return new HTMLHeadingElement(document, XbrlNames.cds, namespaceUri);
	}

	private static HTMLElement CreateHeading3(Document document, string namespaceUri)
	{
		return new HTMLHeadingElement(document, XbrlNames.cdt, namespaceUri);
	}

	private static HTMLElement CreateHeading4(Document document, string namespaceUri)
	{
		return new HTMLHeadingElement(document, XbrlNames.cdu, namespaceUri);
	}

	private static HTMLElement CreateHeading5(Document document, string namespaceUri)
	{
		return new HTMLHeadingElement(document, XbrlNames.cdv, namespaceUri);
	}

	/// <summary>
	/// Last of the heading creators, tied to the XbrlNames.cdw registration.
	/// </summary>
	private static HTMLElement CreateHeading6(Document document, string namespaceUri)
	{
		return new HTMLHeadingElement(document, XbrlNames.cdw, namespaceUri);
	}

	private static HTMLElement CreateUnorderedList(Document document, string namespaceUri)
	{
		return new HTMLUListElement(document, namespaceUri);
	}

	private static HTMLElement CreateOrderedList(Document document, string namespaceUri)
	{
		return new HTMLOListElement(document, namespaceUri);
	}

	private static HTMLElement CreateDefinitionList(Document document, string namespaceUri)
	{
		return new HTMLDListElement(document, namespaceUri);
	}

	private static HTMLElement CreateLink(Document document, string namespaceUri)
	{
		return new HTMLLinkElement(document, namespaceUri);
	}

	private static HTMLElement CreateMeta(Document document, string namespaceUri)
	{
		return new HTMLMetaElement(document, namespaceUri);
	}

	private static HTMLElement CreateLabel(Document document, string namespaceUri)
	{
		return new HTMLLabelElement(document, namespaceUri);
	}

	private static HTMLElement CreateFieldSet(Document document, string namespaceUri)
	{
		return new HTMLFieldSetElement(document, namespaceUri);
	}

	private static HTMLElement CreateLegend(Document document, string namespaceUri)
	{
		return new HTMLLegendElement(document, namespaceUri);
	}

	private static HTMLElement CreateForm(Document document, string namespaceUri)
	{
		return new HTMLFormElement(document, namespaceUri);
	}

	private static HTMLElement CreateSelect(Document document, string namespaceUri)
	{
		return new HTMLSelectElement(document, namespaceUri);
	}

	private static HTMLElement CreatePre(Document document, string namespaceUri)
	{
		return new HTMLPreElement(document, namespaceUri);
	}

	private static HTMLElement CreateHR(Document document, string namespaceUri)
	{
		return new HTMLHRElement(document, namespaceUri);
	}

	private static HTMLElement CreateDirectory(Document document, string namespaceUri)
	{
		return new HTMLDirectoryElement(document, namespaceUri);
	}

	private static HTMLElement CreateFont(Document document, string namespaceUri)
	{
		return new HTMLFontElement(document, namespaceUri);
	}

	private static HTMLElement CreateParam(Document document, string namespaceUri)
	{
		return new HTMLParamElement(document, namespaceUri);
	}

	/// <summary>
	/// The quote creators pass XbrlNames.cdz, cdy and cea, matching their registrations in the same
	/// order.
	/// </summary>
	private static HTMLElement CreateQuote1(Document document, string namespaceUri)
	{
		return new HTMLQuoteElement(document, XbrlNames.cdz, namespaceUri);
	}

	private static HTMLElement CreateQuote2(Document document, string namespaceUri)
	{
		return new HTMLQuoteElement(document, XbrlNames.cdy, namespaceUri);
	}

	private static HTMLElement CreateQuote3(Document document, string namespaceUri)
	{
		return new HTMLQuoteElement(document, XbrlNames.cea, namespaceUri);
	}

	private static HTMLElement CreateCanvas(Document document, string namespaceUri)
	{
		return new HTMLCanvasElement(document, namespaceUri);
	}

	private static HTMLElement CreateTableCaption(Document document, string namespaceUri)
	{
		return new HTMLTableCaptionElement(document, namespaceUri);
	}

	/// <summary>
	/// Like the headings, the two table cell creators differ only in the name argument,
	/// XbrlNames.cbx here and XbrlNames.cbw in CreateTableCell2.
	/// </summary>
	private static HTMLElement CreateTableCell1(Document document, string namespaceUri)
	{
		return new HTMLTableCellElement(document, XbrlNames.cbx, namespaceUri);
	}

	private static HTMLElement CreateTableRow(Document document, string namespaceUri)
	{
		return new HTMLTableRowElement(document, namespaceUri);
	}

	private static HTMLElement CreateTable(Document document, string namespaceUri)
	{
		return new HTMLTableElement(document, namespaceUri);
	}

	/// <summary>
	/// The three section creators pass XbrlNames.cbu, cbv and cbt, each the key it is registered
	/// under.
	/// </summary>
	private static HTMLElement CreateTableSection1(Document document, string namespaceUri)
	{
		return new HTMLTableSectionElement(document, XbrlNames.cbu, namespaceUri);
	}

	private static HTMLElement CreateTableCell2(Document document, string namespaceUri)
	{
		return new HTMLTableCellElement(document, XbrlNames.cbw, namespaceUri);
	}

	private static HTMLElement CreateTableSection2(Document document, string namespaceUri)
	{
		return new HTMLTableSectionElement(document, XbrlNames.cbv, namespaceUri);
	}

	private static HTMLElement CreateTableSection3(Document document, string namespaceUri)
	{
		return new HTMLTableSectionElement(document, XbrlNames.cbt, namespaceUri);
	}

	private static HTMLElement CreateTableCol(Document document, string namespaceUri)
	{
		return new HTMLTableColElement(document, namespaceUri);
	}

	/// <summary>
	/// CreateMod1 and CreateMod2 hand XbrlNames.cbm and cbl to HTMLModElement.
	/// </summary>
	private static HTMLElement CreateMod1(Document document, string namespaceUri)
	{
		return new HTMLModElement(document, XbrlNames.cbm, namespaceUri);
	}

	private static HTMLElement CreateMod2(Document document, string namespaceUri)
	{
		return new HTMLModElement(document, XbrlNames.cbl, namespaceUri);
	}

	private static HTMLElement CreateApplet(Document document, string namespaceUri)
	{
		return new HTMLAppletElement(document, namespaceUri);
	}

	private static HTMLElement CreateObject(Document document, string namespaceUri)
	{
		return new HTMLObjectElement(document, namespaceUri);
	}

	private static HTMLElement CreateOptGroup(Document document, string namespaceUri)
	{
		return new HTMLOptGroupElement(document, namespaceUri);
	}

	private static HTMLElement CreateOption(Document document, string namespaceUri)
	{
		return new HTMLOptionElement(document, namespaceUri);
	}

	private static HTMLElement CreateStyle(Document document, string namespaceUri)
	{
		return new HTMLStyleElement(document, namespaceUri);
	}

	private static HTMLElement CreateScript(Document document, string namespaceUri)
	{
		return new HTMLScriptElement(document, namespaceUri);
	}

	private static HTMLElement CreateIFrame(Document document, string namespaceUri)
	{
		return new HTMLIFrameElement(document, namespaceUri);
	}

	private static HTMLElement CreateFrameSet(Document document, string namespaceUri)
	{
		return new HTMLFrameSetElement(document, namespaceUri);
	}

	private static HTMLElement CreateFrame(Document document, string namespaceUri)
	{
		return new HTMLFrameElement(document, namespaceUri);
	}

	private static HTMLElement CreateAddress(Document document, string namespaceUri)
	{
		return new HTMLAddressElement(document, namespaceUri);
	}

	private static HTMLElement CreateMap(Document document, string namespaceUri)
	{
		return new HTMLMapElement(document, namespaceUri);
	}

	private static HTMLElement CreateDataList(Document document, string namespaceUri)
	{
		return new HTMLDataListElement(document, namespaceUri);
	}

	private static HTMLElement CreateTemplate(Document document, string namespaceUri)
	{
		return new HTMLTemplateElement(document, namespaceUri);
	}

	/// <summary>
	/// The document-structure creators, from this one to CreateHtml, take no name argument and
	/// depend on their classes for the tag name.
	/// </summary>
	private static HTMLElement CreateTitle(Document document, string namespaceUri)
	{
		return new HTMLTitleElement(document, namespaceUri);
	}

	private static HTMLElement CreateHead(Document document, string namespaceUri)
	{
		return new HTMLHeadElement(document, namespaceUri);
	}

	private static HTMLElement CreateBody(Document document, string namespaceUri)
	{
		return new HTMLBodyElement(document, namespaceUri);
	}

	private static HTMLElement CreateHtml(Document document, string namespaceUri)
	{
		return new HTMLHtmlElement(document, namespaceUri);
	}

	private static HTMLElement CreateArea(Document document, string namespaceUri)
	{
		return new HTMLAreaElement(document, namespaceUri);
	}

	private static HTMLElement CreateMenu(Document document, string namespaceUri)
	{
		return new HTMLMenuElement(document, namespaceUri);
	}

	private static HTMLElement CreateBase(Document document, string namespaceUri)
	{
		return new HTMLBaseElement(document, namespaceUri);
	}

	private static HTMLElement CreateBaseFont(Document document, string namespaceUri)
	{
		return new HTMLBaseFontElement(document, namespaceUri);
	}

	/// <summary>
	/// Last creator in the table, registered under XbrlNames.cck.
	/// </summary>
	private static HTMLElement CreateIsIndex(Document document, string namespaceUri)
	{
		return new HTMLIsIndexElement(document, namespaceUri);
	}

	/// <summary>
	/// Per-instance map from normalized tag name to creator. It is filled once in the constructor
	/// and only read afterward by CreateElement.
	/// </summary>
	private readonly Dictionary<string, HtmlElementFactory.ElementFactory> elementFactories;

	/// <summary>
	/// Shared across all instances. These static fields start null and are each set the first time
	/// a constructor runs. They only cache delegates, so the table looks the same whichever
	/// instance built it.
	/// </summary>
	private static HtmlElementFactory.ElementFactory divFactory;

	private static HtmlElementFactory.ElementFactory anchorFactory;

	private static HtmlElementFactory.ElementFactory imageFactory;

	private static HtmlElementFactory.ElementFactory paragraphFactory;

	private static HtmlElementFactory.ElementFactory brFactory;

	private static HtmlElementFactory.ElementFactory inputFactory;

	private static HtmlElementFactory.ElementFactory buttonFactory;

	private static HtmlElementFactory.ElementFactory textAreaFactory;

	private static HtmlElementFactory.ElementFactory listItemFactory;

	private static HtmlElementFactory.ElementFactory heading1Factory;

	private static HtmlElementFactory.ElementFactory heading2Factory;

	private static HtmlElementFactory.ElementFactory heading3Factory;

	private static HtmlElementFactory.ElementFactory heading4Factory;

	private static HtmlElementFactory.ElementFactory heading5Factory;

	private static HtmlElementFactory.ElementFactory heading6Factory;

	private static HtmlElementFactory.ElementFactory unorderedListFactory;

	private static HtmlElementFactory.ElementFactory orderedListFactory;

	private static HtmlElementFactory.ElementFactory definitionListFactory;

	private static HtmlElementFactory.ElementFactory linkFactory;

	private static HtmlElementFactory.ElementFactory metaFactory;

	private static HtmlElementFactory.ElementFactory labelFactory;

	private static HtmlElementFactory.ElementFactory fieldSetFactory;

	private static HtmlElementFactory.ElementFactory legendFactory;

	private static HtmlElementFactory.ElementFactory formFactory;

	private static HtmlElementFactory.ElementFactory selectFactory;

	private static HtmlElementFactory.ElementFactory preFactory;

	private static HtmlElementFactory.ElementFactory hrFactory;

	private static HtmlElementFactory.ElementFactory directoryFactory;

	private static HtmlElementFactory.ElementFactory fontFactory;

	private static HtmlElementFactory.ElementFactory paramFactory;

	/// <summary>
	/// Each quote, table cell, table section and mod field caches a delegate for one specific
	/// creator, not for the shared class. Separate fields are needed so each key keeps its own name
	/// argument.
	/// </summary>
	private static HtmlElementFactory.ElementFactory quote1Factory;

	private static HtmlElementFactory.ElementFactory quote2Factory;

	private static HtmlElementFactory.ElementFactory quote3Factory;

	private static HtmlElementFactory.ElementFactory canvasFactory;

	private static HtmlElementFactory.ElementFactory tableCaptionFactory;

	private static HtmlElementFactory.ElementFactory tableCell1Factory;

	private static HtmlElementFactory.ElementFactory tableRowFactory;

	private static HtmlElementFactory.ElementFactory tableFactory;

	private static HtmlElementFactory.ElementFactory tableSection1Factory;

	private static HtmlElementFactory.ElementFactory tableCell2Factory;

	private static HtmlElementFactory.ElementFactory tableSection2Factory;

	private static HtmlElementFactory.ElementFactory tableSection3Factory;

	private static HtmlElementFactory.ElementFactory tableColFactory;

	private static HtmlElementFactory.ElementFactory mod1Factory;

	private static HtmlElementFactory.ElementFactory mod2Factory;

	private static HtmlElementFactory.ElementFactory appletFactory;

	private static HtmlElementFactory.ElementFactory objectFactory;

	private static HtmlElementFactory.ElementFactory optGroupFactory;

	private static HtmlElementFactory.ElementFactory optionFactory;

	private static HtmlElementFactory.ElementFactory styleFactory;

	private static HtmlElementFactory.ElementFactory scriptFactory;

	private static HtmlElementFactory.ElementFactory iframeFactory;

	private static HtmlElementFactory.ElementFactory frameSetFactory;

	private static HtmlElementFactory.ElementFactory frameFactory;

	private static HtmlElementFactory.ElementFactory addressFactory;

	private static HtmlElementFactory.ElementFactory mapFactory;

	private static HtmlElementFactory.ElementFactory dataListFactory;

	private static HtmlElementFactory.ElementFactory templateFactory;

	private static HtmlElementFactory.ElementFactory titleFactory;

	private static HtmlElementFactory.ElementFactory headFactory;

	private static HtmlElementFactory.ElementFactory bodyFactory;

	private static HtmlElementFactory.ElementFactory htmlFactory;

	private static HtmlElementFactory.ElementFactory areaFactory;

	private static HtmlElementFactory.ElementFactory menuFactory;

	private static HtmlElementFactory.ElementFactory baseFactory;

	private static HtmlElementFactory.ElementFactory baseFontFactory;

	/// <summary>
	/// Last cache field. Like the others, it is written only inside the constructor's
	/// null-coalescing assignment.
	/// </summary>
	private static HtmlElementFactory.ElementFactory isIndexFactory;

	/// <summary>
	/// Signature every creator must have: the owning document and the namespace URI, returning the
	/// new element. The tag name is not a parameter, so a creator that serves a shared class must
	/// fix the name itself.
	/// </summary>
	private delegate HTMLElement ElementFactory(Document document, string namespaceUri);
}
