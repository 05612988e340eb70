/*
 * Runs a series of accessibility conformance checks over a loaded PDF document and, when emso()
 * returns true, repairs many of the problems it finds in place. RunComplianceChecks is the entry
 * point: it calls Initialize to build the font machinery, then a fixed sequence of section
 * methods. Each section opens an element on emrt, runs its checks, calls FlushIssues to hand the
 * pending issues to emsy, and closes the element. Every check reports through ReportError,
 * ReportWarning or ReportNotice into the single shared issueReport, which the inherited font code
 * also receives. The document model, namespace map and page-number map are built lazily on first
 * use and cached for the instance's lifetime, as is replacedFonts; GetConformanceValue accepts
 * only PdfFormat.PDF_UA_1.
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

internal sealed class PdfComplianceChecker : ConverterBase3
{
    /// <summary>
    /// May be null. In that case CheckTaggedContent skips auto-tagging and inspects the document as
    /// it stands.
    /// </summary>
    private readonly IAutoTagger autoTagger;

    /// <summary>
    /// Built from emrx on the first GetDocumentModel call and never rebuilt, so every later check
    /// reads the same model, including any in-place changes made to it.
    /// </summary>
    private DocumentModel documentModel;

    /// <summary>
    /// Either the string map taken from the structure root or an empty map when there is no root;
    /// TagNameResolver.fyhw resolves marked-content labels against it.
    /// </summary>
    private ResourceMap<string, string> namespaceMap;

    /// <summary>
    /// Maps the key page.hidf.__n4c2daf9430f5dc9c029f6472() of each page to that page's number;
    /// filled once by GetPageNumbers and read by GetPageNumber.
    /// </summary>
    private Dictionary<int, int> pageNumbers;

    /// <summary>
    /// Created on first need by UnicodeEncodingResolver through its checker reference, then reused
    /// by every later resolver that belongs to this checker.
    /// </summary>
    private IResourceLocator resourceLocator;

    /// <summary>
    /// Collects pending issues between FlushIssues calls. The same instance is also handed to the
    /// font binder, content processing and the font checks, so whatever they add is drained by the
    /// same FlushIssues calls.
    /// </summary>
    private IssueReport issueReport = new IssueReport();

    /// <summary>
    /// Keyed by the original font's __n4c2daf9430f5dc9c029f6472() value. FixFont stores the
    /// replacement rendering state here so that later text elements using the same font reuse it
    /// instead of building another substitute.
    /// </summary>
    private Dictionary<int, ITextRenderingState> replacedFonts = new Dictionary<int, ITextRenderingState>();

    public PdfComplianceChecker(IAutoTagger tagger)
    {
        autoTagger = tagger;
    }

    /// <summary>
    /// Creates the model from emrx on first call. In the unmodified-document path
    /// CheckTaggedContent is the first caller, so the model is built only after auto-tagging has
    /// saved its changes; calling this earlier would cache a model of the untagged document.
    /// </summary>
    protected DocumentModel GetDocumentModel()
    {
        if (documentModel == null)
        {
            documentModel = new DocumentModel(emrx);
        }
        return documentModel;
    }

    /// <summary>
    /// Caches the map on the first call even when it is the empty fallback, so callers can always
    /// enumerate it without a null check.
    /// </summary>
    protected ResourceMap<string, string> GetNamespaceMap()
    {
        if (namespaceMap == null)
        {
            if (GetDocumentModel().eepa() != null)
            {
                namespaceMap = GetDocumentModel().eepa().GetStringMap();
            }
            else
            {
                namespaceMap = new ResourceMap<string, string>();
            }
        }
        return namespaceMap;
    }

    /// <summary>
    /// Built on first use. Assignment through the indexer means a repeated page key keeps the
    /// number of the last page enumerated rather than throwing.
    /// </summary>
    private Dictionary<int, int> GetPageNumbers()
    {
        if (pageNumbers == null)
        {
            pageNumbers = new Dictionary<int, int>(emrx.Pages.Count);
            foreach (Page page in emrx.Pages.hihc())
            {
                pageNumbers[page.hidf.__n4c2daf9430f5dc9c029f6472()] = page.Number;
            }
        }
        return pageNumbers;
    }

    /// <summary>
    /// Only PdfFormat.PDF_UA_1 has a value. Any other format throws an Exception whose message
    /// includes the format, so GetConformanceLabel and the repair branches of CheckXmpMetadata
    /// throw for such formats too.
    /// </summary>
    internal static string GetConformanceValue(PdfFormat format)
    {
        return format switch
        {
            PdfFormat.PDF_UA_1 => StringTable5.gnaq(-844736497),
            _ => throw new Exception(string.Format(StringTable5.gnaq(-844121297), format)),
        };
    }

    /// <summary>
    /// Finds the page of a structure node by looking up the GetDepth() value of its last child in
    /// the page-number map. Returns -1 when the node has no last child or the value is not a known
    /// page key; -1 is the "unknown page" value used throughout the checks.
    /// </summary>
    private int GetPageNumber(INode2 node)
    {
        IFlowNode lastChild = node.GetLastChild();
        if (lastChild != null && GetPageNumbers().ContainsKey(lastChild.GetDepth()))
        {
            return GetPageNumbers()[lastChild.GetDepth()];
        }
        return -1;
    }

    /// <summary>
    /// The three Report methods differ only in the first string they pass to issueReport. Section,
    /// object id, page number (-1 for none), message and the addError flag are passed through
    /// unchanged, and nothing is emitted until FlushIssues runs.
    /// </summary>
    private void ReportError(string section, int objectId, int pageNumber, string message, bool addError)
    {
        issueReport.__n1a331d261e5498f4ca6e59ab(StringTable5.gnaq(-844762103), section, objectId, pageNumber, message, addError);
    }

    private void ReportWarning(string section, int objectId, int pageNumber, string message, bool addError)
    {
        issueReport.__n1a331d261e5498f4ca6e59ab(StringTable5.gnaq(-844762083), section, objectId, pageNumber, message, addError);
    }

    private void ReportNotice(string section, int objectId, int pageNumber, string message, bool addError)
    {
        issueReport.__n1a331d261e5498f4ca6e59ab(StringTable5.gnaq(-844104418), section, objectId, pageNumber, message, addError);
    }

    /// <summary>
    /// Drains issueReport.fgqq into emsy one issue at a time, so each section emits only the issues
    /// raised since the previous flush. Negative object ids and page numbers become empty strings
    /// rather than "-1".
    /// </summary>
    private void FlushIssues()
    {
        foreach (string key in issueReport.fgqq.Keys)
        {
            PendingIssue issue = issueReport.fgqq[key];
            string value = ((issue.aplm >= 0) ? issue.aplm.ToString() : string.Empty);
            string value2 = ((issue.apln >= 0) ? issue.apln.ToString() : string.Empty);
            string typeCode = issue.apll;
            string message = issue.aplo;
            // A message may carry its own type code before a '|'. For example, "T|text" is emitted
            // with type code "T" and message "text". Only the first two parts are used, so
            // anything after a second '|' is dropped; a message without '|' keeps issue.apll as
            // its type code.
            string[] array = message.Split('|');
            if (array.Length > 1)
            {
                typeCode = array[0];
                message = array[1];
            }
            emsy(issue.aplk, issue.apll, value, value2, message, issue.aplp, typeCode);
        }
        // Clearing happens after the loop, not inside it, because changing the dictionary while
        // its Keys are being enumerated would throw.
        issueReport.fgqq.Clear();
    }

    /// <summary>
    /// Must run before any font work, because InitializeConverter creates the handler dictionaries
    /// and binders that CollectFonts, RegisterFonts and ProcessContentOperators use.
    /// </summary>
    private void Initialize()
    {
        InitializeConverter();
    }

    /// <summary>
    /// Runs the document-wide catalog and tagging checks inside one section element. A modified
    /// document (emrx.IsModified()) gets only the viewer-preference and language checks. Otherwise
    /// the full set runs, and the language check is skipped when emrx.IsPrepared() is true.
    /// </summary>
    private void CheckDocumentMetadata()
    {
        emrt.WriteStartElement(StringTable5.gnaq(-844104394));
        if (emrx.IsModified())
        {
            CheckViewerPreferences();
            CheckLanguage();
        }
        else
        {
            CheckViewerPreferences();
            // Runs before the structure-tree checks because it may auto-tag and save tagged
            // content, and it is the first call that builds the cached document model.
            CheckTaggedContent();
            CheckStructureTree();
            CheckRoleMap();
            CheckContentNotice();
            CheckStructParents();
            if (!emrx.IsPrepared())
            {
                CheckLanguage();
            }
        }
        // Flushing before WriteEndElement hands this section's issues to emsy while its element is
        // still open.
        FlushIssues();
        emrt.WriteEndElement();
    }

    /// <summary>
    /// Two independent preconditions raise the same error: a null value from
    /// __n1303eab34e07b2c476586c70(), and an empty node collection from
    /// __na1467e5a25ebbf33b746eb4d(). In both cases TitleWriter.bbgb runs first when emso() is
    /// true. The language string is then read with TitleWriter.bbgc. When it is null or empty and
    /// emso() is true, a fallback text (null turned into an empty string) is written through
    /// TitleWriter.bbgd.
    /// </summary>
    private void CheckLanguage()
    {
        if (emrw.__ncbd6926d3dff3920e619abe1().__n1303eab34e07b2c476586c70() == null)
        {
            if (emso())
            {
                TitleWriter.bbgb(emrw, emrz);
            }
            ReportError(StringTable5.gnaq(-844104392), -1, -1, StringTable5.gnaq(-844104242), addError: true);
            emso();
        }
        if (emrw.__ncbd6926d3dff3920e619abe1().__na1467e5a25ebbf33b746eb4d().GetNodeCount() == 0)
        {
            if (emso())
            {
                TitleWriter.bbgb(emrw, emrz);
            }
            ReportError(StringTable5.gnaq(-844104392), -1, -1, StringTable5.gnaq(-844104242), addError: true);
            emso();
        }
        string language = TitleWriter.bbgc(emrw.__ncbd6926d3dff3920e619abe1().__na1467e5a25ebbf33b746eb4d(), StringTable5.gnaq(-844999036));
        if (string.IsNullOrEmpty(language))
        {
            bool flag = true;
            string text = PdfObjectFactory.fqcc(emrw).__n7abbcd8e88ee192547c06f6c();
            if (emso())
            {
                text = text ?? string.Empty;
                TitleWriter.bbgd(text, emrx, emrw);
            }
            // language is not re-read after bbgd, so the severity reflects the original value: an
            // empty string yields a warning and null yields an error, both with addError true.
            if (language != null)
            {
                ReportWarning(StringTable5.gnaq(-844104392), -1, -1, StringTable5.gnaq(-844104193), flag);
                return;
            }
            ReportError(StringTable5.gnaq(-844104392), -1, -1, StringTable5.gnaq(-844104265), flag);
        }
    }

    /// <summary>
    /// Enforces three catalog settings. A missing first dictionary raises a warning and, with
    /// emso(), is added empty; a boolean inside it must be true. A second dictionary is added
    /// silently when missing, again only with emso(); inside it one boolean must not be true and
    /// another must be true. Each failing boolean raises an error with addError true and, with
    /// emso(), is overwritten with the required value.
    /// </summary>
    private void CheckViewerPreferences()
    {
        INamedNodeCollection catalog = emrw.__ncbd6926d3dff3920e619abe1().__n60ce7a6f460d0f6727ed136b();
        if (!catalog.Contains(StringTable5.gnaq(-845039475)))
        {
            ReportWarning(StringTable5.gnaq(-844104392), -1, -1, StringTable5.gnaq(-844104096), addError: true);
            if (emso())
            {
                catalog.Add(StringTable5.gnaq(-845039475), new PdfDictionary((INodeContainer)emrx.coreDocument.__ncbd6926d3dff3920e619abe1()));
            }
        }
        // When emso() is true and the dictionary was just added, it is found here. Otherwise a
        // missing dictionary leaves viewerPreferences null and the boolean counts as false.
        INamedNodeCollection viewerPreferences = ((catalog[StringTable5.gnaq(-845039475)] != null) ? catalog[StringTable5.gnaq(-845039475)].__n60ce7a6f460d0f6727ed136b() : null);
        bool flag = false;
        if (viewerPreferences != null && viewerPreferences[StringTable5.gnaq(-844169089)] != null)
        {
            flag = viewerPreferences[StringTable5.gnaq(-844169089)].__nc8633dfa686e11c4e7147a13().__n239081240f4a52041fe794af();
        }
        // A missing entry and an explicit false are treated alike.
        if (!flag)
        {
            ReportError(StringTable5.gnaq(-844104392), -1, -1, StringTable5.gnaq(-844104155), addError: true);
            if (emso())
            {
                viewerPreferences.Add(StringTable5.gnaq(-844169089), new PdfBoolean(true));
            }
        }
        if (!catalog.Contains(StringTable5.gnaq(-844167401)) && emso())
        {
            catalog.Add(StringTable5.gnaq(-844167401), new PdfDictionary((INodeContainer)emrx.coreDocument.__ncbd6926d3dff3920e619abe1()));
        }
        INamedNodeCollection markInfo = ((catalog[StringTable5.gnaq(-844167401)] != null) ? catalog[StringTable5.gnaq(-844167401)].__n60ce7a6f460d0f6727ed136b() : null);
        bool flag2 = false;
        if (markInfo != null && markInfo[StringTable5.gnaq(-844168941)] != null)
        {
            flag2 = markInfo[StringTable5.gnaq(-844168941)].__nc8633dfa686e11c4e7147a13().__n239081240f4a52041fe794af();
        }
        // The requirement is inverted here: the error is raised only when the entry is present and
        // true, and an absent entry is accepted.
        if (flag2)
        {
            ReportError(StringTable5.gnaq(-844104392), -1, -1, StringTable5.gnaq(-844103970), addError: true);
            if (emso())
            {
                markInfo.Add(StringTable5.gnaq(-844168941), new PdfBoolean(false));
            }
        }
        bool flag3 = false;
        if (markInfo != null && markInfo[StringTable5.gnaq(-844188804)] != null)
        {
            flag3 = markInfo[StringTable5.gnaq(-844188804)].__nc8633dfa686e11c4e7147a13().__n239081240f4a52041fe794af();
        }
        // An absent entry and a false entry both fail this check, and the repair writes true.
        if (!flag3)
        {
            ReportError(StringTable5.gnaq(-844104392), -1, -1, StringTable5.gnaq(-844104062), addError: true);
            if (emso())
            {
                markInfo.Add(StringTable5.gnaq(-844188804), new PdfBoolean(true));
            }
        }
    }

    /// <summary>
    /// Optionally auto-tags first, then makes three passes over the pages. The first pass reports
    /// clipping operators that are enclosed in neither marked content nor an artifact, and runs
    /// CheckLinkElement on every marked-content element and page annotation. The second pass
    /// reports a page once when any of its artifacts contains marked content. The third reports a
    /// page once when its marked content contains an artifact. All of these issues carry addError
    /// false.
    /// </summary>
    private void CheckTaggedContent()
    {
        // PreSave and Save run right after tagging, and before the model is first built on the
        // next line.
        if (autoTagger != null)
        {
            autoTagger.ApplyAutoTagging(emrx, emsb.AutoTaggingSettings);
            emrx.TaggedContent.PreSave();
            emrx.TaggedContent.Save();
        }
        List<PageEntry> pages = GetDocumentModel().eepb();
        foreach (PageEntry item in pages)
        {
            // Reports the first clipping operator at each container level, including nested text
            // objects, whether or not it is enclosed.
            CheckClippingOperators(item);
            // Each operator is tested for its own enclosing marked content and artifact; every
            // unenclosed clipping operator gets one error that carries the operator's value.
            foreach (IContentOperator item2 in item.__n598732cdacfcece5f8d831da())
            {
                if (item2.IsClipping())
                {
                    bool flag = item2.__n0087d2a2a02870d89b4406c4(ContentKind3.MarkedContent) != null;
                    bool flag2 = item2.__n0087d2a2a02870d89b4406c4(ContentKind3.Artifact) != null;
                    if (!flag && !flag2)
                    {
                        ReportError(StringTable5.gnaq(-844104392), -1, item.__nd372b96e6cc68fb447ff1678().Number, string.Format(StringTable5.gnaq(-844104005), item2.GetValue()), addError: false);
                    }
                }
            }
            // Link warnings come only from elements reached through marked content or page
            // annotations; structure elements with neither are not visited here.
            foreach (IElementDescriptor item3 in ((IContainerNode)item).GetResources(ContentKind3.MarkedContent))
            {
                CheckLinkElement(item3.GetOptions(), item.__nd372b96e6cc68fb447ff1678().Number);
            }
            foreach (Annotation annotation in item.__nd372b96e6cc68fb447ff1678().Annotations)
            {
                CheckLinkElement(GetAnnotationElement(annotation), item.__nd372b96e6cc68fb447ff1678().Number);
            }
        }
        // The break limits this pass to one error per page, however many artifacts contain marked
        // content.
        foreach (PageEntry item4 in pages)
        {
            foreach (IElementDescriptor item5 in ((IContainerNode)item4).GetResources(ContentKind3.Artifact))
            {
                if (item5.__n0087d2a2a02870d89b4406c4(ContentKind3.MarkedContent) != null)
                {
                    ReportError(StringTable5.gnaq(-844104392), -1, item4.__nd372b96e6cc68fb447ff1678().Number, StringTable5.gnaq(-844103839), addError: false);
                    break;
                }
            }
        }
        foreach (PageEntry item6 in pages)
        {
            foreach (IElementDescriptor item7 in ((IContainerNode)item6).GetResources(ContentKind3.MarkedContent))
            {
                if (item7.__n0087d2a2a02870d89b4406c4(ContentKind3.Artifact) != null)
                {
                    ReportError(StringTable5.gnaq(-844104392), -1, item6.__nd372b96e6cc68fb447ff1678().Number, StringTable5.gnaq(-844103902), addError: false);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Recurses into every TextObject child, then reports the first other clipping operator at the
    /// current level and stops scanning that level. Text objects met before that operator are fully
    /// scanned; those after it are not.
    /// </summary>
    private void CheckClippingOperators(IContainerNode container)
    {
        foreach (ContentItem2 item in container.GetChildren())
        {
            if (item is TextObject)
            {
                CheckClippingOperators(item as IContainerNode);
                continue;
            }
            if (item is IContentOperator contentOperator && contentOperator.IsClipping())
            {
                ReportError(StringTable5.gnaq(-844104392), -1, contentOperator.__nd372b96e6cc68fb447ff1678().Number, string.Format(StringTable5.gnaq(-844104005), contentOperator.GetValue()), addError: false);
                break;
            }
        }
    }

    /// <summary>
    /// Acts only on LinkStructureItem elements; a null element fails the type test and is ignored.
    /// The warning uses the linked node's GetDepth() as object id and the element's title in the
    /// message, and is raised only when that node exists.
    /// </summary>
    private void CheckLinkElement(IPageDescriptor element, int pageNumber)
    {
        if (element is LinkStructureItem)
        {
            IFlowNode node = (element as ActionHolder).__nc78026258d79fceb6d930432().__nbad25f458777881a9093bb20();
            if (node != null)
            {
                ReportWarning(StringTable5.gnaq(-844104392), node.GetDepth(), pageNumber, string.Format(StringTable5.gnaq(-844103712), element.GetTitle()), addError: false);
            }
        }
    }

    /// <summary>
    /// Inspects the structure tree in five steps: the type of the top-level elements, uses of that
    /// type deeper in the tree, marked-content labels that disagree with their element's type,
    /// elements of four types for which FindEnclosingElement finds nothing, and repeated integer
    /// entries per content key. A missing root yields a single warning and nothing else.
    /// </summary>
    private void CheckStructureTree()
    {
        IDocumentNode3 root = GetDocumentModel().eepa();
        if (root == null)
        {
            ReportWarning(StringTable5.gnaq(-844104392), -1, -1, StringTable5.gnaq(-844103757), addError: false);
            return;
        }
        List<IPageDescriptor> topElements = new List<IPageDescriptor>();
        List<int> topIds = new List<int>();
        // Only direct children that are page descriptors with a non-null parent node count as top
        // level. Their ids are kept so the later loop can tell them apart from deeper elements.
        foreach (INode2 item in root.GetChildren2())
        {
            IPageDescriptor element = item as IPageDescriptor;
            if (element == null)
            {
                continue;
            }
            if (element.GetParent().__nbad25f458777881a9093bb20() != null)
            {
                topElements.Add(element);
                topIds.Add(element.GetParent().__nbad25f458777881a9093bb20().GetDepth());
            }
        }
        foreach (IPageDescriptor item2 in topElements)
        {
            // With exactly one top-level element, the warning carries addError true and the repair
            // sets that element's type entry. With two or more, each one of the wrong type is only
            // warned about and nothing is changed.
            bool flag = topElements.Count == 1;
            if (item2.GetAuthor() != StringTable5.gnaq(-845006570))
            {
                ReportWarning(StringTable5.gnaq(-844104392), -1, -1, string.Format(StringTable5.gnaq(-844105634), item2.GetAuthor()), flag);
            }
            if (emso() && flag)
            {
                item2.GetRoot().Set(StringTable5.gnaq(-844883875), new PdfName(StringTable5.gnaq(-845006570)));
            }
        }
        // Elements outside the top-level set that use the required top-level type are reported
        // once, then the loop stops.
        foreach (IPageDescriptor item3 in root.GetObjectList())
        {
            if (item3.GetParent().__nbad25f458777881a9093bb20() == null || !topIds.Contains(item3.GetParent().__nbad25f458777881a9093bb20().GetDepth()))
            {
                if (item3.GetAuthor() == StringTable5.gnaq(-845006570))
                {
                    ReportWarning(StringTable5.gnaq(-844104392), -1, -1, StringTable5.gnaq(-844105709), addError: false);
                    break;
                }
            }
        }
        foreach (INode2 item4 in root.GetChildren2())
        {
        }
        // Compares each marked-content label, resolved through the namespace map, with its
        // element's type. A mismatch is reported only when the element has exactly one child, so
        // an element spread over several children is not flagged.
        foreach (PageEntry item5 in GetDocumentModel().eepb())
        {
            int number = item5.__nd372b96e6cc68fb447ff1678().Number;
            foreach (IElementDescriptor item6 in ((IContainerNode)item5).GetResources(ContentKind3.MarkedContent))
            {
                if (item6.GetOptions() == null)
                {
                    continue;
                }
                string text = TagNameResolver.fyhw(item6.GetLabel(), GetNamespaceMap());
                string text2 = item6.GetOptions().GetAuthor();
                if (text2 != null && text != null && !TagNameResolver.fyhx(text2, text) && item6.GetOptions().GetChildren2().Count == 1)
                {
                    IFlowNode node = item6.GetOptions().GetParent().__nbad25f458777881a9093bb20();
                    int objectId = ((node != null) ? node.GetDepth() : (-1));
                    ReportWarning(StringTable5.gnaq(-844104392), objectId, number, string.Format(StringTable5.gnaq(-844105498), text2), addError: false);
                }
                // For four specific types, FindEnclosingElement must find an ancestor. The warning
                // also requires a non-null element type (text2).
                if (item6.GetOptions().GetAuthor() == StringTable5.gnaq(-844735469) || item6.GetOptions().GetAuthor() == StringTable5.gnaq(-844718730) || item6.GetOptions().GetAuthor() == StringTable5.gnaq(-844175482) || item6.GetOptions().GetAuthor() == StringTable5.gnaq(-844764560))
                {
                    IPageDescriptor ancestor = FindEnclosingElement(item6.GetOptions());
                    if (ancestor == null && text2 != null)
                    {
                        IFlowNode node2 = item6.GetOptions().GetParent().__nbad25f458777881a9093bb20();
                        int objectId2 = ((node2 != null) ? node2.GetDepth() : (-1));
                        ReportWarning(StringTable5.gnaq(-844104392), objectId2, number, string.Format(StringTable5.gnaq(-844105498), text2), addError: false);
                    }
                }
            }
        }
        // Groups elements by their last child's key (num) and records each element's integer entry
        // (num2) under that key. Example: if two elements share key 12 and both have entry 0, the
        // second HashSet.Add returns false and an error is raised for it. Elements where either
        // value is -1 are skipped.
        Dictionary<int, HashSet<int>> markedIds = new Dictionary<int, HashSet<int>>();
        foreach (IPageDescriptor item7 in root.GetObjectList())
        {
            IFlowNode lastChild = item7.GetLastChild();
            int num = ((lastChild != null) ? lastChild.GetDepth() : (-1));
            INamedNodeCollection entries = item7.GetRoot();
            int num2 = -1;
            // The entry counts only when it is present and numeric; bige converts it with -1 as
            // the fallback.
            if (entries.Contains(StringTable5.gnaq(-844882003)) && entries[StringTable5.gnaq(-844882003)] is INumericValue)
            {
                num2 = ElementFactory.bige(entries[StringTable5.gnaq(-844882003)], -1);
            }
            if (num == -1 || num2 == -1)
            {
                continue;
            }
            if (markedIds.ContainsKey(num))
            {
                if (!markedIds[num].Add(num2))
                {
                    ReportError(StringTable5.gnaq(-844105554), num, GetPageNumber(item7), StringTable5.gnaq(-844105548), addError: false);
                }
            }
            else
            {
                markedIds.Add(num, new HashSet<int> { num2 });
            }
        }
    }

    /// <summary>
    /// Climbs the chain returned by GetSibling(), returning the first element whose region is
    /// NodeKind.L or whose type matches a fixed value. Returns null once the chain reaches
    /// something that is not an IPageDescriptor. Recursion depth equals the number of steps
    /// climbed.
    /// </summary>
    private IPageDescriptor FindEnclosingElement(IPageDescriptor element)
    {
        if (element.GetSibling() is IPageDescriptor parent)
        {
            if (parent.GetRegion() == NodeKind.L || parent.GetAuthor() == StringTable5.gnaq(-844105355))
            {
                return parent;
            }
            return FindEnclosingElement(parent);
        }
        return null;
    }

    /// <summary>
    /// Without a structure root nothing is checked. Raises at most two errors: one for the first
    /// namespace-map entry whose key TagNameResolver.fyhv accepts, and one for the first element in
    /// the object list whose type is null or empty.
    /// </summary>
    private void CheckRoleMap()
    {
        if (GetDocumentModel().eepa() == null)
        {
            return;
        }
        foreach (KeyValuePair<string, string> item in GetNamespaceMap())
        {
            if (TagNameResolver.fyhv(item.Key))
            {
                ReportError(StringTable5.gnaq(-844104392), -1, -1, string.Format(StringTable5.gnaq(-844105350), item.Key, item.Value), addError: false);
                break;
            }
        }
        foreach (IPageDescriptor child in GetDocumentModel().eepa().GetObjectList())
        {
            if (string.IsNullOrEmpty(child.GetAuthor()))
            {
                ReportError(StringTable5.gnaq(-844104392), -1, -1, string.Format(StringTable5.gnaq(-844105277), child.GetTitle()), addError: false);
                break;
            }
        }
    }

    /// <summary>
    /// Raises the same notice unconditionally every time the full metadata section runs.
    /// </summary>
    private void CheckContentNotice()
    {
        ReportNotice(StringTable5.gnaq(-844104392), -1, -1, StringTable5.gnaq(-844105133), addError: false);
    }

    /// <summary>
    /// Runs two checks. First, a widget reference whose node has a fixed type entry must also carry
    /// a second entry, otherwise an error names that node. Second, each page whose content has an
    /// index needs a key entry in its page dictionary, and that entry's integer must be a key in
    /// the root's integer map.
    /// </summary>
    private void CheckStructParents()
    {
        if (GetDocumentModel().eepa() != null)
        {
            foreach (IDerivedQueryProvider item in GetDocumentModel().eepa().GetReferenceList())
            {
                if (!(item is FormWidgetNode widget))
                {
                    continue;
                }
                IFlowNode node = widget.__n63cd2e15ff9bb2be3182b93a();
                if (node == null)
                {
                    continue;
                }
                INamedNodeCollection entries = node.__n60ce7a6f460d0f6727ed136b();
                if (entries.Contains(StringTable5.gnaq(-844737472)) && ElementFactory.bigd(entries[StringTable5.gnaq(-844737472)], null) == StringTable5.gnaq(-844187966) && !entries.Contains(StringTable5.gnaq(-844188207)))
                {
                    ReportError(StringTable5.gnaq(-844104392), node.GetDepth(), GetPageNumber(widget), StringTable5.gnaq(-844105112), addError: false);
                }
            }
        }
        // Runs even without a structure root; in that case every page with a numeric key entry is
        // reported.
        foreach (PageEntry item2 in GetDocumentModel().eepb())
        {
            IFlowNode node2 = item2.__nd372b96e6cc68fb447ff1678().hidf.__nbad25f458777881a9093bb20();
            INamedNodeCollection entries2 = item2.__nd372b96e6cc68fb447ff1678().hidf.__n60ce7a6f460d0f6727ed136b();
            int num = ((node2 != null) ? node2.GetDepth() : (-1));
            bool flag = entries2 != null && entries2.Contains(StringTable5.gnaq(-845035576));
            bool flag2 = false;
            // Only the first indexed resource matters, hence the break.
            foreach (IElementDescriptor item3 in ((IContainerNode)item2).GetResources())
            {
                if (item3.GetIndex().HasValue)
                {
                    flag2 = true;
                    break;
                }
            }
            if (!flag && flag2)
            {
                ReportError(StringTable5.gnaq(-844104392), num, item2.__nd372b96e6cc68fb447ff1678().Number, StringTable5.gnaq(-844105175), addError: false);
            }
            if (!flag)
            {
                continue;
            }
            // A key entry that is not numeric gives a null parentKey and is not checked further.
            INumericValue parentKey = entries2[StringTable5.gnaq(-845035576)].__n7cd3014c58b48086f2484ecf();
            if (parentKey != null && (GetDocumentModel().eepa() == null || !GetDocumentModel().eepa().GetIntMap().ContainsKey(parentKey.GetInt())))
            {
                ReportError(StringTable5.gnaq(-844104392), num, item2.__nd372b96e6cc68fb447ff1678().Number, StringTable5.gnaq(-844104991), addError: false);
            }
        }
    }

    /// <summary>
    /// Raises the notice only when a structure root exists.
    /// </summary>
    private void CheckStructureRootNotice()
    {
        if (GetDocumentModel().eepa() != null)
        {
            ReportNotice(StringTable5.gnaq(-844114306), -1, -1, StringTable5.gnaq(-844105053), addError: false);
        }
    }

    /// <summary>
    /// Skipped entirely when HasCatalogOverride() is true. For each page it reports closed
    /// operators whose names NameValidator.cuyz cannot resolve. It then checks every content
    /// resource that has no description, both for resolvable names and for resolvable prefix, hint
    /// and suffix texts. Finally it walks the structure tree with CheckElementTexts. Object ids
    /// here stay -1.
    /// </summary>
    private void CheckAlternateDescriptions()
    {
        if (HasCatalogOverride())
        {
            return;
        }
        foreach (PageEntry item in GetDocumentModel().eepb())
        {
            int number = item.__nd372b96e6cc68fb447ff1678().Number;
            int objectId = -1;
            // Only the page's direct children are scanned in this loop.
            foreach (ContentItem2 item2 in item.GetChildren())
            {
                if (item2 is IContentOperator contentOperator && contentOperator.IsClosed() && NameValidator.cuyz(contentOperator.GetName()) == null)
                {
                    ReportError(StringTable5.gnaq(-844114306), objectId, number, StringTable5.gnaq(-844104864), addError: false);
                }
            }
            foreach (IElementDescriptor item3 in ((IContainerNode)item).GetResources())
            {
                if (!string.IsNullOrEmpty(item3.GetDescription()))
                {
                    continue;
                }
                List<string> list = new List<string>();
                string text = StringTable5.gnaq(-844749351);
                // While text is non-empty, each resolved name replaces it. A failed resolution
                // sets it to that empty or null result, and later resolved names then leave it
                // unchanged. Example: given a non-empty start, names resolving to "a" then "b"
                // leave "b"; "a", then a failure, then "c" leave the failed result.
                foreach (ContentItem2 item4 in item3.GetChildren())
                {
                    if (item4 is IContentOperator contentOperator2 && contentOperator2.IsClosed())
                    {
                        string text2 = contentOperator2.GetName();
                        string text3 = NameValidator.cuyz(text2);
                        if (string.IsNullOrEmpty(text3))
                        {
                            text = text3;
                        }
                        else if (!string.IsNullOrEmpty(text))
                        {
                            text = text3;
                        }
                        list.Add(text2);
                    }
                }
                string text4 = item3.GetPrefix();
                string text5 = item3.GetHint();
                string text6 = item3.GetSuffix();
                // The error needs all of the following: no prefix, hint or suffix; at least one
                // closed operator; cuza rejecting the final text; and either no element or an
                // element without producer, version and language.
                if (text4 == null && text5 == null && text6 == null && list.Count > 0 && NameValidator.cuza(text) == null && (item3.GetOptions() == null || (item3.GetOptions().GetProducer() == null && item3.GetOptions().GetVersion() == null && item3.GetOptions().GetLanguage() == null)))
                {
                    ReportError(StringTable5.gnaq(-844114306), -1, item.__nd372b96e6cc68fb447ff1678().Number, StringTable5.gnaq(-844104864), addError: false);
                }
                // Each of the three texts is checked on its own and only when non-empty, so one
                // resource can raise up to three errors.
                if (!string.IsNullOrEmpty(text4) && NameValidator.cuyz(text4) == null)
                {
                    ReportError(StringTable5.gnaq(-844114306), objectId, number, StringTable5.gnaq(-844104910), addError: false);
                }
                if (!string.IsNullOrEmpty(text5) && NameValidator.cuyz(text5) == null)
                {
                    ReportError(StringTable5.gnaq(-844114306), objectId, number, StringTable5.gnaq(-844104832), addError: false);
                }
                if (!string.IsNullOrEmpty(text6) && NameValidator.cuyz(text6) == null)
                {
                    ReportError(StringTable5.gnaq(-844114306), objectId, number, StringTable5.gnaq(-844364717), addError: false);
                }
            }
        }
        CheckElementTexts(GetDocumentModel().eepa());
    }

    /// <summary>
    /// Recursively checks the producer, version and language texts of structure elements with
    /// NameValidator.cuyz. An element with a non-null layout is skipped together with its whole
    /// subtree. Nodes that are not IPageDescriptor have nothing to check and only pass the
    /// recursion on. Page and object ids are always -1.
    /// </summary>
    private void CheckElementTexts(ITreeNode2 node)
    {
        if (node == null)
        {
            return;
        }
        string text = null;
        string text2 = null;
        string text3 = null;
        string text4 = null;
        int pageNumber = -1;
        int objectId = -1;
        if (node is IPageDescriptor)
        {
            text = (node as IPageDescriptor).GetLayout();
            text2 = (node as IPageDescriptor).GetProducer();
            text3 = (node as IPageDescriptor).GetVersion();
            text4 = (node as IPageDescriptor).GetLanguage();
        }
        if (text == null)
        {
            if (!string.IsNullOrEmpty(text2) && NameValidator.cuyz(text2) == null)
            {
                ReportError(StringTable5.gnaq(-844114306), objectId, pageNumber, StringTable5.gnaq(-844104910), addError: false);
            }
            if (!string.IsNullOrEmpty(text3) && NameValidator.cuyz(text3) == null)
            {
                ReportError(StringTable5.gnaq(-844114306), objectId, pageNumber, StringTable5.gnaq(-844104832), addError: false);
            }
            if (!string.IsNullOrEmpty(text4) && NameValidator.cuyz(text4) == null)
            {
                ReportError(StringTable5.gnaq(-844114306), objectId, pageNumber, StringTable5.gnaq(-844364717), addError: false);
            }
            foreach (INode2 item in node.GetChildren2())
            {
                if (item is ITreeNode2)
                {
                    CheckElementTexts(item as ITreeNode2);
                }
            }
        }
    }

    /// <summary>
    /// True when the catalog entry is an ITextRange whose font NameValidator.cuza accepts. The
    /// catalog is read again on every call. Callers use the result to skip the
    /// alternate-description, form-structure, document-entry and annotation-layout checks.
    /// </summary>
    private bool HasCatalogOverride()
    {
        INamedNodeCollection catalog = emrw.__ncbd6926d3dff3920e619abe1().__n60ce7a6f460d0f6727ed136b();
        if (catalog[StringTable5.gnaq(-844126340)] is ITextRange range && NameValidator.cuza(range.GetFont()) != null)
        {
            return true;
        }
        return false;
    }

    private void CheckFigures()
    {
        emrt.WriteStartElement(StringTable5.gnaq(-844364765));
        CheckFigureElements();
        FlushIssues();
        emrt.WriteEndElement();
    }

    /// <summary>
    /// Makes two passes over elements of two specific types. The first walks marked content page by
    /// page, checking the operators, a required attribute, a second attribute when no mode is set
    /// and the parent is not an ArtifactNode, and the presence of any of four texts. The second
    /// walks the structure tree and repeats the attribute and text checks for elements the first
    /// pass did not reach, matched by object id.
    /// </summary>
    private void CheckFigureElements()
    {
        // Ids of -1 are never recorded, so an element without an object node is checked again in
        // the second pass.
        List<int> checkedIds = new List<int>();
        foreach (PageEntry item in GetDocumentModel().eepb())
        {
            int number = item.__nd372b96e6cc68fb447ff1678().Number;
            List<IElementDescriptor> list = ((IContainerNode)item).GetResources(ContentKind3.MarkedContent);
            for (int i = 0; i < list.Count; i++)
            {
                IElementDescriptor descriptor = list[i];
                IPageDescriptor element = descriptor.GetOptions();
                string text2 = TagNameResolver.fyhw(descriptor.GetLabel(), GetNamespaceMap());
                string text = ((element != null) ? element.GetAuthor() : null);
                TagNameResolver.fyhu(text2);
                // Elements that TagNameResolver.fyhu does not accept are skipped.
                if (!TagNameResolver.fyhu(text))
                {
                    continue;
                }
                IFlowNode node = element.GetParent().__nbad25f458777881a9093bb20();
                int num = ((node != null) ? node.GetDepth() : (-1));
                CheckFigureOperators(descriptor, num, number);
                HasCaptionChild(element);
                // Only these two types get the attribute and text checks; CheckFigureOperators
                // above runs for every accepted element.
                if (text == StringTable5.gnaq(-844364748) || text == StringTable5.gnaq(-844364601))
                {
                    if (num != -1)
                    {
                        checkedIds.Add(num);
                    }
                    ResourceMap<string, PdfObject> attributes = element.GetEntries(StringTable5.gnaq(-844173422));
                    if (!attributes.ContainsKey(StringTable5.gnaq(-845037437)))
                    {
                        ReportError(StringTable5.gnaq(-844364599), num, number, string.Format(StringTable5.gnaq(-844364577), text), addError: false);
                    }
                    if (!attributes.ContainsKey(StringTable5.gnaq(-844364635)) && string.IsNullOrEmpty(element.GetMode()) && !(element.GetSibling() is ArtifactNode))
                    {
                        ReportWarning(StringTable5.gnaq(-844104392), num, number, string.Format(StringTable5.gnaq(-844105498), text), addError: false);
                    }
                    string text4 = descriptor.GetPrefix();
                    string text5 = element.GetProducer();
                    string text6 = descriptor.GetHint();
                    string text7 = element.GetVersion();
                    // Prefix and hint come from the content descriptor, while producer and version
                    // come from the element; any one of the four being non-empty is enough.
                    if (string.IsNullOrEmpty(text4) && string.IsNullOrEmpty(text5) && string.IsNullOrEmpty(text6) && string.IsNullOrEmpty(text7))
                    {
                        ReportError(StringTable5.gnaq(-844364599), num, number, string.Format(StringTable5.gnaq(-844364619), text), addError: false);
                    }
                }
            }
        }
        IDocumentNode3 root = GetDocumentModel().eepa();
        if (root == null)
        {
            return;
        }
        foreach (IPageDescriptor item2 in root.GetObjectList())
        {
            int num2 = ((item2.GetParent().__nbad25f458777881a9093bb20() != null) ? item2.GetParent().__nbad25f458777881a9093bb20().GetDepth() : (-1));
            int num3 = ((item2.GetLastChild() != null) ? item2.GetLastChild().GetDepth() : (-1));
            string text8 = ((item2 != null) ? item2.GetAuthor() : null);
            // Only producer and version count in this pass, since no content descriptor is
            // available to supply a prefix or hint.
            if (TagNameResolver.fyhu(text8) && !checkedIds.Contains(num2) && (text8 == StringTable5.gnaq(-844364748) || text8 == StringTable5.gnaq(-844364601)))
            {
                HasCaptionChild(item2);
                if (!item2.GetEntries(StringTable5.gnaq(-844173422)).ContainsKey(StringTable5.gnaq(-845037437)))
                {
                    ReportError(StringTable5.gnaq(-844364599), num2, num3, string.Format(StringTable5.gnaq(-844364577), text8), addError: false);
                }
                string text9 = item2.GetProducer();
                string text10 = item2.GetVersion();
                if (string.IsNullOrEmpty(text9) && string.IsNullOrEmpty(text10))
                {
                    ReportError(StringTable5.gnaq(-844364599), num2, num3, string.Format(StringTable5.gnaq(-844364619), text8), addError: false);
                }
            }
        }
    }

    /// <summary>
    /// Scans the operators in order, tracking whether a BT has opened a text block. A stroke or
    /// fill inside BT..ET is reported immediately. Otherwise, when no BT occurred at all but there
    /// was at least one closed operator and at least one stroke or fill, that is reported too.
    /// Example: [closed, fill] gives counts 0, 1, 1 and an error; [BT, ET, fill] gives no error.
    /// </summary>
    private void CheckFigureOperators(IElementDescriptor descriptor, int objectId, int pageNumber)
    {
        bool inText = false;
        int num = 0;
        int num2 = 0;
        int num3 = 0;
        bool value = false;
        // The else-if chain counts each operator in one category only, so a closed operator is
        // never also counted as stroked or filled.
        foreach (IContentOperator item in descriptor.__n598732cdacfcece5f8d831da())
        {
            if (item.GetOperator() is Operators.BT)
            {
                inText = true;
                num++;
            }
            else if (item.GetOperator() is Operators.ET)
            {
                inText = false;
            }
            else if (item.IsClosed())
            {
                num2++;
            }
            else if (item.IsStroked() || item.IsFilled())
            {
                num3++;
                if (inText)
                {
                    value = true;
                    break;
                }
            }
        }
        if (num == 0 && num2 > 0 && num3 > 0)
        {
            value = true;
        }
        if (value)
        {
            ReportError(StringTable5.gnaq(-844364599), objectId, pageNumber, StringTable5.gnaq(-844364428), addError: false);
        }
    }

    /// <summary>
    /// True when any direct child element has a fixed type, the same one that GetTableRows and
    /// GetListItems exempt from reporting; the scan stops at the first match.
    /// </summary>
    private bool HasCaptionChild(IPageDescriptor element)
    {
        IPageDescriptor caption = null;
        foreach (INode2 item in element.GetChildren2())
        {
            if (!(item is IPageDescriptor child))
            {
                continue;
            }
            if (child.GetAuthor() == StringTable5.gnaq(-844728982))
            {
                caption = child;
                break;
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
        emrt.WriteStartElement(StringTable5.gnaq(-844364348));
        CheckHeadingLevels();
        FlushIssues();
        emrt.WriteEndElement();
    }

    /// <summary>
    /// Classifies elements in object-list order with GetHeadingLevel: 0 for the generic type, a
    /// positive number for numbered types, and null for elements it ignores. It reports three
    /// things: mixing generic and numbered levels, a first numbered level other than 1, and any
    /// step up of more than one level. Steps down of any size pass. Example: [1, 2, 4] fails at 4
    /// because 4 &gt; 2 + 1.
    /// </summary>
    private void CheckHeadingLevels()
    {
        IDocumentNode3 root = GetDocumentModel().eepa();
        if (root == null)
        {
            return;
        }
        int num = 0;
        int num2 = 0;
        List<int> list = new List<int>();
        foreach (IPageDescriptor item in root.GetObjectList())
        {
            item.GetParent().__nbad25f458777881a9093bb20()?.GetDepth();
            int? num3 = GetHeadingLevel(item);
            if (!num3.HasValue)
            {
                continue;
            }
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
        if (num > 0 && num2 > 0)
        {
            ReportError(StringTable5.gnaq(-844364331), -1, -1, StringTable5.gnaq(-844364327), addError: false);
        }
        if (list.Count > 0 && list[0] != 1)
        {
            ReportError(StringTable5.gnaq(-844364395), -1, -1, StringTable5.gnaq(-844364391), addError: false);
        }
        // Starting one below the first level makes the first element always pass this loop, so a
        // wrong start is reported only by the rule above. Example: [2, 3] starts at 1, passes both
        // steps, and fails only that rule.
        int num4 = ((list.Count > 0) ? (list[0] - 1) : 0);
        foreach (int item2 in list)
        {
            if (item2 > num4 + 1)
            {
                ReportError(StringTable5.gnaq(-844364395), -1, -1, StringTable5.gnaq(-844364205), addError: false);
                break;
            }
            num4 = item2;
        }
        // The duplicate check runs only when generic-level elements exist.
        if (num > 0)
        {
            CheckDuplicateHeadings(root);
        }
    }

    /// <summary>
    /// Counts the direct children that have the type GetHeadingLevel maps to 0, and reports when
    /// one parent has more than one. The recursion covers every subtree, so each offending parent
    /// yields its own error.
    /// </summary>
    private void CheckDuplicateHeadings(ITreeNode2 node)
    {
        int num = 0;
        foreach (INode2 item in node.GetChildren2())
        {
            if (item is IPageDescriptor && (item as IPageDescriptor).GetAuthor() == StringTable5.gnaq(-844882019))
            {
                num++;
            }
            if (item is ITreeNode2)
            {
                CheckDuplicateHeadings(item as ITreeNode2);
            }
        }
        if (num > 1)
        {
            ReportError(StringTable5.gnaq(-844364331), -1, -1, StringTable5.gnaq(-844364270), addError: false);
        }
    }

    /// <summary>
    /// Returns null for a null element or type. Seven fixed types map to 0 through 6. Any other
    /// type is matched against a regular expression from the string table: group 1 is returned as
    /// an integer, or null when there is no match. Convert.ToInt32 throws if group 1 is not valid
    /// Int32 text.
    /// </summary>
    private int? GetHeadingLevel(IPageDescriptor element)
    {
        int? result = null;
        if (element != null)
        {
            // The regex is created on every call, even when a fixed type matches.
            Regex regex = RegexManager.CreateRegex(StringTable5.gnaq(-844364064));
            string type = element.GetAuthor();
            if (type == null)
            {
                result = null;
            }
            else if (type == StringTable5.gnaq(-844882019))
            {
                result = 0;
            }
            else if (type == StringTable5.gnaq(-845016642))
            {
                result = 1;
            }
            else if (type == StringTable5.gnaq(-844760500))
            {
                result = 2;
            }
            else if (type == StringTable5.gnaq(-844941082))
            {
                result = 3;
            }
            else if (type == StringTable5.gnaq(-844941075))
            {
                result = 4;
            }
            else if (type == StringTable5.gnaq(-844941068))
            {
                result = 5;
            }
            else if (type == StringTable5.gnaq(-844941061))
            {
                result = 6;
            }
            else
            {
                Match match = regex.Match(type);
                if (match.Success)
                {
                    result = Convert.ToInt32(match.Groups[1].Value);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Visits every table in the tree, then checks the parents of all table-related elements, then
    /// checks the marked content that carries table labels.
    /// </summary>
    private void CheckTables()
    {
        emrt.WriteStartElement(StringTable5.gnaq(-844364045));
        VisitTables(GetDocumentModel().eepa());
        CheckTableParents();
        CheckTableMarkedContent();
        FlushIssues();
        emrt.WriteEndElement();
    }

    /// <summary>
    /// A pre-order walk; nested tables are visited too, and each gets its own CheckTable call.
    /// </summary>
    private void VisitTables(ITreeNode2 node)
    {
        if (node == null)
        {
            return;
        }
        IPageDescriptor element = node as IPageDescriptor;
        if (element != null && element.GetAuthor() == StringTable5.gnaq(-844735445))
        {
            CheckTable(element);
        }
        foreach (INode2 item in node.GetChildren2())
        {
            if (item is ITreeNode2)
            {
                VisitTables(item as ITreeNode2);
            }
        }
    }

    /// <summary>
    /// Checks one table; a table without rows is skipped. For each cell of the two cell types, the
    /// cell's count attribute (default 1) is added to its own row, and also to each following row
    /// its span attribute (default 1) covers. All rows must end with the same total. Example: in a
    /// three-row table, a cell in row 0 with count 2 and span 2 adds 2 to rows 0 and 1. The method
    /// also checks cell types, the first cell type's id or attribute, and a table-level attribute.
    /// </summary>
    private void CheckTable(IPageDescriptor table)
    {
        List<IPageDescriptor> list = GetTableRows(table);
        List<int> list2 = new List<int>();
        Dictionary<string, int> dictionary = new Dictionary<string, int>();
        int num = 0;
        bool flag = true;
        bool flag2 = true;
        string text = string.Empty;
        if (list.Count == 0)
        {
            return;
        }
        foreach (IPageDescriptor row in list)
        {
            list2.Add(0);
        }
        for (int j = 0; j < list.Count; j++)
        {
            foreach (INode2 item in list[j].GetChildren2())
            {
                if (item is IPageDescriptor cell)
                {
                    ResourceMap<string, PdfObject> attributes = cell.GetEntries(StringTable5.gnaq(-844735445));
                    text = attributes.ContainsKey(StringTable5.gnaq(-844883891)) ? ElementFactory.bigd(attributes[StringTable5.gnaq(-844883891)], null) : string.Empty;
                    if (cell.GetAuthor() == StringTable5.gnaq(-845016672) || cell.GetAuthor() == StringTable5.gnaq(-845016679))
                    {
                        int i2 = 1;
                        int num2 = 1;
                        if (attributes.ContainsKey(StringTable5.gnaq(-844174362)))
                        {
                            i2 = ElementFactory.bige(attributes[StringTable5.gnaq(-844174362)], 1);
                        }
                        if (attributes.ContainsKey(StringTable5.gnaq(-844174360)))
                        {
                            num2 = ElementFactory.bige(attributes[StringTable5.gnaq(-844174360)], 1);
                        }
                        list2[j] += i2;
                        // A span of 1 adds to no further rows; the k < list2.Count test keeps a
                        // span that runs past the last row from indexing out of range.
                        for (int k = j + 1; k < j + num2; k++)
                        {
                            if (k < list2.Count)
                            {
                                list2[k] += i2;
                            }
                        }
                    }
                    else
                    {
                        // Any row child that is not one of the two cell types clears flag2. A
                        // child with a type is also reported; one without a type is not.
                        if (!string.IsNullOrEmpty(cell.GetAuthor()))
                        {
                            ReportError(StringTable5.gnaq(-844104392), -1, GetPageNumber(cell), string.Format(StringTable5.gnaq(-844364154), cell.GetAuthor()), addError: false);
                        }
                        flag2 = false;
                    }
                    // For the first cell type, a non-null id (GetSubject) is recorded in the
                    // dictionary. Without an id, a fixed attribute must hold one of three values,
                    // and a missing attribute also clears flag.
                    if (cell.GetAuthor() == StringTable5.gnaq(-845016672))
                    {
                        num++;
                        if (cell.GetSubject() != null)
                        {
                            if (!dictionary.ContainsKey(cell.GetSubject()))
                            {
                                dictionary.Add(cell.GetSubject(), 0);
                            }
                        }
                        else if (attributes.ContainsKey(StringTable5.gnaq(-844364099)))
                        {
                            string text2 = ElementFactory.bigd(attributes[StringTable5.gnaq(-844364099)], null);
                            if (!(text2 == StringTable5.gnaq(-844767397)) && !(text2 == StringTable5.gnaq(-844767452)) && !(text2 == StringTable5.gnaq(-844363967)))
                            {
                                flag = false;
                            }
                        }
                        else
                        {
                            flag = false;
                        }
                    }
                    // For the second cell type, each non-empty entry in a list attribute adds 1 to
                    // that id's count in the dictionary.
                    if (cell.GetAuthor() == StringTable5.gnaq(-845016679) && attributes.ContainsKey(StringTable5.gnaq(-844363946)))
                    {
                        IItemList3 headers = attributes[StringTable5.gnaq(-844363946)].__n11a3872c28fcfe6b207b95d2();
                        if (headers != null)
                        {
                            foreach (PdfObject item2 in headers)
                            {
                                string text3 = ElementFactory.bigd(item2, null);
                                if (!string.IsNullOrEmpty(text3))
                                {
                                    if (dictionary.ContainsKey(text3))
                                    {
                                        dictionary[text3]++;
                                    }
                                    else
                                    {
                                        dictionary.Add(text3, 1);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Every row's total must equal the first row's; only the first differing row is reported.
        int num3 = list2[0];
        for (int k2 = 0; k2 < list2.Count; k2++)
        {
            if (list2[k2] != num3)
            {
                ReportError(StringTable5.gnaq(-844363944), -1, GetPageNumber(list[k2]), StringTable5.gnaq(-844363922), addError: false);
                break;
            }
        }
        foreach (KeyValuePair<string, int> item3 in dictionary)
        {
            _ = item3.Value;
            if (GetDocumentModel().eepa() != null && GetDocumentModel().eepa().GetObjectMap() != null)
            {
                GetDocumentModel().eepa().GetObjectMap().ContainsKey(item3.Key);
            }
        }
        // text holds the attribute value of the last cell visited, so this comparison depends on
        // that cell alone.
        if (!flag && text != StringTable5.gnaq(-844735445))
        {
            ReportError(StringTable5.gnaq(-844363944), -1, GetPageNumber(list[0]), StringTable5.gnaq(-844364018), addError: false);
        }
        // A table with no cell of the first cell type gets a warning.
        if (num == 0)
        {
            ReportWarning(StringTable5.gnaq(-844363944), -1, GetPageNumber(list[0]), StringTable5.gnaq(-844363835), addError: false);
        }
        string text4 = null;
        ResourceMap<string, PdfObject> tableAttributes = table.GetEntries(StringTable5.gnaq(-844735445));
        if (tableAttributes.ContainsKey(StringTable5.gnaq(-844363807)))
        {
            text4 = ElementFactory.bigd(tableAttributes[StringTable5.gnaq(-844363807)], null);
        }
        // flag2 stays true only when every child of every row is one of the two cell types.
        if (flag2 && string.IsNullOrEmpty(text4))
        {
            ReportWarning(StringTable5.gnaq(-844363944), -1, GetPageNumber(list[0]), StringTable5.gnaq(-844363789), addError: false);
        }
    }

    /// <summary>
    /// Collects row elements directly under the node and, recursively, under any of three grouping
    /// types. Any other child element is reported, unless the node is a table and the child has the
    /// type HasCaptionChild looks for. Children that are not elements are ignored.
    /// </summary>
    private List<IPageDescriptor> GetTableRows(ITreeNode2 node)
    {
        List<IPageDescriptor> list = new List<IPageDescriptor>();
        foreach (INode2 item in node.GetChildren2())
        {
            IPageDescriptor element = item as IPageDescriptor;
            if (element == null)
            {
                continue;
            }
            if (element.GetAuthor() == StringTable5.gnaq(-845016649))
            {
                list.Add(element);
            }
            else if (element.GetAuthor() == StringTable5.gnaq(-844115564) || element.GetAuthor() == StringTable5.gnaq(-844115584) || element.GetAuthor() == StringTable5.gnaq(-844115560))
            {
                list.AddRange(GetTableRows(element));
            }
            else if ((node as IPageDescriptor).GetAuthor() != StringTable5.gnaq(-844735445) || element.GetAuthor() != StringTable5.gnaq(-844728982))
            {
                ReportError(StringTable5.gnaq(-844104392), -1, GetPageNumber(element), string.Format(StringTable5.gnaq(-844364154), element.GetAuthor()), addError: false);
            }
        }
        return list;
    }

    /// <summary>
    /// Warns about table-related elements placed under the wrong parent. Without an element parent,
    /// any of the six table types is flagged. Grouping types need a table parent, rows need a table
    /// or grouping parent, and the two cell types need a row parent. Each flagged element yields
    /// one warning naming its own type.
    /// </summary>
    private void CheckTableParents()
    {
        if (GetDocumentModel().eepa() == null)
        {
            return;
        }
        foreach (IPageDescriptor element in GetDocumentModel().eepa().GetObjectList())
        {
            IPageDescriptor parent = element.GetSibling() as IPageDescriptor;
            bool flag = false;
            if (parent == null)
            {
                if (element.GetAuthor() == StringTable5.gnaq(-844115564) || element.GetAuthor() == StringTable5.gnaq(-844115584) || element.GetAuthor() == StringTable5.gnaq(-844115560) || element.GetAuthor() == StringTable5.gnaq(-845016649) || element.GetAuthor() == StringTable5.gnaq(-845016672) || element.GetAuthor() == StringTable5.gnaq(-845016679))
                {
                    flag = true;
                }
            }
            else
            {
                if (element.GetAuthor() == StringTable5.gnaq(-844115564) || element.GetAuthor() == StringTable5.gnaq(-844115584) || element.GetAuthor() == StringTable5.gnaq(-844115560))
                {
                    if (parent.GetAuthor() != StringTable5.gnaq(-844735445))
                    {
                        flag = true;
                    }
                }
                if (element.GetAuthor() == StringTable5.gnaq(-845016649) && parent.GetAuthor() != StringTable5.gnaq(-844735445) && parent.GetAuthor() != StringTable5.gnaq(-844115564) && parent.GetAuthor() != StringTable5.gnaq(-844115584) && parent.GetAuthor() != StringTable5.gnaq(-844115560))
                {
                    flag = true;
                }
                if (element.GetAuthor() == StringTable5.gnaq(-845016672) || element.GetAuthor() == StringTable5.gnaq(-845016679))
                {
                    if (parent.GetAuthor() != StringTable5.gnaq(-845016649))
                    {
                        flag = true;
                    }
                }
            }
            if (flag)
            {
                IFlowNode node = element.GetParent().__nbad25f458777881a9093bb20();
                int objectId = ((node != null) ? node.GetDepth() : (-1));
                ReportWarning(StringTable5.gnaq(-844104392), objectId, GetPageNumber(element), string.Format(StringTable5.gnaq(-844105498), element.GetAuthor()), addError: false);
            }
        }
    }

    /// <summary>
    /// Warns for each marked-content label. Table, grouping and row labels are always flagged; a
    /// cell label is flagged only when its element is missing or has a different type.
    /// </summary>
    private void CheckTableMarkedContent()
    {
        foreach (PageEntry item in GetDocumentModel().eepb())
        {
            int number = item.__nd372b96e6cc68fb447ff1678().Number;
            List<IElementDescriptor> list = ((IContainerNode)item).GetResources(ContentKind3.MarkedContent);
            for (int i = 0; i < list.Count; i++)
            {
                IElementDescriptor descriptor = list[i];
                bool flag = false;
                string text = TagNameResolver.fyhw(descriptor.GetLabel(), GetNamespaceMap());
                if (text == StringTable5.gnaq(-844735445))
                {
                    flag = true;
                }
                if (text == StringTable5.gnaq(-844115564) || text == StringTable5.gnaq(-844115584) || text == StringTable5.gnaq(-844115560))
                {
                    flag = true;
                }
                if (text == StringTable5.gnaq(-845016649))
                {
                    flag = true;
                }
                if (text == StringTable5.gnaq(-845016672) || text == StringTable5.gnaq(-845016679))
                {
                    IPageDescriptor element = descriptor.GetOptions();
                    if (element == null || element.GetAuthor() != text)
                    {
                        flag = true;
                    }
                }
                if (flag)
                {
                    ReportWarning(StringTable5.gnaq(-844104392), -1, number, string.Format(StringTable5.gnaq(-844105498), text), addError: false);
                }
            }
        }
    }

    private void CheckListStructure()
    {
        emrt.WriteStartElement(StringTable5.gnaq(-844363873));
        VisitLists(GetDocumentModel().eepa());
        CheckListParents();
        CheckListMarkedContent();
        FlushIssues();
        emrt.WriteEndElement();
    }

    private void VisitLists(ITreeNode2 node)
    {
        if (node == null)
        {
            return;
        }
        IPageDescriptor element = node as IPageDescriptor;
        if (element != null && element.GetAuthor() == StringTable5.gnaq(-844881995))
        {
            CheckList(element);
        }
        foreach (INode2 item in node.GetChildren2())
        {
            if (item is ITreeNode2)
            {
                VisitLists(item as ITreeNode2);
            }
        }
    }

    /// <summary>
    /// The reports for a list come from GetListItems; a list without items ends here.
    /// </summary>
    private void CheckList(IPageDescriptor list)
    {
        List<IPageDescriptor> items = GetListItems(list);
        list.GetEntries(StringTable5.gnaq(-844723545)).ContainsKey(StringTable5.gnaq(-844363869));
        if (items.Count == 0)
        {
            return;
        }
        foreach (IPageDescriptor item in items)
        {
            int num = 0;
            foreach (INode2 item2 in item.GetChildren2())
            {
                if (!(item2 is IPageDescriptor child))
                {
                    continue;
                }
                if (child.GetAuthor() == StringTable5.gnaq(-844363841) || child.GetAuthor() == StringTable5.gnaq(-844365755))
                {
                    num++;
                }
                else
                {
                    child.GetRegion();
                }
            }
        }
    }

    /// <summary>
    /// Collects list items directly under the node, without recursion. Any other child element is
    /// reported only when the node is a list and the child is not itself a list, not of the type
    /// HasCaptionChild looks for, and not of region NodeKind.NonStruct.
    /// </summary>
    private List<IPageDescriptor> GetListItems(ITreeNode2 node)
    {
        List<IPageDescriptor> list = new List<IPageDescriptor>();
        foreach (INode2 item in node.GetChildren2())
        {
            IPageDescriptor element = item as IPageDescriptor;
            if (element == null)
            {
                continue;
            }
            if (element.GetAuthor() == StringTable5.gnaq(-845019989))
            {
                list.Add(element);
            }
            else if (element.GetAuthor() != StringTable5.gnaq(-844881995) && (node as IPageDescriptor).GetAuthor() == StringTable5.gnaq(-844881995) && element.GetAuthor() != StringTable5.gnaq(-844728982) && element.GetRegion() != NodeKind.NonStruct)
            {
                ReportError(StringTable5.gnaq(-844104392), -1, GetPageNumber(element), string.Format(StringTable5.gnaq(-844364154), element.GetAuthor()), addError: false);
            }
        }
        return list;
    }

    /// <summary>
    /// Reports list elements under the wrong parent. An item needs a list parent. The first child
    /// type counted in CheckList needs an item parent or one of three other types, and the second
    /// needs an item parent. A missing element parent fails every case.
    /// </summary>
    private void CheckListParents()
    {
        if (GetDocumentModel().eepa() == null)
        {
            return;
        }
        foreach (IPageDescriptor element in GetDocumentModel().eepa().GetObjectList())
        {
            IFlowNode node = element.GetParent().__nbad25f458777881a9093bb20();
            int objectId = ((node != null) ? node.GetDepth() : (-1));
            IPageDescriptor parent = element.GetSibling() as IPageDescriptor;
            if (element.GetAuthor() == StringTable5.gnaq(-845019989) && (parent == null || parent.GetAuthor() != StringTable5.gnaq(-844881995)))
            {
                ReportError(StringTable5.gnaq(-844365751), objectId, GetPageNumber(element), StringTable5.gnaq(-844365729), addError: false);
            }
            if (element.GetAuthor() == StringTable5.gnaq(-844363841) && (parent == null || (parent.GetAuthor() != StringTable5.gnaq(-845019989) && parent.GetAuthor() != StringTable5.gnaq(-844105355) && parent.GetAuthor() != StringTable5.gnaq(-844175482) && parent.GetAuthor() != StringTable5.gnaq(-844365795))))
            {
                ReportError(StringTable5.gnaq(-844365751), objectId, GetPageNumber(element), StringTable5.gnaq(-844365778), addError: false);
            }
            if (element.GetAuthor() == StringTable5.gnaq(-844365755) && (parent == null || parent.GetAuthor() != StringTable5.gnaq(-845019989)))
            {
                ReportError(StringTable5.gnaq(-844365751), objectId, GetPageNumber(element), StringTable5.gnaq(-844365778), addError: false);
            }
        }
    }

    /// <summary>
    /// Warns for each marked-content label. List labels are always flagged. Item labels are flagged
    /// when the element is missing or of a different type. Labels of the two item child types are
    /// flagged when the element is neither of that same type nor an item.
    /// </summary>
    private void CheckListMarkedContent()
    {
        foreach (PageEntry item in GetDocumentModel().eepb())
        {
            int number = item.__nd372b96e6cc68fb447ff1678().Number;
            List<IElementDescriptor> list = ((IContainerNode)item).GetResources(ContentKind3.MarkedContent);
            for (int i = 0; i < list.Count; i++)
            {
                IElementDescriptor descriptor = list[i];
                IPageDescriptor parent = descriptor.GetOptions();
                bool flag = false;
                string text = TagNameResolver.fyhw(descriptor.GetLabel(), GetNamespaceMap());
                if (text == StringTable5.gnaq(-844881995))
                {
                    flag = true;
                }
                if (text == StringTable5.gnaq(-845019989) && (parent == null || parent.GetAuthor() != text))
                {
                    flag = true;
                }
                if (text == StringTable5.gnaq(-844363841) || text == StringTable5.gnaq(-844365755))
                {
                    if (parent == null || (parent.GetAuthor() != text && parent.GetAuthor() != StringTable5.gnaq(-845019989)))
                    {
                        flag = true;
                    }
                }
                if (flag)
                {
                    ReportWarning(StringTable5.gnaq(-844104392), -1, number, string.Format(StringTable5.gnaq(-844105498), text), addError: false);
                }
            }
        }
    }

    private void CheckNotes()
    {
        emrt.WriteStartElement(StringTable5.gnaq(-844365571));
        CheckNoteIds();
        FlushIssues();
        emrt.WriteEndElement();
    }

    /// <summary>
    /// Elements of one type must have a non-empty id (GetSubject), and ids must be unique. An empty
    /// id is reported and not recorded. A repeated id is reported on each repeat, so ids a, a, a
    /// yield two errors.
    /// </summary>
    private void CheckNoteIds()
    {
        if (GetDocumentModel().eepa() == null)
        {
            return;
        }
        List<string> list = new List<string>();
        foreach (IPageDescriptor element in GetDocumentModel().eepa().GetObjectList())
        {
            IFlowNode node = element.GetParent().__nbad25f458777881a9093bb20();
            int num = ((node != null) ? node.GetDepth() : (-1));
            element.GetSibling();
            element.GetAuthor();
            if (element.GetAuthor() == StringTable5.gnaq(-844175482))
            {
                if (string.IsNullOrEmpty(element.GetSubject()))
                {
                    ReportError(StringTable5.gnaq(-844365676), num, GetPageNumber(element), StringTable5.gnaq(-844365670), addError: false);
                    continue;
                }
                if (list.Contains(element.GetSubject()))
                {
                    ReportError(StringTable5.gnaq(-844365676), num, GetPageNumber(element), StringTable5.gnaq(-844365483), addError: false);
                }
                list.Add(element.GetSubject());
            }
        }
    }

    private void CheckNames()
    {
        emrt.WriteStartElement(StringTable5.gnaq(-844365548));
        CheckNameTree();
        FlushIssues();
        emrt.WriteEndElement();
    }

    /// <summary>
    /// Proceeds only when the catalog has the names entry and that holds both the javaScript
    /// dictionary and the embeddedFiles array; otherwise it returns silently. One error is raised
    /// when the array is empty, when any entry lacks a non-empty value for a fixed key, or when
    /// alternates is missing. Another is raised when javaScript, or any alternates entry, contains
    /// a second fixed key.
    /// </summary>
    private void CheckNameTree()
    {
        emrx.coreDocument.__ncbd6926d3dff3920e619abe1().__n60ce7a6f460d0f6727ed136b().Get(StringTable5.gnaq(-844168896));
        INamedNodeCollection catalog = emrw.__ncbd6926d3dff3920e619abe1().__n60ce7a6f460d0f6727ed136b();
        if (!catalog.Contains(StringTable5.gnaq(-844168896)))
        {
            return;
        }
        INamedNodeCollection names = catalog[StringTable5.gnaq(-844168896)].__n60ce7a6f460d0f6727ed136b();
        if (names == null)
        {
            return;
        }
        INamedNodeCollection javaScript = null;
        IItemList3 embeddedFiles = null;
        IItemList3 alternates = null;
        if (names.Contains(StringTable5.gnaq(-844728932)))
        {
            javaScript = names[StringTable5.gnaq(-844728932)].__n60ce7a6f460d0f6727ed136b();
        }
        if (names.Contains(StringTable5.gnaq(-844169035)))
        {
            embeddedFiles = names[StringTable5.gnaq(-844169035)].__n11a3872c28fcfe6b207b95d2();
        }
        if (names.Contains(StringTable5.gnaq(-844106665)))
        {
            alternates = names[StringTable5.gnaq(-844106665)].__n11a3872c28fcfe6b207b95d2();
        }
        if (javaScript == null || embeddedFiles == null)
        {
            return;
        }
        // flag starts false for an empty array, so an empty array counts as failing.
        bool flag = embeddedFiles.Count() > 0;
        bool hasAlternates = alternates != null;
        foreach (PdfObject item in embeddedFiles)
        {
            bool flag2 = false;
            INamedNodeCollection fileEntries = item.__n60ce7a6f460d0f6727ed136b();
            if (fileEntries != null && fileEntries.Contains(StringTable5.gnaq(-844739806)))
            {
                flag2 = !string.IsNullOrEmpty(ElementFactory.bigd(fileEntries[StringTable5.gnaq(-844739806)], null));
            }
            if (!flag2)
            {
                flag = false;
                break;
            }
        }
        if (!flag || !hasAlternates)
        {
            ReportError(StringTable5.gnaq(-844365522), -1, -1, StringTable5.gnaq(-844365517), addError: false);
        }
        bool flag3 = javaScript.Contains(StringTable5.gnaq(-844187925));
        bool flag4 = false;
        if (alternates != null)
        {
            foreach (PdfObject item2 in alternates)
            {
                INamedNodeCollection alternateEntries = item2.__n60ce7a6f460d0f6727ed136b();
                if (alternateEntries != null && alternateEntries.Contains(StringTable5.gnaq(-844187925)))
                {
                    flag3 = true;
                    break;
                }
            }
        }
        if (flag3 || flag4)
        {
            ReportError(StringTable5.gnaq(-844365522), -1, -1, StringTable5.gnaq(-844365318), addError: false);
        }
    }

    private void CheckEmbeddedFiles()
    {
        emrt.WriteStartElement(StringTable5.gnaq(-844165156));
        CheckFileSpecifications();
        FlushIssues();
        emrt.WriteEndElement();
    }

    /// <summary>
    /// For each embedded file, raises an error when either of two keys is missing and a warning
    /// when a third key is missing. A file with no entries dictionary gets both.
    /// </summary>
    private void CheckFileSpecifications()
    {
        foreach (FileSpecification embeddedFile in emrx.EmbeddedFiles)
        {
            INamedNodeCollection entries = embeddedFile.hfsl();
            int objectId = ((embeddedFile.hfsm() != null) ? embeddedFile.hfsm().__n4c2daf9430f5dc9c029f6472() : (-1));
            bool flag = true;
            bool flag2 = true;
            if (entries != null)
            {
                flag = !entries.Contains(StringTable5.gnaq(-844882035)) || !entries.Contains(StringTable5.gnaq(-844186767));
                flag2 = !entries.Contains(StringTable5.gnaq(-844365247));
            }
            if (flag)
            {
                ReportError(StringTable5.gnaq(-844365226), objectId, -1, StringTable5.gnaq(-844365221), addError: false);
            }
            if (flag2)
            {
                ReportWarning(StringTable5.gnaq(-844365226), objectId, -1, StringTable5.gnaq(-844365296), addError: false);
            }
        }
    }

    private void CheckForms()
    {
        emrt.WriteStartElement(StringTable5.gnaq(-844365110));
        CheckFormFields();
        FlushIssues();
        emrt.WriteEndElement();
    }

    /// <summary>
    /// Returns when __na17364fe1faaee3b84265596() is null. Signature fields get an extra check. The
    /// four listed field kinds get the alternate-name check and, unless HasCatalogOverride() is
    /// true, the structure check. Other field kinds are not checked.
    /// </summary>
    private void CheckFormFields()
    {
        if (emrw.__ncbd6926d3dff3920e619abe1().__na17364fe1faaee3b84265596() == null)
        {
            return;
        }
        foreach (Field field in emrx.Form.Fields)
        {
            if (field is SignatureField)
            {
                CheckSignatureField(field as SignatureField);
            }
            if (field is ButtonField || field is TextBoxField || field is CheckboxField || field is SignatureField)
            {
                CheckAlternateName(field);
                if (!HasCatalogOverride())
                {
                    CheckFormStructure(field);
                }
            }
        }
    }

    /// <summary>
    /// Passes when the dictionary under the first key is absent. Otherwise its named value must be
    /// one of three, and unless it is the first of them, an array entry must also be present. A
    /// failure raises one error naming the field.
    /// </summary>
    private void CheckSignatureField(SignatureField field)
    {
        INamedNodeCollection entries = field.hcei();
        bool flag = true;
        INamedNodeCollection appearance = (entries.__n60ce7a6f460d0f6727ed136b().Contains(StringTable5.gnaq(-844365086)) ? entries.__n60ce7a6f460d0f6727ed136b()[StringTable5.gnaq(-844365086)].__n60ce7a6f460d0f6727ed136b() : null);
        if (entries.__n60ce7a6f460d0f6727ed136b().Contains(StringTable5.gnaq(-844365065)))
        {
            entries.__n60ce7a6f460d0f6727ed136b()[StringTable5.gnaq(-844365065)].__n60ce7a6f460d0f6727ed136b();
        }
        if (appearance != null)
        {
            string text = (appearance.Contains(StringTable5.gnaq(-844181783)) ? ElementFactory.bigd(appearance[StringTable5.gnaq(-844181783)], null) : null);
            IItemList3 items = (appearance.Contains(StringTable5.gnaq(-844168454)) ? appearance[StringTable5.gnaq(-844168454)].__n11a3872c28fcfe6b207b95d2() : null);
            if (text != StringTable5.gnaq(-844174632) && text != StringTable5.gnaq(-844365058) && text != StringTable5.gnaq(-844365184))
            {
                flag = false;
            }
            if (flag && text != StringTable5.gnaq(-844174632) && items == null)
            {
                flag = false;
            }
        }
        if (!flag)
        {
            ReportError(StringTable5.gnaq(-844365166), (field.hceh() != null) ? field.hceh().__n4c2daf9430f5dc9c029f6472() : (-1), (field.hceq() != null) ? field.hceq().Number : (-1), string.Format(StringTable5.gnaq(-844365145), field.FullName), addError: false);
        }
    }

    private void CheckAlternateName(Field field)
    {
        if (string.IsNullOrEmpty(field.AlternateName))
        {
            ReportError(StringTable5.gnaq(-844365166), (field.hceh() != null) ? field.hceh().__n4c2daf9430f5dc9c029f6472() : (-1), (field.hceq() != null) ? field.hceq().Number : (-1), string.Format(StringTable5.gnaq(-844364951), field.FullName), addError: false);
        }
    }

    /// <summary>
    /// Looks up the field's structure group by its integer key entry in the root's integer map (-1
    /// when unreadable), and reports when the group's first element has no layout.
    /// </summary>
    private void CheckFormStructure(Field field)
    {
        IObjectGroup value = null;
        if (field.hcei() != null && field.hcei().Contains(StringTable5.gnaq(-844188207)) && GetDocumentModel().eepa() != null)
        {
            int key = ElementFactory.bige(field.hcei()[StringTable5.gnaq(-844188207)], -1);
            if (GetDocumentModel().eepa().GetIntMap().ContainsKey(key))
            {
                value = GetDocumentModel().eepa().GetIntMap()[key];
            }
        }
        if (value != null && value.GetFirst() != null && (value.GetFirst() as IPageDescriptor).GetLayout() == null)
        {
            ReportError(StringTable5.gnaq(-844365166), (field.hceh() != null) ? field.hceh().__n4c2daf9430f5dc9c029f6472() : (-1), (field.hceq() != null) ? field.hceq().Number : (-1), string.Format(StringTable5.gnaq(-844365005), field.FullName), addError: false);
        }
    }

    private void CheckReservedSection()
    {
        emrt.WriteStartElement(StringTable5.gnaq(-844364909));
        CheckReservedContent();
        FlushIssues();
        emrt.WriteEndElement();
    }

    private void CheckReservedContent()
    {
    }

    private void CheckXfa()
    {
        emrt.WriteStartElement(StringTable5.gnaq(-844364887));
        CheckXfaConfig();
        FlushIssues();
        emrt.WriteEndElement();
    }

    /// <summary>
    /// Descends through three named child elements of the XFA config. The XmlNode indexer returns
    /// null when no such child exists, and any missing level ends the check silently. An error is
    /// raised only when the innermost element's text equals a fixed value.
    /// </summary>
    private void CheckXfaConfig()
    {
        if (emrx.Form == null || emrx.Form.XFA == null || emrx.Form.XFA.Config == null)
        {
            return;
        }
        XmlNode config = emrx.Form.XFA.Config;
        if (config[StringTable5.gnaq(-844364865)] == null)
        {
            return;
        }
        XmlNode xmlNode = config[StringTable5.gnaq(-844364865)];
        if (xmlNode[StringTable5.gnaq(-844362687)] == null)
        {
            return;
        }
        XmlNode xmlNode2 = xmlNode[StringTable5.gnaq(-844362687)];
        if (xmlNode2[StringTable5.gnaq(-844362670)] != null && xmlNode2[StringTable5.gnaq(-844362670)].InnerText == StringTable5.gnaq(-844950059))
        {
            ReportError(StringTable5.gnaq(-844362642), -1, -1, StringTable5.gnaq(-844362637), addError: false);
        }
    }

    private void CheckDocumentLevel()
    {
        emrt.WriteStartElement(StringTable5.gnaq(-844362714));
        CheckDocumentEntries();
        FlushIssues();
        emrt.WriteEndElement();
    }

    /// <summary>
    /// Raises an error when the attribute count, converted with default 0, is positive and
    /// HasCatalogOverride() is false. Raises a notice when the catalog holds a fixed key.
    /// </summary>
    private void CheckDocumentEntries()
    {
        IAttributeMap attributes = GetDocumentModel().eepc();
        if (attributes != null && ElementFactory.bige(attributes.GetAttributeCount(), 0) > 0 && !HasCatalogOverride())
        {
            ReportError(StringTable5.gnaq(-844362699), -1, -1, StringTable5.gnaq(-844362694), addError: false);
        }
        if (emrw.__ncbd6926d3dff3920e619abe1().__n60ce7a6f460d0f6727ed136b().Contains(StringTable5.gnaq(-844362498)))
        {
            ReportNotice(StringTable5.gnaq(-844362699), -1, -1, StringTable5.gnaq(-844362611), addError: false);
        }
    }

    private void CheckAnnotations()
    {
        emrt.WriteStartElement(StringTable5.gnaq(-844111774));
        CheckPageAnnotations();
        FlushIssues();
        emrt.WriteEndElement();
    }

    /// <summary>
    /// For each page, checks the tab order and then every annotation. Afterwards it scans the page
    /// tree's annotation list for objects of a fixed type and checks their required entries; a
    /// lookup that throws is treated as missing and skipped.
    /// </summary>
    private void CheckPageAnnotations()
    {
        foreach (PageEntry item in GetDocumentModel().eepb())
        {
            Page page = item.__nd372b96e6cc68fb447ff1678();
            CheckTabOrder(page);
            foreach (Annotation annotation in page.Annotations)
            {
                CheckAnnotation(annotation, page);
            }
        }
        PageTree pageTree = emrx.coreDocument.__ncbd6926d3dff3920e619abe1().__n012fec635108107a72711e08();
        foreach (Annotation3 item2 in pageTree.__n17a7c16d3e199858046a4310())
        {
            IFlowNode node;
            try
            {
                node = pageTree.__na12032b32c74bcc2f147554e(item2);
            }
            catch (Exception)
            {
                node = null;
            }
            if (node == null)
            {
                continue;
            }
            INamedNodeCollection entries = node.__n60ce7a6f460d0f6727ed136b();
            if (entries != null && entries.Contains(StringTable5.gnaq(-844737472)) && ElementFactory.bigd(entries[StringTable5.gnaq(-844737472)], null) == StringTable5.gnaq(-844362565))
            {
                CheckPageObject(entries, node.GetDepth());
            }
        }
    }

    /// <summary>
    /// Each missing entry gets its own error; the page number is unknown here.
    /// </summary>
    private void CheckPageObject(INamedNodeCollection entries, int objectId)
    {
        if (!entries.Contains(StringTable5.gnaq(-844740074)))
        {
            ReportError(StringTable5.gnaq(-844362421), objectId, -1, StringTable5.gnaq(-844362404), addError: false);
        }
        if (!entries.Contains(StringTable5.gnaq(-844180675)))
        {
            ReportError(StringTable5.gnaq(-844362421), objectId, -1, StringTable5.gnaq(-844362460), addError: false);
        }
    }

    /// <summary>
    /// Resolves the annotation's structure element through its integer key entry in the root's
    /// integer map, using -1 when the entry is unreadable. Returns null when there are no entries,
    /// no root, no matching key, or when the group's first item is not an IPageDescriptor.
    /// </summary>
    private IPageDescriptor GetAnnotationElement(Annotation annotation)
    {
        INamedNodeCollection entries = annotation.hcei();
        IObjectGroup value = null;
        if (entries != null)
        {
            if (entries.Contains(StringTable5.gnaq(-844188207)) && GetDocumentModel().eepa() != null)
            {
                int key = ElementFactory.bige(entries[StringTable5.gnaq(-844188207)], -1);
                if (GetDocumentModel().eepa().GetIntMap().ContainsKey(key))
                {
                    value = GetDocumentModel().eepa().GetIntMap()[key];
                }
            }
        }
        if (value == null)
        {
            return null;
        }
        return value.GetFirst() as IPageDescriptor;
    }

    /// <summary>
    /// Checks one annotation. The type-specific checks always run: TrapNet is always an error,
    /// Widget and Link need elements of fixed types, and FileAttachment needs its file keys. The
    /// later checks, gated by flag4, are skipped for hidden annotations, for annotations outside
    /// the crop box, for TrapNet, and for a PrinterMark with an element. flag5, cleared for Widget,
    /// Link and Popup, requires the element to have a fixed type. A Link without contents is
    /// reported, and with emso() its element's producer or version becomes its Contents.
    /// </summary>
    private void CheckAnnotation(Annotation annotation, Page page)
    {
        INamedNodeCollection entries = annotation.hcei();
        int num = ((annotation.hceh() != null) ? annotation.hceh().__n4c2daf9430f5dc9c029f6472() : (-1));
        bool hasContents = entries != null && entries.Contains(StringTable5.gnaq(-845083830));
        bool flag = (annotation.Flags & AnnotationFlags.Hidden) == AnnotationFlags.Hidden;
        IPageDescriptor element = GetAnnotationElement(annotation);
        bool flag4 = true;
        bool flag5 = true;
        bool flag6 = true;
        // The annotation counts as inside when any of the three crop-box tests succeeds; flag6
        // stays true only when all three fail.
        if (page.CropBox.hiqy(annotation.Rect, 0.0) || annotation.Rect.hiqy(page.CropBox, 0.0) || page.CropBox.IsIntersect(annotation.Rect))
        {
            flag6 = false;
        }
        if (flag || flag6)
        {
            flag4 = false;
        }
        if (annotation.AnnotationType == AnnotationType.TrapNet)
        {
            flag4 = false;
            ReportError(StringTable5.gnaq(-844362259), num, page.Number, StringTable5.gnaq(-844362256), addError: false);
        }
        else if (annotation.AnnotationType == AnnotationType.Widget)
        {
            flag5 = false;
            if (element == null || element.GetAuthor() != StringTable5.gnaq(-844233589))
            {
                ReportError(StringTable5.gnaq(-844362327), num, page.Number, StringTable5.gnaq(-844362308), addError: false);
            }
        }
        else if (annotation.AnnotationType == AnnotationType.Link)
        {
            flag5 = false;
            if (element == null || element.GetAuthor() != StringTable5.gnaq(-844735368))
            {
                ReportError(StringTable5.gnaq(-844362228), num, page.Number, StringTable5.gnaq(-844362209), addError: false);
            }
        }
        else if (annotation.AnnotationType == AnnotationType.Popup)
        {
            flag5 = false;
        }
        else if (annotation.AnnotationType == AnnotationType.FileAttachment)
        {
            // A missing file dictionary gives both the error and the warning, as in
            // CheckFileSpecifications.
            bool flag7 = true;
            bool flag8 = true;
            if (entries.Contains(StringTable5.gnaq(-844185748)))
            {
                INamedNodeCollection fileEntries = entries[StringTable5.gnaq(-844185748)].__n60ce7a6f460d0f6727ed136b();
                if (fileEntries != null)
                {
                    flag7 = !fileEntries.Contains(StringTable5.gnaq(-844882035)) || !fileEntries.Contains(StringTable5.gnaq(-844186767));
                    flag8 = !fileEntries.Contains(StringTable5.gnaq(-844365247));
                }
            }
            if (flag7)
            {
                ReportError(StringTable5.gnaq(-844362002), num, page.Number, StringTable5.gnaq(-844361999), addError: false);
            }
            if (flag8)
            {
                ReportWarning(StringTable5.gnaq(-844362002), num, page.Number, StringTable5.gnaq(-844361912), addError: false);
            }
        }
        else if (annotation.AnnotationType == AnnotationType.PrinterMark && element != null)
        {
            flag4 = false;
            ReportError(StringTable5.gnaq(-844361948), num, page.Number, StringTable5.gnaq(-844361929), addError: false);
        }
        if (!flag4)
        {
            return;
        }
        // The element's producer or version satisfies this requirement. Otherwise widgets need a
        // specific entry and other types need contents. Widgets are never reported by the next
        // check, whatever flag9 holds.
        bool flag9 = element != null && (element.GetProducer() != null || element.GetVersion() != null);
        if (!flag9)
        {
            flag9 = ((annotation.AnnotationType != AnnotationType.Widget) ? hasContents : entries.Contains(StringTable5.gnaq(-844361730)));
        }
        if (!flag9 && annotation.AnnotationType != AnnotationType.Widget)
        {
            ReportError(StringTable5.gnaq(-844361851), num, page.Number, StringTable5.gnaq(-844361848), addError: false);
        }
        // An element with contents but no layout is reported unless HasCatalogOverride() is true.
        if (element != null && hasContents && !HasCatalogOverride() && element.GetLayout() == null)
        {
            ReportError(StringTable5.gnaq(-844361851), num, page.Number, StringTable5.gnaq(-844363689), addError: false);
        }
        if (flag5)
        {
            if (element == null || element.GetAuthor() != StringTable5.gnaq(-844187966))
            {
                ReportError(StringTable5.gnaq(-844361851), num, page.Number, StringTable5.gnaq(-844363760), addError: false);
            }
        }
        // Only links without contents go further.
        if (annotation.AnnotationType != AnnotationType.Link || hasContents)
        {
            return;
        }
        // Producer takes precedence over version. With neither, value stays empty and the error
        // carries addError false. Example: an empty producer and a version of "Go" give addError
        // true and, with emso(), Contents "Go".
        string value;
        if (element != null)
        {
            if (!string.IsNullOrEmpty(element.GetProducer()))
            {
                value = element.GetProducer();
            }
            else if (!string.IsNullOrEmpty(element.GetVersion()))
            {
                value = element.GetVersion();
            }
            else
            {
                value = string.Empty;
            }
        }
        else
        {
            value = string.Empty;
        }
        bool flag10 = !string.IsNullOrEmpty(value);
        ReportError(StringTable5.gnaq(-844362228), num, page.Number, StringTable5.gnaq(-844363548), flag10);
        if (emso() && flag10)
        {
            annotation.Contents = value;
        }
    }

    /// <summary>
    /// Only pages with annotations need the tab-order entry, and its string form must equal a fixed
    /// name.
    /// </summary>
    private void CheckTabOrder(Page page)
    {
        if (page.Annotations.Count > 0)
        {
            INamedNodeCollection entries = page.hidf.__n60ce7a6f460d0f6727ed136b();
            if (entries[StringTable5.gnaq(-844159224)] == null || entries[StringTable5.gnaq(-844159224)].ToString() != StringTable5.gnaq(-844883875))
            {
                ReportError(StringTable5.gnaq(-844363449), -1, page.Number, StringTable5.gnaq(-844363446), addError: false);
            }
        }
    }

    private void CheckActions()
    {
        emrt.WriteStartElement(StringTable5.gnaq(-844363481));
        CheckDocumentActions();
        FlushIssues();
        emrt.WriteEndElement();
    }

    /// <summary>
    /// Checks, in order, the document's five event actions, each page's open and close actions, and
    /// every annotation action, and stops at the first restricted action. Pages are indexed from 1
    /// to Count here. Any restricted action raises a single notice.
    /// </summary>
    private void CheckDocumentActions()
    {
        bool flag = false;
        flag = IsRestrictedAction(emrx.Actions.AfterPrinting) || IsRestrictedAction(emrx.Actions.AfterSaving) || IsRestrictedAction(emrx.Actions.BeforeClosing) || IsRestrictedAction(emrx.Actions.BeforePrinting) || IsRestrictedAction(emrx.Actions.BeforeSaving);
        if (!flag)
        {
            int count = emrx.Pages.Count;
            for (int i = 1; i < count + 1; i++)
            {
                Page page = emrx.Pages[i];
                flag = IsRestrictedAction(page.Actions.OnOpen) || IsRestrictedAction(page.Actions.OnClose);
                if (flag)
                {
                    break;
                }
            }
        }
        if (!flag)
        {
            int count2 = emrx.Pages.Count;
            for (int j = 1; j < count2 + 1; j++)
            {
                foreach (Annotation annotation in emrx.Pages[j].Annotations)
                {
                    foreach (PdfAction action in annotation.Actions)
                    {
                        flag = IsRestrictedAction(action);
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
        }
        if (flag)
        {
            ReportNotice(StringTable5.gnaq(-844363479), -1, -1, StringTable5.gnaq(-844363458), addError: false);
        }
    }

    /// <summary>
    /// A null action is not restricted. Any other action is restricted unless its dictionary lacks
    /// one key and has a second key whose value is one of two fixed names.
    /// </summary>
    private bool IsRestrictedAction(PdfAction action)
    {
        bool result = false;
        if (action != null)
        {
            result = true;
            if (!action.hcra().Contains(StringTable5.gnaq(-845035878)) && action.hcra().Contains(StringTable5.gnaq(-844883875)) && (ElementFactory.bigd(action.hcra()[StringTable5.gnaq(-844883875)], null) == StringTable5.gnaq(-844186968) || ElementFactory.bigd(action.hcra()[StringTable5.gnaq(-844883875)], null) == StringTable5.gnaq(-845039258)))
            {
                result = false;
            }
        }
        return result;
    }

    private void CheckXObjects()
    {
        emrt.WriteStartElement(StringTable5.gnaq(-845047334));
        CheckContentObjects();
        FlushIssues();
        emrt.WriteEndElement();
    }

    /// <summary>
    /// First, checks every child content source of each page for marked-content nesting and a
    /// forbidden key. Then it walks every page's resources with one shared processed list, so a
    /// form or image used on several pages is checked once and reported with the first page that
    /// reaches it.
    /// </summary>
    private void CheckContentObjects()
    {
        foreach (PageEntry item in GetDocumentModel().eepb())
        {
            foreach (ChildPage child in item.__neea5639f851d53eb52ebc153())
            {
                if (!(child is IContentSource2))
                {
                    continue;
                }
                IContentSource2 source = (IContentSource2)child;
                CheckMarkedContentNesting(source, item.__nd372b96e6cc68fb447ff1678().Number);
                CheckSubtypeEntry(source.CreateBounds(), (source.CreateOptions() != null) ? source.CreateOptions().__n4c2daf9430f5dc9c029f6472() : (-1), item.__nd372b96e6cc68fb447ff1678().Number);
            }
        }
        List<int> processedNumbers = new List<int>();
        int count = emrx.Pages.Count;
        for (int i = 1; i < count + 1; i++)
        {
            Page page = emrx.Pages[i];
            CheckResources(page.Resources, page.Number, processedNumbers);
        }
    }

    /// <summary>
    /// A form is marked processed before recursion into its own resources, which stops the
    /// recursion when forms refer to each other or to themselves. Forms whose hkxn is null are
    /// skipped.
    /// </summary>
    private void CheckResources(Resources resources, int pageNumber, List<int> processed)
    {
        foreach (XForm form in resources.Forms)
        {
            if (form.hkxn == null)
            {
                continue;
            }
            if (!processed.Contains(form.hkxn.__n4c2daf9430f5dc9c029f6472()))
            {
                CheckSubtypeEntry(form.hkxn.__n60ce7a6f460d0f6727ed136b(), form.hkxn.__n4c2daf9430f5dc9c029f6472(), pageNumber);
                processed.Add(form.hkxn.__n4c2daf9430f5dc9c029f6472());
                CheckResources(form.GetResources(), pageNumber, processed);
            }
        }
        foreach (XImage image in resources.Images)
        {
            if (image.GetStreamObject() != null && !processed.Contains(image.GetStreamObject().__n4c2daf9430f5dc9c029f6472()))
            {
                CheckSubtypeEntry(image.GetStreamObject().__n60ce7a6f460d0f6727ed136b(), image.GetStreamObject().__n4c2daf9430f5dc9c029f6472(), pageNumber);
                processed.Add(image.GetStreamObject().__n4c2daf9430f5dc9c029f6472());
            }
        }
    }

    /// <summary>
    /// Only TextObject sources can be reported. If the object is inside neither an artifact nor
    /// marked content, a clipping operator in it that has none of marked, artifact or optional
    /// content is an error. If it is enclosed, marked content inside an artifact or an artifact
    /// inside marked content is an error. At most one error is raised per source.
    /// </summary>
    private void CheckMarkedContentNesting(IContentSource2 source, int pageNumber)
    {
        source.__n34de23afdc7a35368f51e448();
        bool flag = false;
        IElementDescriptor artifact = source.__n0087d2a2a02870d89b4406c4(ContentKind3.Artifact);
        IElementDescriptor marked = source.__n0087d2a2a02870d89b4406c4(ContentKind3.MarkedContent);
        if (source is TextObject)
        {
            if (artifact == null && marked == null)
            {
                foreach (IContentOperator item in source.__n598732cdacfcece5f8d831da())
                {
                    if (item.IsClipping())
                    {
                        bool value = item.__n0087d2a2a02870d89b4406c4(ContentKind3.MarkedContent) != null;
                        bool value2 = item.__n0087d2a2a02870d89b4406c4(ContentKind3.Artifact) != null;
                        bool value3 = item.__n0087d2a2a02870d89b4406c4(ContentKind3.OptionalContent) != null;
                        if (!value && !value2 && !value3)
                        {
                            flag = true;
                            break;
                        }
                    }
                }
            }
            else
            {
                if (artifact != null && ((IContainerNode)source).GetResources(ContentKind3.MarkedContent).Count > 0)
                {
                    flag = true;
                }
                if (marked != null && ((IContainerNode)source).GetResources(ContentKind3.Artifact).Count > 0)
                {
                    flag = true;
                }
            }
        }
        if (flag)
        {
            ReportError(StringTable5.gnaq(-844363364), (source.CreateOptions() != null) ? source.CreateOptions().__n4c2daf9430f5dc9c029f6472() : (-1), pageNumber, StringTable5.gnaq(-844363359), addError: false);
        }
    }

    /// <summary>
    /// Null entries are accepted; only the presence of the key is tested.
    /// </summary>
    private void CheckSubtypeEntry(INamedNodeCollection entries, int objectId, int pageNumber)
    {
        if (entries != null && entries.Contains(StringTable5.gnaq(-844164420)))
        {
            ReportError(StringTable5.gnaq(-844363364), objectId, pageNumber, StringTable5.gnaq(-844363141), addError: false);
        }
    }

    /// <summary>
    /// A missing conformance field is an error with addError true; with emso() it is written from
    /// GetConformanceValue(emrz). A present but different value raises no issue and is overwritten
    /// only when emso() is true. In both branches GetConformanceValue is reached only when emso()
    /// is true, and then throws if emrz is not PDF_UA_1.
    /// </summary>
    private void CheckXmpMetadata(XmpMetadata metadata)
    {
        emrt.WriteStartElement(StringTable5.gnaq(-844363072));
        XmpValue value = metadata.GetFieldValue(StringTable5.gnaq(-844167400), StringTable5.gnaq(-844998707));
        if (value == null)
        {
            if (emso())
            {
                metadata.SetFieldValue(StringTable5.gnaq(-844167400), StringTable5.gnaq(-844998707), (XmpValue)GetConformanceValue(emrz), StringTable5.gnaq(-844111538));
            }
            ReportError(StringTable5.gnaq(-844186299), -1, -1, string.Format(StringTable5.gnaq(-844363036), StringTable5.gnaq(-845083472)), addError: true);
        }
        else if (emso() && value.ToString() != GetConformanceValue(emrz))
        {
            metadata.SetFieldValue(StringTable5.gnaq(-844167400), StringTable5.gnaq(-844998707), (XmpValue)GetConformanceValue(emrz), StringTable5.gnaq(-844111538));
        }
        FlushIssues();
        emrt.WriteEndElement();
    }

    protected override void ApplyConversionOptions(PdfFormatConversionOptions options)
    {
    }

    /// <summary>
    /// Returns false for every input and leaves the stream untouched.
    /// </summary>
    protected override bool TryConvertContent(OperatorCollection operators, Resources resources, Stream stream)
    {
        return false;
    }

    protected override string GetWarningPrefix()
    {
        return string.Empty;
    }

    /// <summary>
    /// Joins a fixed prefix to the conformance value, so it throws for any format other than
    /// PDF_UA_1.
    /// </summary>
    protected override string GetConformanceLabel(PdfFormat format)
    {
        string result = StringTable5.gnaq(-844363136) + GetConformanceValue(format);
        return result;
    }

    /// <summary>
    /// A modified document gets only the metadata section and the XMP check. Otherwise every
    /// section runs in this order, and the XMP check is skipped when the document is prepared.
    /// Keeping CheckDocumentMetadata first lets its tagging step run before any other section
    /// caches the document model. The result is always true; findings are conveyed only through the
    /// emitted issues.
    /// </summary>
    protected override bool RunComplianceChecks()
    {
        Initialize();
        if (emrx.IsModified())
        {
            CheckDocumentMetadata();
            CheckXmpMetadata(emrw.__ncbd6926d3dff3920e619abe1().__na1467e5a25ebbf33b746eb4d());
        }
        else
        {
            CheckDocumentMetadata();
            CheckContentAndFonts();
            CheckFigures();
            CheckHeadings();
            CheckTables();
            CheckListStructure();
            CheckNotes();
            CheckNames();
            CheckEmbeddedFiles();
            CheckForms();
            CheckReservedSection();
            CheckXfa();
            CheckDocumentLevel();
            CheckAnnotations();
            CheckActions();
            CheckXObjects();
            if (!emrx.IsPrepared())
            {
                CheckXmpMetadata(emrw.__ncbd6926d3dff3920e619abe1().__na1467e5a25ebbf33b746eb4d());
            }
        }
        return true;
    }

    /// <summary>
    /// Only encrypted documents are checked. Forbidding content changes is an error that makes the
    /// result false, but only when emso() is true, and emso() is called only after that permission
    /// test fails. Forbidding copying or screen-reader access is an error that leaves the result
    /// true.
    /// </summary>
    protected override bool CheckEncryptionPermissions()
    {
        emrt.WriteStartElement(StringTable5.gnaq(-844107470));
        bool result = true;
        if (emrx.IsEncrypted)
        {
            DraneZo.Facades.DocumentPrivilege documentPrivilege = new DraneZo.Facades.DocumentPrivilege(emrx.Permissions);
            if (!documentPrivilege.AllowModifyContents && emso())
            {
                ReportError(StringTable5.gnaq(-844363118), -1, -1, StringTable5.gnaq(-844363097), addError: false);
                result = false;
            }
            if (!documentPrivilege.AllowCopy || !documentPrivilege.AllowScreenReaders)
            {
                ReportError(StringTable5.gnaq(-844363118), -1, -1, StringTable5.gnaq(-844362900), addError: false);
            }
        }
        FlushIssues();
        emrt.WriteEndElement();
        return result;
    }

    /// <summary>
    /// The base result is discarded and emtm() supplies the return value; the other overload
    /// follows the same pattern.
    /// </summary>
    public override bool ValidateConversion(XmlTextWriter writer, PdfFormat format, Document document, bool flag, ConvertErrorAction action)
    {
        base.ValidateConversion(writer, format, document, flag, action);
        return emtm();
    }

    public override bool ValidateConversion(PdfFormatConversionOptions options)
    {
        base.ValidateConversion(options);
        return emtm();
    }

    /// <summary>
    /// Replaces all font state with new objects. emsg is created before emsf and emsj because both
    /// take it. emsf receives issueReport, so the issues it adds are drained with the current
    /// section.
    /// </summary>
    private void InitializeConverter()
    {
        emse = new Dictionary<int, FontHandler>();
        emsg = new ConverterBase3.FontSourceProvider(this);
        emsf = new ConverterBase3.FontResourceBinder(this, emsg);
        emsf.emvg(issueReport);
        emsh = GlyphLayout.cngv(emsq());
        emsk = new Dictionary<string, ConverterBase3.FontRecord>();
        emsi = new PropertyFlags();
        emsj = new FontIndexBuilder(emsg, emss());
    }

    /// <summary>
    /// For each page, registers the fonts of its resources and of its child pages, then processes
    /// its content operators and calls emto, each with issueReport. Registration comes first, so
    /// content processing finds existing handlers for fonts already registered.
    /// </summary>
    private void CollectFonts()
    {
        foreach (PageEntry item in GetDocumentModel().eepb())
        {
            if (item.GetResources2() != null)
            {
                RegisterFonts(item.GetResources2().Fonts, item.__nd372b96e6cc68fb447ff1678());
            }
            foreach (ChildPage item2 in item.__neea5639f851d53eb52ebc153())
            {
                if (item2.GetResources2() != null)
                {
                    RegisterFonts(item2.GetResources2().Fonts, item2.__nd372b96e6cc68fb447ff1678());
                }
            }
            ProcessContentOperators(item.__nd372b96e6cc68fb447ff1678(), item.__nd372b96e6cc68fb447ff1678().Contents, item.__nd372b96e6cc68fb447ff1678().Resources, item.__nd372b96e6cc68fb447ff1678().Number, issueReport);
            emto(item.__nd372b96e6cc68fb447ff1678(), item.__nd372b96e6cc68fb447ff1678().Number, issueReport);
        }
    }

    /// <summary>
    /// The collection is indexed from 1, hence fonts[i + 1]. Fonts without an active program are
    /// skipped. The first sighting of a program creates a GlyphRunLayout with its kind and this
    /// page; later sightings only add the page number.
    /// </summary>
    private void RegisterFonts(FontCollection fonts, Page page)
    {
        if (fonts == null)
        {
            return;
        }
        int count = fonts.Count;
        for (int i = 0; i < count; i++)
        {
            Font font = fonts[i + 1];
            if (font == null || font.GetActiveProgram() == null)
            {
                continue;
            }
            ITextRenderingState state = font.GetActiveProgram();
            if (!emss().ContainsKey(state.__n4c2daf9430f5dc9c029f6472()))
            {
                emss()[state.__n4c2daf9430f5dc9c029f6472()] = new GlyphRunLayout(state, GetFontKind(state), emsf, page.Number);
            }
            else
            {
                emss()[state.__n4c2daf9430f5dc9c029f6472()].haby(page.Number);
            }
        }
    }

    /// <summary>
    /// Lays out the page's text and routes the font of each element that has text through the
    /// handler keyed by the original font id. A known handler whose kind is not None applies its
    /// stored replacement or a repair chosen by kind. An unknown font gets its kind computed, is
    /// repaired, and gets a new handler. For known handlers, render mode 3, which PDF defines as
    /// invisible text, disables repair entirely; for unknown fonts it suppresses only the
    /// Error-kind repair.
    /// </summary>
    protected override void ProcessContentOperators(Page page, OperatorCollection operators, Resources resources, int pageNumber, Destination destination)
    {
        if (operators == null || operators.IsContentEmpty())
        {
            return;
        }
        ContentProcessor3 processor = new ContentProcessor3(page, resources, operators);
        LayoutSlot[] slots = processor.dzkb(string.Empty, false);
        // hbwk and hbwl are paired through try/finally, so hbwl runs even when processing throws.
        try
        {
            processor.dzjw().hbwk();
            foreach (LayoutSlot slot in slots)
            {
                foreach (TextElement2 element in slot.gfod)
                {
                    ITextRenderingState font = element.dlit().dtfk();
                    int renderMode = element.dlit().dtfa();
                    // fontId is captured before any repair, so the handler stays keyed by the
                    // original font even after the element's font is replaced.
                    int fontId = font.__n4c2daf9430f5dc9c029f6472();
                    if (string.IsNullOrEmpty(element.dliq().btio()))
                    {
                        continue;
                    }
                    if (emss().ContainsKey(fontId))
                    {
                        if (renderMode != 3 && emss()[fontId].habb() != FontKind.None)
                        {
                            if (emss()[fontId].haan() != null)
                            {
                                string type = element.dlgn.__ne826f0a23349112861681d7d(emss()[fontId].haan()).__n66c50a9713a01a8922d97bdf();
                                element.dljo(emss()[fontId].haan(), type, false);
                            }
                            else
                            {
                                switch (emss()[fontId].habb())
                                {
                                case FontKind.Error:
                                    font = FixFont(element, font, page);
                                    break;
                                case FontKind.Image:
                                    font = FixNotEmbeddedFont(font as AnnotationItem, fontId, element, pageNumber);
                                    break;
                                case FontKind.Font:
                                    font = FixInvalidFont(font, fontId, element, pageNumber);
                                    break;
                                }
                                // Known handlers record a changed font with haao only when emso()
                                // is true; new handlers below record it whenever the kind is not
                                // None and the id changed.
                                if (emso() && fontId != font.__n4c2daf9430f5dc9c029f6472())
                                {
                                    emss()[fontId].haao(font);
                                }
                            }
                        }
                    }
                    else
                    {
                        // FontKind.Encrypted and FontKind.None match no case and keep the font
                        // unchanged.
                        FontKind kind = GetFontKind(font);
                        switch (kind)
                        {
                        case FontKind.Error:
                            if (renderMode != 3)
                            {
                                font = FixFont(element, font, page);
                            }
                            break;
                        case FontKind.Image:
                            font = FixNotEmbeddedFont(font as AnnotationItem, fontId, element, pageNumber);
                            break;
                        case FontKind.Font:
                            font = FixInvalidFont(font, fontId, element, pageNumber);
                            break;
                        }
                        emss()[fontId] = new GlyphRunLayout(font, kind, emsf, pageNumber);
                        if (kind != FontKind.None && fontId != font.__n4c2daf9430f5dc9c029f6472())
                        {
                            emss()[fontId].haao(font);
                        }
                    }
                    emss()[fontId].habo(element, page);
                    // Adds the page only when it differs from the last one recorded, so
                    // consecutive elements on one page do not repeat it.
                    if (emss()[fontId].haap()[emss()[fontId].haap().Length - 1] != pageNumber)
                    {
                        emss()[fontId].haby(pageNumber);
                    }
                    // The first visible use commits the handler; invisible uses only mark it
                    // pending.
                    if (emss()[fontId].__nfdba9b1932336ea9e0d8addd() is FontDescriptorObject)
                    {
                        if (renderMode == 3)
                        {
                            (emss()[fontId] as GlyphRunLayout).MarkPending();
                        }
                        else if (!(emss()[fontId] as GlyphRunLayout).IsCommitted())
                        {
                            (emss()[fontId] as GlyphRunLayout).Commit();
                        }
                    }
                }
            }
        }
        finally
        {
            processor.dzjw().hbwl();
        }
    }

    /// <summary>
    /// Emits two sections. The first holds the structure-root notice and the alternate-description
    /// checks. The second collects fonts from all pages, runs CheckFont for each handler, calls
    /// emtx when emso() is true, calls emts with issueReport, and finally calls a per-handler
    /// method before flushing. CollectFonts must come first because the loops iterate the handlers
    /// it fills in.
    /// </summary>
    private void CheckContentAndFonts()
    {
        emrt.WriteStartElement(StringTable5.gnaq(-844767623));
        CheckStructureRootNotice();
        CheckAlternateDescriptions();
        FlushIssues();
        emrt.WriteEndElement();
        emrt.WriteStartElement(StringTable5.gnaq(-844997559));
        CollectFonts();
        foreach (int item in emss().Keys)
        {
            CheckFont(emss()[item], issueReport);
        }
        if (emso())
        {
            emtx();
        }
        emts(issueReport, emtt());
        foreach (int item2 in emss().Keys)
        {
            emss()[item2].__nef6f0ef9e7cf12f845d26681();
        }
        FlushIssues();
        emrt.WriteEndElement();
    }

    /// <summary>
    /// Skips handlers with no descriptor (habk() null), and handlers whose kind is neither None nor
    /// Image and that hold no replacement. Issues are reported against the first page the font was
    /// used on. After the type-specific check chosen by the font's class, the Unicode-mapping and
    /// glyph checks run for every remaining handler.
    /// </summary>
    private void CheckFont(FontHandler handler, IssueReport report)
    {
        if ((handler.habb() != FontKind.None && handler.habb() != FontKind.Image && handler.haan() == null) || handler.habk() == null)
        {
            return;
        }
        ITextRenderingState font = handler.__nfdba9b1932336ea9e0d8addd();
        int pageNumber = handler.haap()[0];
        PathLink link = new PathLink(handler, pageNumber, report, emsg);
        if (font is FontObject)
        {
            CheckCompositeFont(font as FontObject, handler, report, pageNumber);
        }
        else if (font is FontDescriptorObject)
        {
            CheckSimpleFont(font as FontDescriptorObject, link, pageNumber);
        }
        else if (font is CffFont)
        {
            CheckType1Font(font as CffFont, handler, pageNumber);
        }
        ObjectFactory4.CreateSource(link).__n38edcefab9ca715a1620d0a1();
        CheckUnicodeMapping(handler);
        CheckGlyphs(link);
        ActionRunner2.euyz(link, StringTable5.gnaq(-844362795)).__naa5610efabb0287cd6331590();
        handler.__n9e56cd66db8a0cfa222d5943();
    }

    /// <summary>
    /// Visits only char-map entries whose geub() is 0 and whose geuc() is shorter than two. The
    /// resolver is created on the first such entry: a UnicodeEncodingResolver when
    /// ConformanceHelper.ebij yields a FontObject, otherwise a BaseEncodingResolver. An entry that
    /// cannot be resolved raises an error with addError true. Without emso() the scan stops at that
    /// first failure; with it, a fallback character is stored in the entry and, if present, in the
    /// run's map.
    /// </summary>
    private void CheckUnicodeMapping(FontHandler handler)
    {
        GlyphRun2 glyphRun = handler.__nfdba9b1932336ea9e0d8addd() as GlyphRun2;
        FontObject fontObject = ConformanceHelper.ebij(handler.__nfdba9b1932336ea9e0d8addd());
        bool flag = fontObject != null;
        IEncodingResolver resolver = null;
        CharMapEntry[] array = handler.haaq();
        for (int i = 0; i < array.Length; i++)
        {
            CharMapEntry entry = array[i];
            if (entry.geub() != 0 || entry.geuc().Length >= 2)
            {
                continue;
            }
            if (resolver == null)
            {
                resolver = (flag ? new UnicodeEncodingResolver(fontObject, this) : new BaseEncodingResolver(glyphRun));
            }
            if (!resolver.TryResolveEncoding(entry))
            {
                ReportError(StringTable5.gnaq(-844114306), glyphRun.__n4c2daf9430f5dc9c029f6472(), handler.haap()[0], StringTable5.gnaq(-844114514), addError: true);
                if (!emso())
                {
                    break;
                }
                char c = glyphRun.GetTextSettings().__ne4a033e71c35417d007b7cdd((int)entry.getz(), true);
                // A '\0' fallback is replaced with a space, so the entry never keeps a zero
                // character.
                if (c == '\0')
                {
                    c = ' ';
                }
                entry.geud(c);
                if (glyphRun.__n6986dd290cd8d50328a491e5() != null)
                {
                    glyphRun.__n6986dd290cd8d50328a491e5().furk().Store(entry.getz(), c);
                }
            }
        }
    }

    /// <summary>
    /// The CID-specific checks run only when IsItalic() is true.
    /// </summary>
    private void CheckCompositeFont(FontObject font, FontHandler handler, IssueReport report, int pageNumber)
    {
        emtq(font, font.__n4c2daf9430f5dc9c029f6472(), pageNumber, report, StringTable5.gnaq(-844362792));
        CheckCidSystemInfo(font, handler, pageNumber);
        if (font.IsItalic())
        {
            CidFont descendant = font.ejve() as CidFont;
            CheckCidToGidMap(descendant, handler, pageNumber);
            CheckCidSet(descendant, handler, pageNumber);
        }
    }

    /// <summary>
    /// Runs only when handler.haax() is true. A missing map is an error with addError true; with
    /// emso() it is set from handler.habc().
    /// </summary>
    private void CheckCidToGidMap(CidFont font, FontHandler handler, int pageNumber)
    {
        if (!handler.haax())
        {
            return;
        }
        if (font.__n894cf9bd7ec55d5e8677d325() == null)
        {
            ReportError(StringTable5.gnaq(-844362775), font.__n4c2daf9430f5dc9c029f6472(), pageNumber, string.Format(StringTable5.gnaq(-844111125), DocumentLocator.gsuk().__ncb3b3340363bfae39a7d0179(font)), addError: true);
            if (emso())
            {
                font.__n8cefefda6c1f4fcbcdc36eb6(handler.habc());
            }
        }
    }

    /// <summary>
    /// Nothing is checked without a CID set. CMapEncoding fonts are checked against glyph values.
    /// Otherwise the handler's descriptor must be a DataBlock for the program-based check, and any
    /// other descriptor goes unchecked.
    /// </summary>
    private void CheckCidSet(CidFont font, FontHandler handler, int pageNumber)
    {
        if (font.GetCharacterMap().__ndebb59f4f3941aa5238f6f52() == null)
        {
            return;
        }
        if (font.GetTextSettings() is CMapEncoding)
        {
            CheckCidSetForCMap(font, handler, pageNumber);
        }
        else if (handler.habk() is DataBlock block)
        {
            CheckCidSetForProgram(font, block, handler, pageNumber);
        }
    }

    /// <summary>
    /// Returns when __n894cf9bd7ec55d5e8677d325() is null. Every glyph must be a Version2,
    /// otherwise an error with addError false ends the check. The first glyph value missing from
    /// the set raises an error with addError true, and with emso() fdbw receives glyphs.Length. At
    /// most one error is raised per font.
    /// </summary>
    private void CheckCidSetForCMap(CidFont font, FontHandler handler, int pageNumber)
    {
        if (font.__n894cf9bd7ec55d5e8677d325() == null)
        {
            return;
        }
        bool flag = true;
        Glyph[] glyphs = handler.habk().AsHost().__n728919b6263ef60465cdc25c();
        for (int i = 0; i < glyphs.Length; i++)
        {
            Version2 glyph = glyphs[i] as Version2;
            if (glyph is null)
            {
                ReportError(StringTable5.gnaq(-844362758), font.__n4c2daf9430f5dc9c029f6472(), pageNumber, string.Format(StringTable5.gnaq(-844115012), DocumentLocator.gsuk().__ncb3b3340363bfae39a7d0179(font)), addError: false);
                return;
            }
            if (!font.GetCharacterMap().__ndebb59f4f3941aa5238f6f52().fdbv((int)glyph.GetValue()))
            {
                ReportError(StringTable5.gnaq(-844362758), font.__n4c2daf9430f5dc9c029f6472(), pageNumber, string.Format(StringTable5.gnaq(-844115012), DocumentLocator.gsuk().__ncb3b3340363bfae39a7d0179(font)), addError: true);
                flag = false;
                break;
            }
        }
        if (emso() && !flag)
        {
            font.GetCharacterMap().__ndebb59f4f3941aa5238f6f52().fdbw(glyphs.Length);
        }
    }

    /// <summary>
    /// When dfmf() is false, an error with addError false ends the check. Otherwise the set must
    /// pass fdbt for the program's id array; a failure raises an error with addError true, and with
    /// emso() fdbr receives the same array.
    /// </summary>
    private void CheckCidSetForProgram(CidFont font, DataBlock block, FontHandler handler, int pageNumber)
    {
        if (!block.dfmf())
        {
            ReportError(StringTable5.gnaq(-844362758), font.__n4c2daf9430f5dc9c029f6472(), pageNumber, string.Format(StringTable5.gnaq(-844115012), DocumentLocator.gsuk().__ncb3b3340363bfae39a7d0179(font)), addError: false);
            return;
        }
        ushort[] array = block.dfmm();
        if (!font.GetCharacterMap().__ndebb59f4f3941aa5238f6f52().fdbt(array))
        {
            ReportError(StringTable5.gnaq(-844362758), font.__n4c2daf9430f5dc9c029f6472(), pageNumber, string.Format(StringTable5.gnaq(-844115012), DocumentLocator.gsuk().__ncb3b3340363bfae39a7d0179(font)), addError: true);
            if (!emso())
            {
                return;
            }
            font.GetCharacterMap().__ndebb59f4f3941aa5238f6f52().fdbr(array);
        }
    }

    /// <summary>
    /// Without a character map, the issue goes straight to emsy, bypassing issueReport, so it is
    /// emitted at once rather than at the next flush; it carries the same first string that
    /// ReportError uses. Otherwise the Symbolic flag chooses between the symbolic and non-symbolic
    /// checks.
    /// </summary>
    private void CheckSimpleFont(FontDescriptorObject font, PathLink link, int pageNumber)
    {
        string text = StringTable5.gnaq(-844362869);
        if (font.GetCharacterMap() == null)
        {
            emsy(StringTable5.gnaq(-844762103), text, font.__n4c2daf9430f5dc9c029f6472().ToString(), pageNumber.ToString(), string.Format(StringTable5.gnaq(-844111006), DocumentLocator.gsuk().__ncb3b3340363bfae39a7d0179(font)), false, null);
        }
        else if ((font.GetCharacterMap().__n0808d3e08364848efb2d5213() & FontFlags2.Symbolic) == 0)
        {
            CheckNonSymbolicFont(font, link, pageNumber, text);
        }
        else
        {
            CheckSymbolicFont(font, link, pageNumber, text);
        }
    }

    /// <summary>
    /// Fonts whose encoding object is null are not checked. After the flags check, the program's
    /// table from flzr() must exist and hold entries; otherwise an error ends the check. A fixed
    /// key in the encoding dictionary triggers CheckFontResources, and the shape check runs only
    /// when the handler is not pending.
    /// </summary>
    private void CheckNonSymbolicFont(FontDescriptorObject font, PathLink link, int pageNumber, string section)
    {
        if (font.__nba98e4fe8b82839c65d66a26() == null)
        {
            return;
        }
        CheckFontFlags(font, link, pageNumber, section);
        FontFile2 program = link.gsmo.habk() as FontFile2;
        if (program.__n0b73f6506d65c31e0cda82bf().flzr() == null || program.__n0b73f6506d65c31e0cda82bf().flzr().cgwe().Length == 0)
        {
            ReportError(section, font.__n4c2daf9430f5dc9c029f6472(), pageNumber, string.Format(StringTable5.gnaq(-844362850), DocumentLocator.gsuk().__ncb3b3340363bfae39a7d0179(font)), addError: false);
            return;
        }
        INamedNodeCollection encoding = font.__nba98e4fe8b82839c65d66a26().__n60ce7a6f460d0f6727ed136b();
        if (encoding != null && encoding.Contains(StringTable5.gnaq(-845041425)))
        {
            CheckFontResources(font, link, pageNumber, section, encoding);
        }
        if (!(link.gsmo as GlyphRunLayout).IsPending())
        {
            ObjectFactory4.CreateShape(font, link, pageNumber, section, false).__n9a3c353f0caab73d4ae91617();
        }
    }

    /// <summary>
    /// An encoding present on this font is an error with addError true, and with emso() a fixed key
    /// is removed from the font dictionary. The same table requirement as for non-symbolic fonts
    /// follows. A further check runs when cgvy(3, 0) yields nothing and cgwe() does not hold
    /// exactly one entry. The shape check runs only for handlers that are not pending.
    /// </summary>
    private void CheckSymbolicFont(FontDescriptorObject font, PathLink link, int pageNumber, string section)
    {
        if (font.__nba98e4fe8b82839c65d66a26() != null)
        {
            ReportError(StringTable5.gnaq(-844362869), font.__n4c2daf9430f5dc9c029f6472(), pageNumber, string.Format(StringTable5.gnaq(-844108774), DocumentLocator.gsuk().__ncb3b3340363bfae39a7d0179(font)), addError: true);
            if (emso())
            {
                font.__n60ce7a6f460d0f6727ed136b().Remove(StringTable5.gnaq(-844877449));
            }
        }
        FontFile2 program = link.gsmo.habk() as FontFile2;
        if (program.__n0b73f6506d65c31e0cda82bf().flzr() == null || program.__n0b73f6506d65c31e0cda82bf().flzr().cgwe().Length == 0)
        {
            ReportError(section, font.__n4c2daf9430f5dc9c029f6472(), pageNumber, string.Format(StringTable5.gnaq(-844362850), DocumentLocator.gsuk().__ncb3b3340363bfae39a7d0179(font)), addError: false);
            return;
        }
        if (program.__n0b73f6506d65c31e0cda82bf().flzr().cgvy(3, 0).Length == 0 && program.__n0b73f6506d65c31e0cda82bf().flzr().cgwe().Length != 1)
        {
            ObjectFactory4.CreateNamed(link, section).__n7c8fc9cd6213c16bc306901e();
        }
        if (!(link.gsmo as GlyphRunLayout).IsPending())
        {
            ObjectFactory4.CreateShape(font, link, pageNumber, section, true).__n9a3c353f0caab73d4ae91617();
        }
    }

    /// <summary>
    /// If the encoding passes __n22c3d17b670bbdf580ffb342(), its string form must be the MacRoman
    /// or WinAnsi name. Otherwise it is read as a dictionary, whose fixed entry must exist and hold
    /// one of those names. Either failure raises an error with addError true, and with emso() the
    /// WinAnsi name is written. An encoding with no dictionary form is accepted.
    /// </summary>
    protected void CheckFontFlags(FontDescriptorObject font, PathLink link, int pageNumber, string section)
    {
        if (font.__nba98e4fe8b82839c65d66a26().__n22c3d17b670bbdf580ffb342())
        {
            if (font.__nba98e4fe8b82839c65d66a26().ToString() != FontFileHelper.eupa(ElementKind7.MacRoman) && font.__nba98e4fe8b82839c65d66a26().ToString() != FontFileHelper.eupa(ElementKind7.WinAnsi))
            {
                ReportError(section, font.__n4c2daf9430f5dc9c029f6472(), pageNumber, string.Format(StringTable5.gnaq(-844110874), DocumentLocator.gsuk().__ncb3b3340363bfae39a7d0179(font)), addError: true);
                if (emso())
                {
                    font.__n60ce7a6f460d0f6727ed136b().Set(StringTable5.gnaq(-844877449), PdfObjectFactory.fpxp(FontFileHelper.eupa(ElementKind7.WinAnsi)));
                }
            }
            return;
        }
        INamedNodeCollection encoding = font.__nba98e4fe8b82839c65d66a26().__n60ce7a6f460d0f6727ed136b();
        if (encoding != null && (!encoding.Contains(StringTable5.gnaq(-844143534)) || (encoding.Get(StringTable5.gnaq(-844143534)).ToString() != FontFileHelper.eupa(ElementKind7.MacRoman) && encoding.Get(StringTable5.gnaq(-844143534)).ToString() != FontFileHelper.eupa(ElementKind7.WinAnsi))))
        {
            ReportError(section, font.__n4c2daf9430f5dc9c029f6472(), pageNumber, string.Format(StringTable5.gnaq(-844110874), DocumentLocator.gsuk().__ncb3b3340363bfae39a7d0179(font)), addError: true);
            if (emso())
            {
                if (encoding.Contains(StringTable5.gnaq(-844143534)))
                {
                    encoding.Remove(StringTable5.gnaq(-844143534));
                }
                encoding.Add(StringTable5.gnaq(-844143534), PdfObjectFactory.fpxp(FontFileHelper.eupa(ElementKind7.WinAnsi)));
            }
        }
    }

    /// <summary>
    /// Entries of differences that pass __n22c3d17b670bbdf580ffb342() must map to a non-zero
    /// character through CharUtil.ayvn. The first one that does not raises an error, and with
    /// emso() the key is removed and the check ends. If all entries pass, the font still fails
    /// unless IsItalic() is true and cgvy(3, 1) yields exactly one entry; with emso(), this failure
    /// also removes the key.
    /// </summary>
    protected void CheckFontResources(FontDescriptorObject font, PathLink link, int pageNumber, string section, INamedNodeCollection encoding)
    {
        EncodingData.haqa(font, out string baseName, out IItemList3 differences);
        if (differences == null)
        {
            return;
        }
        bool flag = true;
        for (int i = 0; i < differences.Count(); i++)
        {
            PdfObject item = differences[i];
            if (item.__n22c3d17b670bbdf580ffb342() && CharUtil.ayvn(item.__n487f7410cdcd3a7db89440b4().__n66c50a9713a01a8922d97bdf()) == 0)
            {
                flag = false;
                ReportError(section, font.__n4c2daf9430f5dc9c029f6472(), pageNumber, string.Format(StringTable5.gnaq(-844360621), DocumentLocator.gsuk().__ncb3b3340363bfae39a7d0179(font)), addError: true);
                if (!emso())
                {
                    break;
                }
                encoding.Remove(StringTable5.gnaq(-845041425));
                return;
            }
        }
        if (!flag)
        {
            return;
        }
        bool flag2 = false;
        if (font.IsItalic())
        {
            flag2 = (link.gsmo.habk() as FontFile2).__n0b73f6506d65c31e0cda82bf().flzr().cgvy(3, 1).Length == 1;
        }
        if (!flag2)
        {
            ReportError(section, font.__n4c2daf9430f5dc9c029f6472(), pageNumber, string.Format(StringTable5.gnaq(-844360621), DocumentLocator.gsuk().__ncb3b3340363bfae39a7d0179(font)), addError: true);
            if (emso())
            {
                encoding.Remove(StringTable5.gnaq(-845041425));
            }
        }
    }

    private void CheckType1Font(CffFont font, FontHandler handler, int pageNumber)
    {
        if (font.IsItalic())
        {
            CheckCharSet(font, handler, pageNumber);
        }
    }

    /// <summary>
    /// Nothing is checked without a charset. CFF programs and slr programs are checked through
    /// their data blocks. For other programs, each glyph name must be the GlyphName.eiqi() name or
    /// already be in the set. The first missing name raises an error, and with emso() that name and
    /// every later missing name are added with bgju before the set is stored back.
    /// </summary>
    private void CheckCharSet(CffFont font, FontHandler handler, int pageNumber)
    {
        if (font.GetCharacterMap().__n1d2e8f05aef4df6ffe6b25e7() == null)
        {
            return;
        }
        if (font.GetFontProgram().GetFormat() == FontFormat2.CFF)
        {
            CheckCharSetFromProgram(font, font.__nfdba9b1932336ea9e0d8addd() as DataBlock, handler, pageNumber);
        }
        else if (font.GetFontProgram() is slr)
        {
            CheckCharSetFromProgram(font, (handler.habk() as FontFile2).__n2f2162da3d16f8223a54f2a0() as DataBlock, handler, pageNumber);
        }
        else
        {
            bool flag = true;
            Glyph[] array = handler.habk().AsHost().__n728919b6263ef60465cdc25c();
            int num = 0;
            for (int i = 0; i < array.Length; i++)
            {
                GlyphName glyph = array[i] as GlyphName;
                if (glyph.eiqg().Equals(GlyphName.eiqi().eiqg()) || font.GetCharacterMap().__n1d2e8f05aef4df6ffe6b25e7().bgjt(glyph.eiqg()))
                {
                    continue;
                }
                ReportError(StringTable5.gnaq(-844362758), font.__n4c2daf9430f5dc9c029f6472(), pageNumber, string.Format(StringTable5.gnaq(-844111187), font.__n4c2daf9430f5dc9c029f6472()), addError: true);
                flag = false;
                num = i;
                break;
            }
            if (emso() && !flag)
            {
                List<GlyphName> list = new List<GlyphName>();
                list.Add(array[num] as GlyphName);
                for (int j = num + 1; j < array.Length; j++)
                {
                    GlyphName glyph2 = array[j] as GlyphName;
                    if (!font.GetCharacterMap().__n1d2e8f05aef4df6ffe6b25e7().bgjt(glyph2.eiqg()) && !glyph2.eiqg().Equals(GlyphName.eiqi().eiqg()))
                    {
                        list.Add(glyph2);
                    }
                }
                EncodingSet charSet = font.GetCharacterMap().__n1d2e8f05aef4df6ffe6b25e7();
                Glyph[] glyphs = list.ToArray();
                charSet.bgju(glyphs);
                font.GetCharacterMap().__n5acb1d117488a6cbe41da2ce(font.GetCharacterMap().__n1d2e8f05aef4df6ffe6b25e7());
            }
        }
    }

    /// <summary>
    /// Index 0 of the id array is skipped. Names come from the block's CidMapping, and the first
    /// name that is neither the GlyphName.eiqi() name nor in the set raises an error. With emso(),
    /// that name and every later missing one are added with bgjv before the set is stored back.
    /// </summary>
    private void CheckCharSetFromProgram(CffFont font, DataBlock block, FontHandler handler, int pageNumber)
    {
        if (block == null)
        {
            return;
        }
        bool flag = true;
        ushort[] array = block.dfmm();
        string text = null;
        int num = 0;
        CidMapping mapping = block.GetEncoding() as CidMapping;
        for (int i = 1; i < array.Length; i++)
        {
            text = mapping.djqz(array[i]);
            if (text != null && !text.Equals(GlyphName.eiqi().eiqg()) && !font.GetCharacterMap().__n1d2e8f05aef4df6ffe6b25e7().bgjt(text))
            {
                ReportError(StringTable5.gnaq(-844362758), font.__n4c2daf9430f5dc9c029f6472(), pageNumber, string.Format(StringTable5.gnaq(-844111187), font.__n4c2daf9430f5dc9c029f6472()), addError: true);
                flag = false;
                num = i;
                break;
            }
        }
        if (!emso() || flag)
        {
            return;
        }
        List<string> list = new List<string>();
        list.Add(text);
        for (int j = num + 1; j < array.Length; j++)
        {
            text = mapping.djqz(array[j]);
            if (text != null && !text.Equals(GlyphName.eiqi().eiqg()) && !font.GetCharacterMap().__n1d2e8f05aef4df6ffe6b25e7().bgjt(text))
            {
                list.Add(text);
            }
        }
        font.GetCharacterMap().__n1d2e8f05aef4df6ffe6b25e7().bgjv(list.ToArray());
        font.GetCharacterMap().__n5acb1d117488a6cbe41da2ce(font.GetCharacterMap().__n1d2e8f05aef4df6ffe6b25e7());
    }

    /// <summary>
    /// CMapTable encodings are exempt; otherwise incompatible system info is an error with addError
    /// false.
    /// </summary>
    private void CheckCidSystemInfo(FontObject font, FontHandler handler, int pageNumber)
    {
        if (font.ejvg().__n38fc0fbc29d43cf53f94e33f() is CMapTable)
        {
            return;
        }
        if (IsCompatibleSystemInfo(font.ejve().__n11540b7ae4e1877c796dad3b(), font.ejvg().gspg()))
        {
            return;
        }
        ReportError(StringTable5.gnaq(-844360678), font.__n4c2daf9430f5dc9c029f6472(), pageNumber, StringTable5.gnaq(-844360661), addError: false);
    }

    /// <summary>
    /// Both sides must exist, and two text parts must match through ConformanceHelper.ebim. The
    /// integer from GetParent2() must then be at least required.GetSize(). Example: 2 against 1
    /// passes; 0 against 1 fails.
    /// </summary>
    private bool IsCompatibleSystemInfo(IStructuredNode info, global::FontRecord required)
    {
        if (info == null || required == null || !ConformanceHelper.ebim(info.GetFirstChild(), required.GetName()) || !ConformanceHelper.ebim(info.__nf80251f3c843d6ddda46ab49(), required.GetLabel()))
        {
            return false;
        }
        return info.GetParent2().GetInt() >= required.GetSize();
    }

    /// <summary>
    /// Takes the first table of the font's program or, when only the nested font has a program, of
    /// the descriptor's parent. A GlyphLoadRequest table triggers ConformanceHelper.ebip, and
    /// whatever GlyphLayout.cngs returns for the link is cleared afterwards.
    /// </summary>
    private void CheckGlyphs(PathLink link)
    {
        ITextRenderingState font = link.gsmo.__nfdba9b1932336ea9e0d8addd();
        IFontDescriptor descriptor = link.gsmo.habk();
        ResourceKey2 table = null;
        if (font.GetFontProgram() != null)
        {
            table = font.GetFontProgram().GetTables()[0];
        }
        else if (font.__nfdba9b1932336ea9e0d8addd().GetFontProgram() != null)
        {
            table = descriptor.GetParent().GetTables()[0];
        }
        if (table is GlyphLoadRequest)
        {
            ConformanceHelper.ebip(font as GlyphRun2, descriptor, link);
        }
        IClearable clearable = GlyphLayout.cngs(link, StringTable5.gnaq(-844360553));
        if (clearable != null)
        {
            clearable.Clear();
        }
    }

    /// <summary>
    /// The first matching test wins. IsEmbedded() gives Error, identity encoding gives Encrypted,
    /// ConformanceHelper.ebio gives Font, IsItalic() gives None, and anything else gives Image.
    /// Example: an embedded font that also has identity encoding is Error.
    /// </summary>
    internal static FontKind GetFontKind(ITextRenderingState font)
    {
        if (font.IsEmbedded())
        {
            return FontKind.Error;
        }
        if (HasIdentityEncoding(font))
        {
            return FontKind.Encrypted;
        }
        if (ConformanceHelper.ebio(font, font.GetFontProgram()))
        {
            return FontKind.Font;
        }
        if (font.IsItalic())
        {
            return FontKind.None;
        }
        return FontKind.Image;
    }

    /// <summary>
    /// False when there is no font file. Otherwise the file's string must contain one of two fixed
    /// texts, and the character map's nested integer must equal the constant paired with that text,
    /// 25154 or 28028.
    /// </summary>
    private static bool HasIdentityEncoding(ITextRenderingState font)
    {
        if (font.GetFontFile() == null)
        {
            return false;
        }
        if (font.GetFontFile().__n66c50a9713a01a8922d97bdf().Contains(StringTable5.gnaq(-844117034)) && font.GetCharacterMap() != null && font.GetCharacterMap().__n4416adfb0a3ae73c2fbf44d9() != null && font.GetCharacterMap().__n4416adfb0a3ae73c2fbf44d9().__nb86fcbca087e7fd5a0207988().__n11582f5092881c5d9987a6bb() == 25154L)
        {
            return true;
        }
        if (font.GetFontFile().__n66c50a9713a01a8922d97bdf().Contains(StringTable5.gnaq(-844117012)) && font.GetCharacterMap() != null && font.GetCharacterMap().__n4416adfb0a3ae73c2fbf44d9() != null)
        {
            return font.GetCharacterMap().__n4416adfb0a3ae73c2fbf44d9().__nb86fcbca087e7fd5a0207988().__n11582f5092881c5d9987a6bb() == 28028L;
        }
        return false;
    }

    /// <summary>
    /// Returns the font unchanged when it is not embedded. Otherwise it reports an error with
    /// addError true, and without emso() nothing else changes. With emso(), when
    /// __nfa90e0df9e4a51bf3e815732() is below 1.3 it first tries a compatible FontDescriptorObject.
    /// Failing that, it reuses a cached replacement, or applies and caches a substitute program
    /// from FontLookup2. In each repaired case the element's new rendering state is returned.
    /// </summary>
    private ITextRenderingState FixFont(TextElement2 element, ITextRenderingState font, Page page)
    {
        if (!font.IsEmbedded())
        {
            return font;
        }
        ReportError(StringTable5.gnaq(-844360550), font.__n4c2daf9430f5dc9c029f6472(), page.Number, string.Format(StringTable5.gnaq(-844108583), font.GetFontFile()), addError: true);
        if (emso())
        {
            ITextRenderingState replacement = null;
            if (emrx.coreDocument.__nfa90e0df9e4a51bf3e815732() < 1.3)
            {
                // The cache makes all text elements of one original font share a single
                // replacement object.
                if (replacedFonts.ContainsKey(font.__n4c2daf9430f5dc9c029f6472()))
                {
                    replacement = replacedFonts[font.__n4c2daf9430f5dc9c029f6472()];
                }
                else
                {
                    replacement = CreateCompatibleFont(font, page);
                    if (replacement != null)
                    {
                        replacedFonts.Add(font.__n4c2daf9430f5dc9c029f6472(), replacement);
                    }
                }
                if (replacement != null)
                {
                    string type = element.dlgn.__ne826f0a23349112861681d7d(replacement).__n66c50a9713a01a8922d97bdf();
                    element.dljo(replacement, type, false);
                    return element.dlit().dtfk();
                }
            }
            if (replacedFonts.ContainsKey(font.__n4c2daf9430f5dc9c029f6472()))
            {
                replacement = replacedFonts[font.__n4c2daf9430f5dc9c029f6472()];
                string type2 = element.dlgn.__ne826f0a23349112861681d7d(replacement).__n66c50a9713a01a8922d97bdf();
                element.dljo(replacement, type2, false);
                return element.dlit().dtfk();
            }
            FontFile3 program = FontLookup2.fgdz(font).GetSubstitutionDescriptor();
            element.dlje(PdfObjectFactory.fqaa(font.__n1374713867e8e3372998cc0d(), program), true, true, element.dliq().btio(), FontFlags.Text, font, (Font)null);
            replacement = element.dlit().dtfk();
            if (replacement != null)
            {
                replacedFonts.Add(font.__n4c2daf9430f5dc9c029f6472(), replacement);
                return replacement;
            }
            return element.dlit().dtfk();
        }
        return font;
    }

    /// <summary>
    /// Returns null when the substitution is not a FontFile2, leaving FixFont to fall back to its
    /// later paths.
    /// </summary>
    private ITextRenderingState CreateCompatibleFont(ITextRenderingState font, Page page)
    {
        FontFile2 program = PdfObjectFactory.fqaa(font.__n1374713867e8e3372998cc0d(), FontLookup2.fgdz(font).GetSubstitutionDescriptor()) as FontFile2;
        if (program == null)
        {
            return null;
        }
        return new FontDescriptorObject((INodeContainer)page.Resources.hitc, program);
    }

    /// <summary>
    /// Leaves IsItalic() fonts and invisible text (render mode 3) unchanged. When
    /// __n7e91e6aceff37cd57b7bb75f() is false, the font goes through SubstituteFont. Otherwise the
    /// error carries addError true only for non-embedded fonts. A font that emty rejects gets a
    /// second error and stays unchanged. emub performs the replacement when emso() is true and the
    /// font is not embedded.
    /// </summary>
    private ITextRenderingState FixNotEmbeddedFont(AnnotationItem font, int fontId, TextElement2 element, int pageNumber)
    {
        if (font.IsItalic() || element.dlit().dtfa() == 3)
        {
            return font;
        }
        if (!font.__n7e91e6aceff37cd57b7bb75f())
        {
            return SubstituteFont(font, fontId, element, pageNumber);
        }
        bool flag = !font.IsEmbedded();
        ReportError(StringTable5.gnaq(-844360550), fontId, pageNumber, string.Format(StringTable5.gnaq(-844108583), DocumentLocator.gsuk().__ncb3b3340363bfae39a7d0179(font)), flag);
        if (!emty((ITextRenderingState)font))
        {
            ReportError(StringTable5.gnaq(-844360550), fontId, pageNumber, string.Format(StringTable5.gnaq(-844108552), font.GetFontName()), addError: false);
            return font;
        }
        if (emso() && flag)
        {
            return emub(font, emss());
        }
        return font;
    }

    /// <summary>
    /// Applies a substitution found by name; otherwise the name is passed to emsb.himy and the
    /// error carries addError false.
    /// </summary>
    private ITextRenderingState SubstituteFont(AnnotationItem font, int fontId, TextElement2 element, int pageNumber)
    {
        FontSubstitution substitution = FontLookup2.fgef(font.GetFontName(), true, true);
        if (substitution != null)
        {
            return ApplySubstitution(substitution, font, fontId, element, pageNumber);
        }
        emsb.himy(font.GetFontName());
        ReportError(StringTable5.gnaq(-844360550), fontId, pageNumber, string.Format(StringTable5.gnaq(-844108583), DocumentLocator.gsuk().__ncb3b3340363bfae39a7d0179(font)), addError: false);
        return font;
    }

    /// <summary>
    /// Reports with addError true; when emrs is true the font is returned unchanged (emrs here, not
    /// emso()). A descriptor that emty rejects gives a second error and sends the name to
    /// emsb.himy. Otherwise the element takes the descriptor, and emtz receives the new state,
    /// which is also returned.
    /// </summary>
    private ITextRenderingState ApplySubstitution(FontSubstitution substitution, ITextRenderingState font, int fontId, TextElement2 element, int pageNumber)
    {
        ReportError(StringTable5.gnaq(-844360550), fontId, pageNumber, string.Format(StringTable5.gnaq(-844108583), DocumentLocator.gsuk().__ncb3b3340363bfae39a7d0179(font)), addError: true);
        if (emrs)
        {
            return font;
        }
        IFontDescriptor descriptor = PdfObjectFactory.fqaa(font.__n1374713867e8e3372998cc0d(), substitution.GetSubstitutionDescriptor());
        if (!emty(descriptor))
        {
            ReportError(StringTable5.gnaq(-844360550), fontId, pageNumber, string.Format(StringTable5.gnaq(-844108552), descriptor.GetDescription()), addError: false);
            emsb.himy(font.GetFontName());
            return font;
        }
        element.dlje(descriptor, false, true, element.dliq().btio(), FontFlags.Text, font, (Font)null);
        emtz(element.dlit().dtfk());
        return element.dlit().dtfk();
    }

    /// <summary>
    /// Always reports an error with addError true. Unless emrs is true, the element takes a
    /// substitute program from FontLookup2 and its new state is returned.
    /// </summary>
    private ITextRenderingState FixInvalidFont(ITextRenderingState font, int fontId, TextElement2 element, int pageNumber)
    {
        ReportError(StringTable5.gnaq(-844360533), font.__n4c2daf9430f5dc9c029f6472(), pageNumber, string.Format(StringTable5.gnaq(-844360514), font.GetFontFile()), addError: true);
        if (emrs)
        {
            return font;
        }
        FontFile3 program = FontLookup2.fgdz(font).GetSubstitutionDescriptor();
        element.dlje(PdfObjectFactory.fqaa(font.__n1374713867e8e3372998cc0d(), program), true, true, element.dliq().btio(), FontFlags.Text, font, (Font)null);
        return element.dlit().dtfk();
    }

    /// <summary>
    /// Resolves a code through the run's encoding. ConformanceHelper.ebik or EncodingData.haps must
    /// allow it; then the glyph name for the code is mapped to a character with CharUtil.ayvn.
    /// Success means the entry ends up with a non-zero character.
    /// </summary>
    private class BaseEncodingResolver : IEncodingResolver
    {
        private readonly GlyphRun2 glyphRun;

        public BaseEncodingResolver(GlyphRun2 run)
        {
            glyphRun = run;
        }

        public virtual bool TryResolveEncoding(CharMapEntry entry)
        {
            bool resolvable;
            if (ConformanceHelper.ebik(glyphRun))
            {
                resolvable = true;
            }
            else
            {
                resolvable = (glyphRun.GetTextSettings() as EncodingData).haps();
            }
            if (!resolvable)
            {
                return false;
            }
            string value = (glyphRun.GetTextSettings() as EncodingData).happ().__nc0b0830f3fa02875b15451d3((int)entry.getz());
            entry.geud(CharUtil.ayvn(value));
            return entry.geub() != '\0';
        }
    }

    /// <summary>
    /// Resolves through the font's Unicode map. The font must either name an encoding that
    /// KeywordRegistry marks as reserved, or have a system-info string, built from two parts with a
    /// fixed text removed, that the registry marks as alternate. The code is mapped through egng().
    /// Unless egnk() is true or the string equals one of two fixed values, egnl() gives the
    /// character; otherwise a resource located by the string plus a fixed suffix does.
    /// </summary>
    private sealed class UnicodeEncodingResolver : BaseEncodingResolver
    {
        private readonly FontObject font;

        private readonly PdfComplianceChecker checker;

        public UnicodeEncodingResolver(FontObject fontObject, PdfComplianceChecker owner)
            : base(fontObject)
        {
            font = fontObject;
            checker = owner;
        }

        public override bool TryResolveEncoding(CharMapEntry entry)
        {
            bool flag = false;
            if (font.__nba98e4fe8b82839c65d66a26() != null && font.__nba98e4fe8b82839c65d66a26().__n22c3d17b670bbdf580ffb342())
            {
                string value = font.__nba98e4fe8b82839c65d66a26().__n487f7410cdcd3a7db89440b4().__n66c50a9713a01a8922d97bdf();
                flag = KeywordRegistry.GetInstance().IsReserved(value);
            }
            string text = string.Format(StringTable5.gnaq(-844784724), font.ejve().__n11540b7ae4e1877c796dad3b().GetFirstChild(), font.ejve().__n11540b7ae4e1877c796dad3b().__nf80251f3c843d6ddda46ab49());
            text = text.Replace(StringTable5.gnaq(-844736133), string.Empty);
            if (!flag)
            {
                flag = KeywordRegistry.GetInstance().IsAlternate(text);
            }
            if (!flag)
            {
                return false;
            }
            UnicodeMap map = font.GetTextSettings() as UnicodeMap;
            int code = map.egng().alvp((char)entry.getz());
            if (!map.egnk() && text != StringTable5.gnaq(-844145678) && text != StringTable5.gnaq(-844145779))
            {
                entry.geud(map.egnl().alvp((char)code));
            }
            else
            {
                string key = text + StringTable5.gnaq(-844145682);
                // The locator lives on the checker, so every resolver the checker creates shares
                // one instance.
                if (checker.resourceLocator == null)
                {
                    checker.resourceLocator = ObjectFactory4.CreateFactory();
                }
                FontProgramHolder holder = checker.resourceLocator.Locate(key);
                if (holder != null)
                {
                    entry.geud((char)holder.furk().__n12174e3cf82f8b81abfd1eb1((uint)code));
                }
            }
            return entry.geub() != '\0';
        }
    }

    /// <summary>
    /// Implementations return true only when the entry holds a non-zero character afterwards.
    /// </summary>
    private interface IEncodingResolver
    {
        bool TryResolveEncoding(CharMapEntry entry);
    }
}
