/*
 * Builds a PDF's tagged structure, using stack operators, a builder class and colour-transform
 * classes. The stack operators pop one value and push its sine (read as degrees) or its square
 * root. The builder creates or reuses the structure-tree root when it is constructed, hands out
 * marked-content ids per page, and links each id to its structure element through the page's
 * parent-tree array. AssignMcids scans page content for BDC operators, binds MCR elements to
 * pages, chains content that runs onto following pages, and renumbers ids per page from zero. The
 * remaining classes are a toggleable colour-transform node and a gray tone-curve converter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using DraneZo;
using DraneZo.Operators;

internal sealed class SinOperator : ValidatedArgumentBase
{
    public override void Execute(OperandStack stack)
    {
        // The popped operand is read as degrees, and dividing by 180/π turns it into radians, so
        // 90 becomes π/2 and 1 is pushed.
        stack.Push((StackValue)System.Math.Sin((double)stack.Pop() / (180 / System.Math.PI)));
    }
}

internal sealed class SqrtOperator : ValidatedArgumentBase
{
    public override void Execute(OperandStack stack)
    {
        // A negative operand yields NaN, as Math.Sqrt does, and that value is pushed.
        stack.Push((StackValue)System.Math.Sqrt((double)stack.Pop()));
    }
}

internal sealed class TaggedPdfBuilder
{
    private readonly Document document;
    private Page workingPage;
    private DraneZo.LogicalStructure.StructTreeRootElement rootElement;
    /// <summary>
    /// Maps a page's object number to the last id NextPageMcid handed out for that page.
    /// </summary>
    private readonly Dictionary<int, int> pageMcids = new Dictionary<int, int>();
    /// <summary>
    /// Starting at -1 makes GetNextStructId return 0 until RecordMaxMcid records something.
    /// </summary>
    private int maxMcid = -1;

    internal TaggedPdfBuilder(Document document)
    {
        this.document = document;
        // Initialize runs here so that GetStructTreeRoot is non-null for every later call.
        Initialize();
    }

    internal int GetNextStructId()
    {
        // Nothing is advanced, so repeated calls return the same value until RecordMaxMcid raises
        // the maximum.
        return maxMcid + 1;
    }

    internal void RecordMaxMcid(int mcid)
    {
        if (mcid > maxMcid)
            maxMcid = mcid;
    }

    internal int NextPageMcid(Page page)
    {
        int pageNum = page._Attributes.GetObjectNumber();
        int order;
        if (!pageMcids.TryGetValue(pageNum, out order))
            order = page.Contents != null ? LogicalStructureHelpers.GetMaxMcid(page.Contents) : 0;
        // Pre-increment stores and returns the new id, so later calls on the same page give 6, 7
        // and so on.
        pageMcids[pageNum] = ++order;
        return order;
    }

    internal DocumentContext GetCatalog()
    {
        return document.rawDocument.GetCatalog();
    }

    internal Document GetDocument()
    {
        return document;
    }

    internal Page GetWorkingPage()
    {
        // The page is chosen once and cached: an existing page at index Count when there are
        // pages, otherwise a newly added page.
        if (workingPage == null)
            if (document.Pages.Count > 0)
                workingPage = document.Pages[document.Pages.Count]; else
                workingPage = document.Pages.Add();
        return workingPage;
    }

    internal DraneZo.LogicalStructure.StructTreeRootElement GetStructTreeRoot()
    {
        return rootElement;
    }

    private void Initialize()
    {
        rootElement = CreateStructTreeRoot(document, this);
        // Attaches XMP metadata stamped with the current time and the PDF/UA-1 format to the
        // catalog.
        document.rawDocument.GetStructure().GetInfo().GetCatalog().SetBrush(new XmpDictionary(DateTime.Now, PdfFormat.PDF_UA_1));
        var metadata = PdfObjectFactory.CreateFileSpecification(document.rawDocument.GetStructure().GetInfo());
        // A title is written only when none is present, so an existing title is kept.
        if (string.IsNullOrEmpty(metadata.GetTitle()))
            metadata.SetTitle(StringDecoder2.GetString(1580900821));
        // The conversion writes into a throwaway memory stream, and the internal-conversion flag
        // is set only for the length of that call.
        document.SetInternalConversion(true);
        document.Convert(new MemoryStream(), PdfFormat.PDF_UA_1, ConvertErrorAction.None);
        document.SetInternalConversion(false);
    }

    private static DraneZo.LogicalStructure.StructTreeRootElement CreateStructTreeRoot(Document doc, TaggedPdfBuilder logicalStructureWriter)
    {
        // Looks for an existing structure-root entry in the catalog under one key; if one is found
        // it is wrapped, not replaced.
        var structTreeRoot = doc.rawDocument.GetCatalog().GetHost().ContainsKey(StringDecoder2.GetString(1580230644)) ? doc.rawDocument.GetCatalog().GetHost()[StringDecoder2.GetString(1580230644)] : null;
        DraneZo.LogicalStructure.StructTreeRootElement structRoot;
        if (structTreeRoot == null)
        {
            structRoot = new DraneZo.LogicalStructure.StructTreeRootElement(logicalStructureWriter, null);
            // The new root's engine object is stored under the same key, so a later builder on
            // this document finds and reuses it.
            doc.rawDocument.GetCatalog().GetHost().AddChild(StringDecoder2.GetString(1580230644), (IStreamObject)structRoot.GetEngineElement().GetObject());
        }
        else {
            structRoot = new DraneZo.LogicalStructure.StructTreeRootElement(logicalStructureWriter, structTreeRoot);
        }

        return structRoot;
    }

    internal void AddMcrElement(Page page, DraneZo.LogicalStructure.MCRElement mcr)
    {
        var resources = page._Attributes.GetDictionary();
        // Without the page's struct-parents entry, or when no parent-tree array is found for it, a
        // new key and array are allocated and recorded on the page.
        var resDict = resources.ContainsKey(StringDecoder2.GetString(1580231747)) ? resources[StringDecoder2.GetString(1580231747)].GetSm() : null;
        var mcidList = resDict == null ? CreateParentTreeArray(resources) : GetStructTreeRoot().GetParentTreeArray(resDict);
        if (mcidList == null)
        {
            mcidList = CreateParentTreeArray(resources);
        }

        // Pads with placeholder values until the MCID is a valid index; a count of 2 and an MCID
        // of 4 adds three entries, covering indexes 0 to 4.
        while (mcidList.GetCount() < mcr.MCID + 1)
        {
            mcidList.Add(new ValueProvider2());
        }

        // The slot at the MCID refers back to the owning structure element, which links that
        // content on the page to its parent.
        mcidList[mcr.MCID] = mcr.ParentElement.GetEngineElement().GetReference();
    }

    private IMutableNodeList CreateParentTreeArray(INamedValueMap resources)
    {
        // Allocates a struct-parents key from the root, fetches its array and stores the key in
        // the page dictionary.
        var form = GetStructTreeRoot().AllocateStructParents();
        var array = GetStructTreeRoot().GetParentTreeArray(form);
        resources.AddChild(StringDecoder2.GetString(1580231747), (IStreamObject)form);
        return array;
    }

    internal void AddTableElement(Page page, DraneZo.LogicalStructure.TableElement table)
    {
        var resources = page._Attributes.GetDictionary();
        var parentsKey = resources.ContainsKey(StringDecoder2.GetString(1580231747)) ? resources[StringDecoder2.GetString(1580231747)].GetSm() : null;
        var parentArray = parentsKey == null ? CreateParentTreeArray(resources) : GetStructTreeRoot().GetParentTreeArray(parentsKey);
        if (parentArray == null)
            parentArray = CreateParentTreeArray(resources);
        // Works like AddMcrElement, but the slot is keyed by the table's own marked-content id and
        // refers to the table element itself.
        while (parentArray.GetCount() < table.GetMarkedContent().GetMcid() + 1)
            parentArray.Add(new ValueProvider2());
        parentArray[table.GetMarkedContent().GetMcid()] = table.GetEngineElement().GetReference();
    }

    internal void AssignMcids()
    {
        // Per-page maps keyed by page number: d1 holds the stored BDC for each id, first and last
        // hold the ids of the first and last tagged BDC in content order, min and max hold the id
        // range, and nextNewCid holds the next renumbered id.
        Dictionary<int, Dictionary<int, BDC>> d1 = new Dictionary<int, Dictionary<int, BDC>>();
        Dictionary<int, int> first = new Dictionary<int, int>();
        Dictionary<int, int> last = new Dictionary<int, int>();
        Dictionary<int, int> min = new Dictionary<int, int>();
        Dictionary<int, int> max = new Dictionary<int, int>();
        Dictionary<int, int> nextNewCid = new Dictionary<int, int>();

        for (var i = 1; i <= document.Pages.Count; i++)
        {
            var page = document.Pages.GetPageAt(i);

            first.Add(page.Number, -1);
            last.Add(page.Number, -1);
            min.Add(page.Number, -1);
            max.Add(page.Number, -1);
            d1.Add(page.Number, new Dictionary<int, BDC>());
            nextNewCid.Add(page.Number, 0);
            foreach (var op in page.Contents.EnumerateOperators())
            {
                if (!(op is BDC))
                    continue;
                var bdc = op as BDC;
                var cid = -1;
                // A missing id, or a value that cannot be read as an integer, leaves cid at -1,
                // and the operator is then ignored.
                if (bdc != null && bdc.GetPropertiesDictionary() != null)
                {
                    try
                    {
                        if (bdc.GetPropertiesDictionary().ContainsKey(StringDecoder2.GetString(1581149149)))
                        {
                            cid = bdc.GetPropertiesDictionary()[StringDecoder2.GetString(1581149149)].ToInt32();
                        }
                    }
                    catch
                    {
                        cid = -1;
                    }
                }

                if (cid > -1)
                {
                    // Only the first BDC for each id is stored, and BDCs with one particular tag
                    // are never stored, though their ids still update first, last, min and max.
                    if (!d1[page.Number].ContainsKey(cid) && bdc.Tag != StringDecoder2.GetString(1580727752))
                        d1[page.Number].Add(cid, bdc);
                    if (first[page.Number] == -1)
                        first[page.Number] = cid;
                    last[page.Number] = cid;
                    if (min[page.Number] == -1 || min[page.Number] > cid)
                        min[page.Number] = cid;
                    if (max[page.Number] == -1 || max[page.Number] < cid)
                        max[page.Number] = cid;
                }
            }
        }


        // Each MCR element is bound to the first page, in page order, whose id range covers its
        // MCID and which holds a stored BDC for it; if the element cannot take a page, the search
        // stops.
        foreach (var item in GetStructTreeRoot().GetAllElements())
        {
            if (item is DraneZo.LogicalStructure.MCRElement)
            {
                var mcrElement = item as DraneZo.LogicalStructure.MCRElement;
                for (var i = 1; i <= document.Pages.Count; i++)
                {
                    var page = document.Pages.GetPageAt(i);
                    if (mcrElement.MCID >= min[page.Number] && mcrElement.MCID <= max[page.Number] && d1[page.Number].ContainsKey(mcrElement.MCID))
                    {
                        if (!mcrElement.CanSetPage())
                            break;
                        mcrElement.SetPage(page);
                        break;
                    }
                }
            }
        }

        // Three parallel lists record, for each continuation, the id, the next page and the parent
        // element.
        var pageNums = new List<int>();
        var pages = new List<Page>();
        var parentElements = new List<DraneZo.LogicalStructure.Element>();
        foreach (var treeElement in GetStructTreeRoot().GetAllElements())
        {
            if (treeElement is DraneZo.LogicalStructure.MCRElement)
            {
                var mcr = treeElement as DraneZo.LogicalStructure.MCRElement;
                var p = mcr.GetPage();
                if (p != null)
                    CollectContinuations(mcr, p, pageNums, pages, parentElements, first, max);
            }
        }

        for (var i = 0; i < pageNums.Count; i++)
        {
            var num = pageNums[i];
            var page = pages[i];
            var el = parentElements[i];
            // Each continuation becomes a new marked-content element on that page, appended to the
            // same parent so the structure spans the page break.
            var element = TaggedContentAdapter.CreateMarkedContent(this, num, page);
            if (el != null)
            {
                el.AppendChild(element, true);
            }
        }

        var mcrPages = new Dictionary<int, HashSet<int>>();
        foreach (var elem in GetStructTreeRoot().GetAllElements())
        {
            if (elem is DraneZo.LogicalStructure.MCRElement)
            {
                var mcr = elem as DraneZo.LogicalStructure.MCRElement;
                var p = mcr.GetPage();
                if (p != null)
                {
                    // MCR elements with a page and without a given dictionary key get sequential
                    // per-page ids from 0, in tree order, and are bound to their stored BDC; ids 7
                    // and 9 on one page become 0 and 1.
                    if ((mcr.GetEngineElement().GetDictionary() == null || !mcr.GetEngineElement().GetDictionary().ContainsKey(StringDecoder2.GetString(1581031755))))
                    {
                        HashSet<int> pageMcids;
                        if (!mcrPages.TryGetValue(p.Number, out pageMcids))
                        {
                            pageMcids = new HashSet<int>();
                            mcrPages[p.Number] = pageMcids;
                        }

                        pageMcids.Add(mcr.MCID);
                        if (d1[p.Number].ContainsKey(mcr.MCID))
                        {
                            var bdc = d1[p.Number][mcr.MCID];
                            if (bdc != null)
                            {
                                var cid = nextNewCid[p.Number];
                                nextNewCid[p.Number] += 1;
                                mcr.SetMcid(cid);
                                mcr.SetBdc(bdc);
                                mcr.SetPage(p);
                            }
                        }
                    }
                }
            }
        }

        // BDCs on each page that no MCR element claimed get ids continuing the same per-page
        // counter, placed after those of the MCR elements.
        foreach (var key in d1.Keys)
        {
            HashSet<int> cids = null;
            if (mcrPages.ContainsKey(key))
                cids = mcrPages[key];
            var markedContents = d1[key];

            foreach (var cidkey in markedContents.Keys)
            {
                if (cids == null || !cids.Contains(cidkey))
                {
                    var cid = nextNewCid[key];
                    nextNewCid[key] += 1;
                    markedContents[cidkey].Properties.SetMcid(cid);
                }
            }
        }
    }

    private void CollectContinuations(DraneZo.LogicalStructure.MCRElement mcr, Page worldPage, List<int> pageNums, List<Page> pages, List<DraneZo.LogicalStructure.Element> parentElements, Dictionary<int, int> first, Dictionary<int, int> max)
    {
        // When the element holds the largest id on its page and the next page's first tagged id
        // equals it, the run is recorded and the check repeats from that page, so a run over pages
        // 2 to 4 adds two entries.
        if (mcr.MCID == max[worldPage.Number])
        {
            // Pages are numbered 1 to Count, so a next page exists only while the current number
            // is below Count.
            var ppage = document.Pages.Count > worldPage.Number ? document.Pages.GetPageAt(worldPage.Number + 1) : null;
            if (ppage != null)
            {
                if (first[ppage.Number] == mcr.MCID)
                {
                    pageNums.Add(mcr.MCID);
                    pages.Add(ppage);
                    parentElements.Add(mcr.ParentElement);
                    CollectContinuations(mcr, ppage, pageNums, pages, parentElements, first, max);
                }
            }
        }
    }
}

internal abstract class ColorTransformBase : TreeNode4
{
    private bool enabled = true;
    private bool flagged = false;

    internal ColorTransformBase(ResourceRegistry4 registry, bool isEnabled = true) : base(registry)
    {
        enabled = isEnabled;
    }

    internal override void LoadFromXml(System.Xml.XmlElement element)
    {
        var value = SvgParser.GetStringAttribute(element, StringDecoder2.GetString(1581227115), false);
        // Enabled when the attribute is absent or empty, or equals one particular value; any other
        // value disables the node.
        enabled = string.IsNullOrEmpty(value) || (value == StringDecoder2.GetString(1580669102));
    }

    public bool GetEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool flag)
    {
        enabled = flag;
    }

    internal bool GetFlag()
    {
        return flagged;
    }

    internal void SetFlag(bool flag)
    {
        flagged = flag;
    }

    internal override void AddChild(TreeNode4 node)
    {
        // Copies both flags from the given node and does not store the node; a node of another
        // type makes the cast throw InvalidCastException.
        var n = (ColorTransformBase)node;
        enabled = n.enabled;
        flagged = n.flagged;
    }

    internal abstract string ApplyText(string p0, ref PointF p1);
}

internal sealed class GrayTrcConverter : ColorTransform2
{
    private CurveInterpolator2 toneCurve;
    private readonly float[] channelScale;

    public override void ComputeAdaptation()
    {
        base.ComputeAdaptation();
        // The forward direction reads the gray tone curve directly, while the reverse direction
        // builds a lookup table from the same tag.
        if (IsForward())
        {
            toneCurve = GetCurve(IccTagSignature.GrayTrcTag);
        }
        else {
            toneCurve = BuildLookupTable(IccTagSignature.GrayTrcTag);
        }

        toneCurve.Reset();
        // A flat curve is dropped, so Transform skips evaluating it.
        if (toneCurve.IsFlat())
        {
            toneCurve = null;
        }

        // channelScale is passed through LabPcsConverter, and also through its Lab-to-XYZ step
        // against the white point when the connection space is Lab.
        LabPcsConverter.ApplyToHalfScale(channelScale);
        if (GetProfile().GetHeader().ConnectionSpace == ColorSpaceSignature.LabData)
        {
            LabPcsConverter.LabToXyz(channelScale, false, GetWhitePoint());
        }
    }

    public override void Transform(float[] values)
    {
        ApplyAdaptationForward(values);
        if (IsForward())
        {
            // The gray value, after the optional curve, is scaled into three channels, so 0.5 with
            // scales (0.9, 1, 0.8) gives (0.45, 0.5, 0.4).
            var b = values[0];
            if (toneCurve != null)
            {
                b = toneCurve.Evaluate(b);
            }

            values[0] = b * channelScale[0];
            values[1] = b * channelScale[1];
            values[2] = b * channelScale[2];
        }
        else {
            // The gray value is recovered from channel 0 for Lab and from channel 1 otherwise,
            // divided by the matching scale, then passed through the lookup table.
            if (GetProfile().GetHeader().ConnectionSpace == ColorSpaceSignature.LabData)
            {
                values[0] = values[0] / channelScale[0];
            }
            else {
                values[0] = values[1] / channelScale[1];
            }

            if (toneCurve != null)
            {
                values[0] = toneCurve.Evaluate(values[0]);
            }
        }

        ApplyAdaptationReverse(values);
    }
}
