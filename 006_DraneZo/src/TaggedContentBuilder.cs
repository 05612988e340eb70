/*
 * Builds and saves the tagged logical structure of a PDF document through one ElementContext that
 * wraps the document. The internal static Make methods take a context and an optional backing
 * object and return a new element. Each public Create method passes the builder's own context and
 * a null backing object to its matching Make method. CreateStructureElement maps an existing
 * structure dictionary to an element type by its Type and S entries and the role map. The tree
 * root, a default top Document element and a StructureTextState are made lazily on first read.
 * Save suspends page content updates while the tree is flushed, then marks every page with a
 * StructParents entry.
 */
using System;
using DraneZo;
using DraneZo.LogicalStructure;
using DraneZo.Tagged;

internal sealed class TaggedContentBuilder : ITaggedContent
{
    /// <summary>
    /// Stays null until the StructureTextState property first reads it.
    /// </summary>
    private StructureTextState _structureTextState;
    /// <summary>
    /// Set once in the constructor; every instance factory and Save use this same context, so all
    /// their elements share one document and one cross-reference table.
    /// </summary>
    private ElementContext docState;
    /// <summary>
    /// Cached on first read of StructTreeRootElement, so Initialize runs at most once for each
    /// builder.
    /// </summary>
    private StructTreeRootElement _structTreeRoot;
    /// <summary>
    /// Only wraps the document; no structure tree or element is created until a property or factory
    /// is used.
    /// </summary>
    public TaggedContentBuilder(Document document)
    {
        this.docState = new ElementContext(document);
    }
    internal ElementContext GetDocumentContext()
    {
        return docState;
    }
    /// <summary>
    /// Wraps the parent as a marked content reference element without checking its type or
    /// contents.
    /// </summary>
    internal static Element CreateMcrElement(ElementContext state, IDocumentObject parent)
    {
        return new MCRElement(state, parent);
    }
    internal Element CreateMcrElement(IDocumentObject parent)
    {
        return CreateMcrElement(docState, parent);
    }
    /// <summary>
    /// Returns null when the dictionary cannot be mapped: Type is neither MCR, OBJR nor
    /// NonStructElem, S is absent, the mapped name is empty, or the name conversion throws
    /// InvalidCastException.
    /// </summary>
    internal static Element CreateStructureElement(ElementContext state, IDocumentObject parent)
    {
        Element result = null;
        INamedObjectCollection dict = parent.GetDict();
        // A dictionary without a Type entry is handled as MCR, so it is resolved through its S
        // entry like any structure element.
        ITextBlock obj = dict.ContainsKey("Type") ? dict["Type"].GetAttributes() : null;
        if (obj == null)
            obj = new PdfName("MCR");
        if (obj.GetLabel() == "MCR")
        {
            if (dict.ContainsKey("S"))
            {
                // standardS keeps the name as written so it can be restored as the tag if the role
                // map renames it.
                string s = ValueConverter4.ConvertToString(dict["S"], null);
                string standardS = s;
                // The role map can be null and is looked up one level only, so a mapped name that
                // is itself mapped is not followed further.
                INamedObjectCollection roleMap = state.StructTreeRoot().GetRoleMap();
                if (roleMap != null && roleMap.ContainsKey(s))
                    s = ValueConverter4.ConvertToString(roleMap[s], null);
                if (!string.IsNullOrEmpty(s))
                {
                    try
                    {
                        // Example: S is Heading and the role map sends Heading to H1, so s becomes
                        // H1, an element of the H1 kind is built, and the next step sets its tag
                        // back to Heading.
                        result = ((StructureTypeStandard)s).CreateElement(state, parent);
                        // The tag is rewritten only for structure elements whose name the role map
                        // changed; an unmapped name keeps the tag set by the type.
                        if (result is StructureElement && standardS != s)
                        {
                            (result as StructureElement).SetTag(standardS);
                        }
                    }
                    catch (System.InvalidCastException)
                    {

                    }
                }
            }
        }
        else if (obj.GetLabel() == "OBJR")
        {
            // An OBJR dictionary is wrapped as an object reference element.
            result = new OBJRElement(state, parent);
        }
        else if (obj.GetLabel() == "NonStructElem")
        {
            // A NonStructElem dictionary is also given an OBJRElement.
            result = new OBJRElement(state, parent);
        }
        return result;
    }
    /// <summary>
    /// Same mapping as the static overload, using the builder's own context and role map.
    /// </summary>
    internal Element CreateStructureElement(IDocumentObject parent)
    {
        return CreateStructureElement(docState, parent);
    }
    /// <summary>
    /// Created and given its defaults on the first read; later reads return the same instance with
    /// any changes made to it.
    /// </summary>
    public StructureTextState StructureTextState
    {
        get
        {
            if (_structureTextState == null)
            {
                _structureTextState = new StructureTextState();
                _structureTextState.ApplyDefaults();
            }
            return _structureTextState;
        }
    }
    /// <summary>
    /// Other members reach the root through docState.StructTreeRoot() directly, so only this
    /// property calls Initialize on it.
    /// </summary>
    public StructTreeRootElement StructTreeRootElement
    {
        get
        {
            if (_structTreeRoot != null)
                return _structTreeRoot;
            // Initialize runs only on this first path; the early return above skips it on later
            // reads.
            _structTreeRoot = docState.StructTreeRoot();
            _structTreeRoot.Initialize();
            return _structTreeRoot;
        }
    }
    /// <summary>
    /// Reading this property can change the tree: if the root has no children, a new
    /// DocumentElement is appended first.
    /// </summary>
    public StructureElement RootElement
    {
        get
        {
            if (StructTreeRootElement.ChildElements.Count == 0)
            {
                // The Document element has no backing object, like those made by the public Create
                // methods.
                DocumentElement documentElement = new DocumentElement(docState, null);
                StructTreeRootElement.AppendChild(documentElement, true);
            }
            // Returns null if the root's first child is not a StructureElement.
            return StructTreeRootElement.ChildElements[0] as StructureElement;
        }
    }

    /// <summary>
    /// Only the exact types McrTextHandler, McrShapeHandler and McrImageHandler are accepted; a
    /// subclass or any other type throws NotSupportedException.
    /// </summary>
    internal static MCRElement CreateMcrElementOfType(ElementContext state, Type contentType)
    {
        // The element's backing object is a PdfNumber built from state.Width().
        var result = new MCRElement(state, new PdfNumber(state.Width()));
        McrHandlerBase mcr = null;
        if (contentType == typeof(McrTextHandler))
            mcr = new McrTextHandler(result);
        else if (contentType == typeof(McrShapeHandler))
            mcr = new McrShapeHandler(result);
        else if (contentType == typeof(McrImageHandler))
            mcr = new McrImageHandler(result);
        else
            throw new NotSupportedException("Unsupported content type");
        
        // The handler is built around the element first and then attached to it, so element and
        // handler refer to each other.
        result.MCR(mcr);
        return result;
    }

    /// <summary>
    /// Creates a new indirect dictionary holding MCID and Pg, using an object number from
    /// GetNextObjectId and generation 0 in the work cross-reference table.
    /// </summary>
    internal static MCRElement CreatePageMcrElement(ElementContext state, int mcID, Page p)
    {
        INamedObjectCollection dict = new PdfDictionary(state.WorkXREFTable());
        dict.AddOrUpdate("MCID", new PdfNumber(mcID));
        // Pg holds the page's reference, and SetPage below records the same page on the element.
        dict.AddOrUpdate("Pg", p.Ref);
        IContentStream2 bmc = PdfObjectFactory.CreateIndirectObject(state.WorkXREFTable(), state.WorkXREFTable().GetStyle().GetNextObjectId(), 0, dict);
        var result = new MCRElement(state, bmc);
        result.SetPage(p);
        return result;
    }
    /// <summary>
    /// Returns null when the form has no resources, no XPath, or no block from
    /// CreateSimpleInstanceBlock; unlike the page variant, no page is set on the element.
    /// </summary>
    internal static MCRElement CreateXFormMcrElement(ElementContext state, int mcID, XForm f)
    {
        if (f.Resources() == null || f.Resources().XPath == null || f.Resources().XPath.CreateSimpleInstanceBlock() == null)
            return null;

        IContentStream2 bdc = f.Resources().XPath.CreateSimpleInstanceBlock();
        INamedObjectCollection propList = new PdfDictionary(state.WorkXREFTable());
        propList.AddOrUpdate("MCID", new PdfNumber(mcID));
        // Name points at the form's base object, and Pg holds the block created from the form's
        // resources.
        propList.AddOrUpdate("Name", f.BaseObject);
        propList.AddOrUpdate("Pg", bdc);
        // Each call registers a new indirect object, so calling twice with the same mcID gives two
        // separate dictionaries.
        IContentStream2 mcrBD = PdfObjectFactory.CreateIndirectObject(state.WorkXREFTable(), state.WorkXREFTable().GetStyle().GetNextObjectId(), 0, propList);
        var result = new MCRElement(state, mcrBD);
        return result;
    }
    /// <summary>
    /// Wraps the given object as-is, with no check of its type or contents.
    /// </summary>
    internal static OBJRElement CreateObjrElement(ElementContext state, IContentStream2 operat)
    {
        var result = new OBJRElement(state, operat);
        return result;
    }
    public void SetLanguage(string value)
    {
        // Writes Lang into the catalog root dictionary, replacing any earlier value.
        docState.Document().Catalog.GetRoot().AsDictionary().AddOrUpdate("Lang", new PdfString(docState.WorkXREFTable(), value));
    }
    public void SetTitle(string value)
    {
        docState.Document().SetTitle(value);
    }
    /// <summary>
    /// Each structure type has a Make method with the shape (context, backing object) returning
    /// Element, and a public Create method passing the builder's context and null.
    /// </summary>
    internal static Element MakeDocumentElement(ElementContext state, IDocumentObject f)
    {
        return new DocumentElement(state, f);
    }
    internal static Element MakePartElement(ElementContext state, IDocumentObject f)
    {
        return new PartElement(state, f);
    }
    public PartElement CreatePartElement()
    {
        // The cast always matches because the Make method builds that exact type.
        return (PartElement)MakePartElement(docState, null);
    }
    internal static Element MakeArtElement(ElementContext state, IDocumentObject f)
    {
        return new ArtElement(state, f);
    }
    public ArtElement CreateArtElement()
    {
        return (ArtElement)MakeArtElement(docState, null);
    }
    internal static Element MakeSectElement(ElementContext state, IDocumentObject f)
    {
        return new SectElement(state, f);
    }
    public SectElement CreateSectElement()
    {
        return (SectElement)MakeSectElement(docState, null);
    }
    internal static Element MakeDivElement(ElementContext state, IDocumentObject f)
    {
        return new DivElement(state, f);
    }
    public DivElement CreateDivElement()
    {
        return (DivElement)MakeDivElement(docState, null);
    }
    internal static Element MakeBlockQuoteElement(ElementContext state, IDocumentObject f)
    {
        return new BlockQuoteElement(state, f);
    }
    public BlockQuoteElement CreateBlockQuoteElement()
    {
        return (BlockQuoteElement)MakeBlockQuoteElement(docState, null);
    }
    internal static Element MakeCaptionElement(ElementContext state, IDocumentObject f)
    {
        return new CaptionElement(state, f);
    }
    public CaptionElement CreateCaptionElement()
    {
        return (CaptionElement)MakeCaptionElement(docState, null);
    }
    internal static Element MakeTocElement(ElementContext state, IDocumentObject f)
    {
        return new TOCElement(state, f);
    }
    public TOCElement CreateTOCElement()
    {
        return (TOCElement)MakeTocElement(docState, null);
    }
    internal static Element MakeTociElement(ElementContext state, IDocumentObject f)
    {
        return new TOCIElement(state, f);
    }
    public TOCIElement CreateTOCIElement()
    {
        return (TOCIElement)MakeTociElement(docState, null);
    }
    internal static Element MakeIndexElement(ElementContext state, IDocumentObject f)
    {
        return new IndexElement(state, f);
    }
    public IndexElement CreateIndexElement()
    {
        return (IndexElement)MakeIndexElement(docState, null);
    }
    internal static Element MakeNonStructElement(ElementContext state, IDocumentObject f)
    {
        return new NonStructElement(state, f);
    }
    public NonStructElement CreateNonStructElement()
    {
        return (NonStructElement)MakeNonStructElement(docState, null);
    }
    internal static Element MakePrivateElement(ElementContext state, IDocumentObject f)
    {
        return new PrivateElement(state, f);
    }
    public PrivateElement CreatePrivateElement()
    {
        return (PrivateElement)MakePrivateElement(docState, null);
    }
    internal static Element MakeParagraphElement(ElementContext state, IDocumentObject f)
    {
        return new ParagraphElement(state, f);
    }
    public ParagraphElement CreateParagraphElement()
    {
        return (ParagraphElement)MakeParagraphElement(docState, null);
    }
    internal static Element MakeHeaderElement(ElementContext state, IDocumentObject f)
    {
        return new HeaderElement(state, f);
    }
    public HeaderElement CreateHeaderElement()
    {
        return (HeaderElement)MakeHeaderElement(docState, null);
    }
    /// <summary>
    /// The level is passed to the HeaderElement constructor unchecked.
    /// </summary>
    internal static HeaderElement MakeHeaderElementAtLevel(ElementContext state, int level, IDocumentObject f)
    {
        return new HeaderElement(state, level, f);
    }
    public HeaderElement CreateHeaderElement(int level)
    {
        return MakeHeaderElementAtLevel(docState, level, null);
    }
    /// <summary>
    /// The fixed-level wrappers give levels 1 to 6 the same (context, backing object) shape as the
    /// other Make methods.
    /// </summary>
    internal static Element MakeHeader1Element(ElementContext state, IDocumentObject f)
    {
        return MakeHeaderElementAtLevel(state, 1, f);
    }
    internal static Element MakeHeader2Element(ElementContext state, IDocumentObject f)
    {
        return MakeHeaderElementAtLevel(state, 2, f);
    }
    internal static Element MakeHeader3Element(ElementContext state, IDocumentObject f)
    {
        return MakeHeaderElementAtLevel(state, 3, f);
    }
    internal static Element MakeHeader4Element(ElementContext state, IDocumentObject f)
    {
        return MakeHeaderElementAtLevel(state, 4, f);
    }
    internal static Element MakeHeader5Element(ElementContext state, IDocumentObject f)
    {
        return MakeHeaderElementAtLevel(state, 5, f);
    }
    internal static Element MakeHeader6Element(ElementContext state, IDocumentObject f)
    {
        return MakeHeaderElementAtLevel(state, 6, f);
    }
    internal static Element MakeListElement(ElementContext state, IDocumentObject f)
    {
        return new ListElement(state, f);
    }
    public ListElement CreateListElement()
    {
        return (ListElement)MakeListElement(docState, null);
    }
    /// <summary>
    /// The list part factories return their own types, so no cast is needed.
    /// </summary>
    public ListLIElement CreateListLIElement()
    {
        return MakeListLiElement(docState, null);
    }
    public ListLblElement CreateListLblElement()
    {
        return MakeListLblElement(docState, null);
    }
    public ListLBodyElement CreateListLBodyElement()
    {
        return MakeListLBodyElement(docState, null);
    }
    internal static ListLIElement MakeListLiElement(ElementContext state, IDocumentObject f)
    {
        return new ListLIElement(state, f);
    }
    internal static ListLblElement MakeListLblElement(ElementContext state, IDocumentObject f)
    {
        return new ListLblElement(state, f);
    }
    internal static ListLBodyElement MakeListLBodyElement(ElementContext state, IDocumentObject f)
    {
        return new ListLBodyElement(state, f);
    }
    internal static Element MakeTableElement(ElementContext state, IDocumentObject f)
    {
        return new TableElement(state, f);
    }
    public TableElement CreateTableElement()
    {
        return (TableElement)MakeTableElement(docState, null);
    }
    internal static Element MakeTableTHeadElement(ElementContext state, IDocumentObject f)
    {
        return new TableTHeadElement(state, f);
    }
    public TableTHeadElement CreateTableTHeadElement()
    {
        return (TableTHeadElement)MakeTableTHeadElement(docState, null);
    }
    internal static Element MakeTableTBodyElement(ElementContext state, IDocumentObject f)
    {
        return new TableTBodyElement(state, f);
    }
    public TableTBodyElement CreateTableTBodyElement()
    {
        return (TableTBodyElement)MakeTableTBodyElement(docState, null);
    }
    internal static Element MakeTableTFootElement(ElementContext state, IDocumentObject f)
    {
        return new TableTFootElement(state, f);
    }
    public TableTFootElement CreateTableTFootElement()
    {
        return (TableTFootElement)MakeTableTFootElement(docState, null);
    }
    internal static Element MakeTableTRElement(ElementContext state, IDocumentObject f)
    {
        return new TableTRElement(state, f);
    }
    public TableTRElement CreateTableTRElement()
    {
        return (TableTRElement)MakeTableTRElement(docState, null);
    }
    internal static Element MakeTableTHElement(ElementContext state, IDocumentObject f)
    {
        return new TableTHElement(state, f);
    }
    public TableTHElement CreateTableTHElement()
    {
        return (TableTHElement)MakeTableTHElement(docState, null);
    }
    internal static Element MakeTableTDElement(ElementContext state, IDocumentObject f)
    {
        return new TableTDElement(state, f);
    }
    public TableTDElement CreateTableTDElement()
    {
        return (TableTDElement)MakeTableTDElement(docState, null);
    }
    internal static Element MakeSpanElement(ElementContext state, IDocumentObject f)
    {
        return new SpanElement(state, f);
    }
    public SpanElement CreateSpanElement()
    {
        return (SpanElement)MakeSpanElement(docState, null);
    }
    internal static Element MakeQuoteElement(ElementContext state, IDocumentObject f)
    {
        return new QuoteElement(state, f);
    }
    public QuoteElement CreateQuoteElement()
    {
        return (QuoteElement)MakeQuoteElement(docState, null);
    }
    internal static Element MakeNoteElement(ElementContext state, IDocumentObject f)
    {
        return new NoteElement(state, f);
    }
    public NoteElement CreateNoteElement()
    {
        return (NoteElement)MakeNoteElement(docState, null);
    }
    internal static Element MakeReferenceElement(ElementContext state, IDocumentObject f)
    {
        return new ReferenceElement(state, f);
    }
    public ReferenceElement CreateReferenceElement()
    {
        return (ReferenceElement)MakeReferenceElement(docState, null);
    }
    internal static Element MakeBibEntryElement(ElementContext state, IDocumentObject f)
    {
        return new BibEntryElement(state, f);
    }
    public BibEntryElement CreateBibEntryElement()
    {
        return (BibEntryElement)MakeBibEntryElement(docState, null);
    }
    internal static Element MakeCodeElement(ElementContext state, IDocumentObject f)
    {
        return new CodeElement(state, f);
    }
    public CodeElement CreateCodeElement()
    {
        return (CodeElement)MakeCodeElement(docState, null);
    }
    internal static Element MakeLinkElement(ElementContext state, IDocumentObject f)
    {
        return new LinkElement(state, f);
    }
    public LinkElement CreateLinkElement()
    {
        return (LinkElement)MakeLinkElement(docState, null);
    }
    internal static Element MakeAnnotElement(ElementContext state, IDocumentObject f)
    {
        return new AnnotElement(state, f);
    }
    public AnnotElement CreateAnnotElement()
    {
        return (AnnotElement)MakeAnnotElement(docState, null);
    }
    internal static Element MakeRubyElement(ElementContext state, IDocumentObject f)
    {
        return new RubyElement(state, f);
    }
    public RubyElement CreateRubyElement()
    {
        return (RubyElement)MakeRubyElement(docState, null);
    }
    /// <summary>
    /// RB, RT and RP, like the Warichu WT and WP parts below, have only internal Make methods and
    /// no public Create method.
    /// </summary>
    internal static Element MakeRubyRBElement(ElementContext state, IDocumentObject f)
    {
        return new RubyRBElement(state, f);
    }
    internal static Element MakeRubyRTElement(ElementContext state, IDocumentObject f)
    {
        return new RubyRTElement(state, f);
    }
    internal static Element MakeRubyRPElement(ElementContext state, IDocumentObject f)
    {
        return new RubyRPElement(state, f);
    }
    internal static Element MakeWarichuElement(ElementContext state, IDocumentObject f)
    {
        return new WarichuElement(state, f);
    }
    public WarichuElement CreateWarichuElement()
    {
        return (WarichuElement)MakeWarichuElement(docState, null);
    }
    internal static Element MakeWarichuWTElement(ElementContext state, IDocumentObject f)
    {
        return new WarichuWTElement(state, f);
    }
    internal static Element MakeWarichuWPElement(ElementContext state, IDocumentObject f)
    {
        return new WarichuWPElement(state, f);
    }
    internal static Element MakeFigureElement(ElementContext state, IDocumentObject f)
    {
        return new FigureElement(state, f);
    }
    public FigureElement CreateFigureElement()
    {
        return (FigureElement)MakeFigureElement(docState, null);
    }
    internal static Element MakeFormulaElement(ElementContext state, IDocumentObject f)
    {
        return new FormulaElement(state, f);
    }
    public FormulaElement CreateFormulaElement()
    {
        return (FormulaElement)MakeFormulaElement(docState, null);
    }
    internal static Element MakeFormElement(ElementContext state, IDocumentObject f)
    {
        return new FormElement(state, f);
    }
    public FormElement CreateFormElement()
    {
        return (FormElement)MakeFormElement(docState, null);
    }
    public void PreSave()
    {
        // Runs HandlePreSave on the root from the context, without the Initialize step done by
        // StructTreeRootElement.
        docState.StructTreeRoot().HandlePreSave();
    }
    /// <summary>
    /// Page content updates stay suspended while the context's pre-save and FlushEnd run; the
    /// finally block resumes every page even if either throws.
    /// </summary>
    public void Save()
    {
        try
        {
            // Suppress and resume walk the same page list, so each page suppressed here is resumed
            // below.
            foreach (Page p in GetDocumentContext().Document().Pages.GetPageList())
            {
                p.Contents.SuppressUpdate();
            }

            GetDocumentContext().PreSave();
            GetDocumentContext().StructTreeRoot().FlushEnd();
        }
        finally
        {
            foreach (Page p in GetDocumentContext().Document().Pages.GetPageList())
            {
                p.Contents.ResumeUpdate();
            }
        }

        // An empty document gets one page so the loop below marks at least one page; that page is
        // added after the tree has been flushed.
        if (GetDocumentContext().Document().Pages.Count == 0)
            GetDocumentContext().Document().Pages.Add();
        // Pages are numbered from 1, so with 3 pages the loop visits GetPage(1), GetPage(2) and
        // GetPage(3).
        for (int n = 1; n <= GetDocumentContext().Document().Pages.Count; n++)
        {
            // Overwrites any existing StructParents entry in each page dictionary with the name S.
            GetDocumentContext().Document().Pages.GetPage(n).Ref.GetDict().AddOrUpdate("StructParents", new PdfName("S"));
        }
    }
}
