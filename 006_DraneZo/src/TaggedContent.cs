/// <summary>
/// Builds logical-structure elements for one document and runs the steps that save the structure
/// tree. Each instance wraps one ElementContext made from the document, and its public Create
/// methods pass that context to static factories that other code can call with a context of its
/// own. CreateElement turns an existing dictionary into an element: it picks the kind from a type
/// entry and, for one kind, resolves the structure type through the root's role map. The structure
/// tree root and the text state are built lazily and cached, and RootElement adds a DocumentElement
/// the first time it finds the root with no children. PreSave and Save work on the same context;
/// Save flushes it while page content updates are suspended, then writes an entry into every page
/// dictionary.
/// </summary>
internal sealed class TaggedContent : DraneZo.Tagged.ITaggedContent {
    /// <summary>
    /// Stays null until the StructureTextState getter first runs, which creates it and fills in its
    /// defaults.
    /// </summary>
    private DraneZo.LogicalStructure.StructureTextState structureTextState;
    /// <summary>
    /// Set once in the constructor and never replaced. Every instance factory, the root lookup and
    /// both save steps go through this one context, so elements built here share its MCID counter
    /// and container.
    /// </summary>
    private ElementContext context;
    /// <summary>
    /// Cache for the root returned by the StructTreeRootElement getter. It is filled and
    /// initialized on the first read of that getter only.
    /// </summary>
    private DraneZo.LogicalStructure.StructTreeRootElement structTreeRoot;
    /// <summary>
    /// Only the context is built here. The root and the text state are created later, on first use.
    /// </summary>
    public TaggedContent(DraneZo.Document document) {
        context = new ElementContext(document);
    }
    /// <summary>
    /// Returns the same context that the instance factories use. Save reaches the document and its
    /// pages through this accessor.
    /// </summary>
    internal ElementContext GetTaggingContext() {
        return context;
    }
    /// <summary>
    /// Wraps pdfObject as a marked-content reference element without reading any of its entries.
    /// </summary>
    internal static DraneZo.LogicalStructure.Element CreateMcrElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.MCRElement(elementContext, pdfObject);
    }
    internal DraneZo.LogicalStructure.Element CreateMcrElement(PdfObject pdfObject) {
        return CreateMcrElement(context, pdfObject);
    }
    /// <summary>
    /// Returns null when the type name matches none of the three handled kinds. It also returns
    /// null in the first kind when the structure-type entry is missing, when the mapped type is
    /// null or empty, or when the conversion to StructureTypeStandard throws InvalidCastException.
    /// Callers must therefore handle a null result instead of expecting an exception.
    /// </summary>
    internal static DraneZo.LogicalStructure.Element CreateElement(ElementContext elementContext, PdfObject pdfObject) {
        DraneZo.LogicalStructure.Element element = null;
        INamedNodeCollection dictionary = pdfObject.AsDictionary();
        // A missing type entry gives null here. The next step replaces that null, so a dictionary
        // with no type entry is handled like one that names the first kind.
        INamedValue type = dictionary.Contains(StringTable5.Lookup(-844737472)) ? dictionary[StringTable5.Lookup(-844737472)].AsName() : null;
        if (type == null) {
            type = new PdfName(StringTable5.Lookup(-844306692));
        }
        if (type.GetText() == StringTable5.Lookup(-844306692)) {
            if (dictionary.Contains(StringTable5.Lookup(-844883875))) {
                // The name as written in the dictionary is kept in tag before any role-map lookup
                // replaces structureType. This lets the original name be restored on the element
                // later.
                string structureType = ElementFactory.GetString(dictionary[StringTable5.Lookup(-844883875)], null);
                string tag = structureType;
                // The role map is consulted once, with no chaining. If the map sends A to B and B
                // to C, a tag of A is built as B.
                INamedNodeCollection roleMap = elementContext.GetStructTreeRoot().GetRoleMap();
                if (roleMap != null && roleMap.Contains(structureType)) {
                    structureType = ElementFactory.GetString(roleMap[structureType], null);
                }
                // A mapped value that is null or empty leaves element null instead of reaching the
                // conversion.
                if (!string.IsNullOrEmpty(structureType)) {
                    try {
                        // A name that the conversion to StructureTypeStandard rejects with
                        // InvalidCastException is swallowed by the empty catch. The method then
                        // returns null rather than failing.
                        element = ((DraneZo.LogicalStructure.StructureTypeStandard)structureType).BuildElement(elementContext, pdfObject);
                        DraneZo.LogicalStructure.StructureElement structureElement = element as DraneZo.LogicalStructure.StructureElement;
                        // The tag is set only when the role map changed the name. For a tag A
                        // mapped to B, the element is built as a B but keeps A as its tag. An
                        // unmapped name needs no tag call.
                        if (structureElement != null && tag != structureType) {
                            structureElement.SetTag(tag);
                        }
                    } catch (System.InvalidCastException) {
                    }
                }
            }
        } else if (type.GetText() == StringTable5.Lookup(-844306698)) {
            // The other two type names give wrapper elements directly. No structure type or role
            // map is consulted for them.
            element = new DraneZo.LogicalStructure.MCRElement(elementContext, pdfObject);
        } else if (type.GetText() == StringTable5.Lookup(-844465159)) {
            element = new DraneZo.LogicalStructure.OBJRElement(elementContext, pdfObject);
        }
        return element;
    }
    internal DraneZo.LogicalStructure.Element CreateElement(PdfObject pdfObject) {
        return CreateElement(context, pdfObject);
    }
    /// <summary>
    /// Built on the first read, and InheritDefaults runs only at that point. Later reads return the
    /// same object, so changes made through it persist for this instance.
    /// </summary>
    public DraneZo.LogicalStructure.StructureTextState StructureTextState {
        get {
            if (structureTextState == null) {
                structureTextState = new DraneZo.LogicalStructure.StructureTextState();
                structureTextState.InheritDefaults();
            }
            return structureTextState;
        }
    }
    /// <summary>
    /// EnsureInitialized runs only on this first, caching read. CreateElement, PreSave and Save
    /// fetch the root from the context directly and do not pass through this getter.
    /// </summary>
    public DraneZo.LogicalStructure.StructTreeRootElement StructTreeRootElement {
        get {
            if (structTreeRoot != null) {
                return structTreeRoot;
            }
            structTreeRoot = context.GetStructTreeRoot();
            structTreeRoot.EnsureInitialized();
            return structTreeRoot;
        }
    }
    /// <summary>
    /// Reading this can change the tree. When the root has no children, a new DocumentElement with
    /// no backing object is appended first. The result is the root's first child cast to
    /// StructureElement, so it is null if that child is some other kind of element. Repeated reads
    /// return the same child.
    /// </summary>
    public DraneZo.LogicalStructure.StructureElement RootElement {
        get {
            if (StructTreeRootElement.ChildElements.Count == 0) {
                DraneZo.LogicalStructure.DocumentElement documentElement = new DraneZo.LogicalStructure.DocumentElement(context, null);
                StructTreeRootElement.AppendChild(documentElement, true);
            }
            return StructTreeRootElement.ChildElements[0] as DraneZo.LogicalStructure.StructureElement;
        }
    }
    /// <summary>
    /// Each call draws the next MCID from the context before the handler type is checked. An
    /// unsupported handlerType therefore throws NotSupportedException after one MCID has already
    /// been used.
    /// </summary>
    internal static DraneZo.LogicalStructure.MCRElement CreateMcrElementOfType(ElementContext elementContext, System.Type handlerType) {
        DraneZo.LogicalStructure.MCRElement element = new DraneZo.LogicalStructure.MCRElement(elementContext, new PdfNumber((double)elementContext.NextMcid()));
        IMarkedContentHandler handler = null;
        // The handler types are compared for exact equality, so a subclass of a listed handler
        // falls through to the exception.
        if (handlerType == typeof(MarkedContentTextHandler)) {
            handler = new MarkedContentTextHandler(element);
        } else if (handlerType == typeof(MarkedContentImageHandler)) {
            handler = new MarkedContentImageHandler(element);
        } else if (handlerType == typeof(MarkedContentPathHandler)) {
            handler = new MarkedContentPathHandler(element);
        } else {
            throw new System.NotSupportedException(StringTable5.Lookup(-844441406));
        }
        // The handler is attached before the element is returned, so callers receive an element
        // that is ready to take content.
        element.SetContentHandler(handler);
        return element;
    }
    /// <summary>
    /// Builds a fresh dictionary holding the MCID and the page's engine object. It is registered as
    /// an indirect object under the style's next object number, with generation 0, and the element
    /// wraps that indirect reference. Every call uses up a new object number, even when it is given
    /// the same MCID and page.
    /// </summary>
    internal static DraneZo.LogicalStructure.MCRElement CreatePageMcrElement(ElementContext elementContext, int mcid, DraneZo.Page page) {
        INamedNodeCollection dictionary = new PdfDictionary(elementContext.GetContainer());
        dictionary.Set(StringTable5.Lookup(-844124959), (PdfObject)new PdfNumber((double)mcid));
        dictionary.Set(StringTable5.Lookup(-844306727), (PdfObject)page.EngineObject);
        IFlowNode reference = PdfObjectFactory.CreateIndirect(elementContext.GetContainer(), elementContext.GetContainer().GetStyle().NextObjectNumber(), 0, (PdfObject)dictionary);
        DraneZo.LogicalStructure.MCRElement element = new DraneZo.LogicalStructure.MCRElement(elementContext, reference);
        element.SetPage(page);
        return element;
    }
    /// <summary>
    /// Returns null unless the form has an owner, that owner has an owner page, and the page has a
    /// page object. These checks run in that order, so a later one is never reached after a null.
    /// </summary>
    internal static DraneZo.LogicalStructure.MCRElement CreateXFormMcrElement(ElementContext elementContext, int mcid, DraneZo.XForm form) {
        if (form.GetOwner() == null || form.GetOwner().OwnerPage == null || form.GetOwner().OwnerPage.GetPageObject() == null) {
            return null;
        }
        // The dictionary holds the MCID, the form's engine object and the owning page object.
        // Unlike the page variant, no page is set on the returned element.
        IFlowNode pageObject = form.GetOwner().OwnerPage.GetPageObject();
        INamedNodeCollection dictionary = new PdfDictionary(elementContext.GetContainer());
        dictionary.Set(StringTable5.Lookup(-844124959), (PdfObject)new PdfNumber((double)mcid));
        dictionary.Set(StringTable5.Lookup(-844306720), (PdfObject)form.EngineObject);
        dictionary.Set(StringTable5.Lookup(-844306727), (PdfObject)pageObject);
        IFlowNode reference = PdfObjectFactory.CreateIndirect(elementContext.GetContainer(), elementContext.GetContainer().GetStyle().NextObjectNumber(), 0, (PdfObject)dictionary);
        return new DraneZo.LogicalStructure.MCRElement(elementContext, reference);
    }
    internal static DraneZo.LogicalStructure.OBJRElement CreateObjrElement(ElementContext elementContext, IFlowNode node) {
        return new DraneZo.LogicalStructure.OBJRElement(elementContext, node);
    }
    /// <summary>
    /// Writes the given string into the catalog dictionary under a fixed looked-up key. The string
    /// is created in the context's container.
    /// </summary>
    public void SetLanguage(string language) {
        INamedNodeCollection catalog = context.GetDocument().coreDocument.GetCatalog().ToDictionary();
        catalog.Set(StringTable5.Lookup(-844126340), (PdfObject)new PdfString(context.GetContainer(), language));
    }
    /// <summary>
    /// Hands the title straight to the document; no tagging state changes here.
    /// </summary>
    public void SetTitle(string title) {
        context.GetDocument().SetTitle(title);
    }
    internal static DraneZo.LogicalStructure.Element CreateDocumentElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.DocumentElement(elementContext, pdfObject);
    }
    /// <summary>
    /// The static New methods and the public Create methods come in pairs. A New method builds the
    /// element in any given context, with pdfObject as its existing backing object or null for a
    /// new one. A Create method passes this instance's context and null, then casts to the type
    /// that its New method constructs.
    /// </summary>
    internal static DraneZo.LogicalStructure.Element NewPartElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.PartElement(elementContext, pdfObject);
    }
    public DraneZo.LogicalStructure.PartElement CreatePartElement() {
        return (DraneZo.LogicalStructure.PartElement)NewPartElement(context, null);
    }
    internal static DraneZo.LogicalStructure.Element NewArtElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.ArtElement(elementContext, pdfObject);
    }
    public DraneZo.LogicalStructure.ArtElement CreateArtElement() {
        return (DraneZo.LogicalStructure.ArtElement)NewArtElement(context, null);
    }
    internal static DraneZo.LogicalStructure.Element NewSectElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.SectElement(elementContext, pdfObject);
    }
    public DraneZo.LogicalStructure.SectElement CreateSectElement() {
        return (DraneZo.LogicalStructure.SectElement)NewSectElement(context, null);
    }
    internal static DraneZo.LogicalStructure.Element NewDivElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.DivElement(elementContext, pdfObject);
    }
    public DraneZo.LogicalStructure.DivElement CreateDivElement() {
        return (DraneZo.LogicalStructure.DivElement)NewDivElement(context, null);
    }
    internal static DraneZo.LogicalStructure.Element NewBlockQuoteElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.BlockQuoteElement(elementContext, pdfObject);
    }
    public DraneZo.LogicalStructure.BlockQuoteElement CreateBlockQuoteElement() {
        return (DraneZo.LogicalStructure.BlockQuoteElement)NewBlockQuoteElement(context, null);
    }
    internal static DraneZo.LogicalStructure.Element NewCaptionElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.CaptionElement(elementContext, pdfObject);
    }
    public DraneZo.LogicalStructure.CaptionElement CreateCaptionElement() {
        return (DraneZo.LogicalStructure.CaptionElement)NewCaptionElement(context, null);
    }
    internal static DraneZo.LogicalStructure.Element NewTocElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.TOCElement(elementContext, pdfObject);
    }
    public DraneZo.LogicalStructure.TOCElement CreateTOCElement() {
        return (DraneZo.LogicalStructure.TOCElement)NewTocElement(context, null);
    }
    internal static DraneZo.LogicalStructure.Element NewTociElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.TOCIElement(elementContext, pdfObject);
    }
    public DraneZo.LogicalStructure.TOCIElement CreateTOCIElement() {
        return (DraneZo.LogicalStructure.TOCIElement)NewTociElement(context, null);
    }
    internal static DraneZo.LogicalStructure.Element NewIndexElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.IndexElement(elementContext, pdfObject);
    }
    public DraneZo.LogicalStructure.IndexElement CreateIndexElement() {
        return (DraneZo.LogicalStructure.IndexElement)NewIndexElement(context, null);
    }
    internal static DraneZo.LogicalStructure.Element NewNonStructElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.NonStructElement(elementContext, pdfObject);
    }
    public DraneZo.LogicalStructure.NonStructElement CreateNonStructElement() {
        return (DraneZo.LogicalStructure.NonStructElement)NewNonStructElement(context, null);
    }
    internal static DraneZo.LogicalStructure.Element NewPrivateElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.PrivateElement(elementContext, pdfObject);
    }
    public DraneZo.LogicalStructure.PrivateElement CreatePrivateElement() {
        return (DraneZo.LogicalStructure.PrivateElement)NewPrivateElement(context, null);
    }
    internal static DraneZo.LogicalStructure.Element NewParagraphElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.ParagraphElement(elementContext, pdfObject);
    }
    public DraneZo.LogicalStructure.ParagraphElement CreateParagraphElement() {
        return (DraneZo.LogicalStructure.ParagraphElement)NewParagraphElement(context, null);
    }
    internal static DraneZo.LogicalStructure.Element NewHeaderElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.HeaderElement(elementContext, pdfObject);
    }
    public DraneZo.LogicalStructure.HeaderElement CreateHeaderElement() {
        return (DraneZo.LogicalStructure.HeaderElement)NewHeaderElement(context, null);
    }
    /// <summary>
    /// The level is passed straight to the HeaderElement constructor, and no range is checked here.
    /// The fixed-level builders below call this with the levels 1 to 6.
    /// </summary>
    internal static DraneZo.LogicalStructure.HeaderElement NewHeaderElementOfLevel(ElementContext elementContext, int level, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.HeaderElement(elementContext, level, pdfObject);
    }
    public DraneZo.LogicalStructure.HeaderElement CreateHeaderElement(int level) {
        return NewHeaderElementOfLevel(context, level, null);
    }
    internal static DraneZo.LogicalStructure.Element NewHeader1Element(ElementContext elementContext, PdfObject pdfObject) {
        return NewHeaderElementOfLevel(elementContext, 1, pdfObject);
    }
    internal static DraneZo.LogicalStructure.Element NewHeader2Element(ElementContext elementContext, PdfObject pdfObject) {
        return NewHeaderElementOfLevel(elementContext, 2, pdfObject);
    }
    internal static DraneZo.LogicalStructure.Element NewHeader3Element(ElementContext elementContext, PdfObject pdfObject) {
        return NewHeaderElementOfLevel(elementContext, 3, pdfObject);
    }
    internal static DraneZo.LogicalStructure.Element NewHeader4Element(ElementContext elementContext, PdfObject pdfObject) {
        return NewHeaderElementOfLevel(elementContext, 4, pdfObject);
    }
    internal static DraneZo.LogicalStructure.Element NewHeader5Element(ElementContext elementContext, PdfObject pdfObject) {
        return NewHeaderElementOfLevel(elementContext, 5, pdfObject);
    }
    internal static DraneZo.LogicalStructure.Element NewHeader6Element(ElementContext elementContext, PdfObject pdfObject) {
        return NewHeaderElementOfLevel(elementContext, 6, pdfObject);
    }
    internal static DraneZo.LogicalStructure.Element NewListElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.ListElement(elementContext, pdfObject);
    }
    public DraneZo.LogicalStructure.ListElement CreateListElement() {
        return (DraneZo.LogicalStructure.ListElement)NewListElement(context, null);
    }
    /// <summary>
    /// These three list builders are typed, so no cast is needed. They are declared before the
    /// static methods they call, which makes no difference in C#.
    /// </summary>
    public DraneZo.LogicalStructure.ListLIElement CreateListLIElement() {
        return NewListLiElement(context, null);
    }
    public DraneZo.LogicalStructure.ListLblElement CreateListLblElement() {
        return NewListLblElement(context, null);
    }
    public DraneZo.LogicalStructure.ListLBodyElement CreateListLBodyElement() {
        return NewListLBodyElement(context, null);
    }
    internal static DraneZo.LogicalStructure.ListLIElement NewListLiElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.ListLIElement(elementContext, pdfObject);
    }
    internal static DraneZo.LogicalStructure.ListLblElement NewListLblElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.ListLblElement(elementContext, pdfObject);
    }
    internal static DraneZo.LogicalStructure.ListLBodyElement NewListLBodyElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.ListLBodyElement(elementContext, pdfObject);
    }
    internal static DraneZo.LogicalStructure.Element NewTableElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.TableElement(elementContext, pdfObject);
    }
    public DraneZo.LogicalStructure.TableElement CreateTableElement() {
        return (DraneZo.LogicalStructure.TableElement)NewTableElement(context, null);
    }
    internal static DraneZo.LogicalStructure.Element NewTableTHeadElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.TableTHeadElement(elementContext, pdfObject);
    }
    public DraneZo.LogicalStructure.TableTHeadElement CreateTableTHeadElement() {
        return (DraneZo.LogicalStructure.TableTHeadElement)NewTableTHeadElement(context, null);
    }
    internal static DraneZo.LogicalStructure.Element NewTableTBodyElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.TableTBodyElement(elementContext, pdfObject);
    }
    public DraneZo.LogicalStructure.TableTBodyElement CreateTableTBodyElement() {
        return (DraneZo.LogicalStructure.TableTBodyElement)NewTableTBodyElement(context, null);
    }
    internal static DraneZo.LogicalStructure.Element NewTableTFootElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.TableTFootElement(elementContext, pdfObject);
    }
    public DraneZo.LogicalStructure.TableTFootElement CreateTableTFootElement() {
        return (DraneZo.LogicalStructure.TableTFootElement)NewTableTFootElement(context, null);
    }
    internal static DraneZo.LogicalStructure.Element NewTableTRElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.TableTRElement(elementContext, pdfObject);
    }
    public DraneZo.LogicalStructure.TableTRElement CreateTableTRElement() {
        return (DraneZo.LogicalStructure.TableTRElement)NewTableTRElement(context, null);
    }
    internal static DraneZo.LogicalStructure.Element NewTableTHElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.TableTHElement(elementContext, pdfObject);
    }
    public DraneZo.LogicalStructure.TableTHElement CreateTableTHElement() {
        return (DraneZo.LogicalStructure.TableTHElement)NewTableTHElement(context, null);
    }
    internal static DraneZo.LogicalStructure.Element NewTableTDElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.TableTDElement(elementContext, pdfObject);
    }
    public DraneZo.LogicalStructure.TableTDElement CreateTableTDElement() {
        return (DraneZo.LogicalStructure.TableTDElement)NewTableTDElement(context, null);
    }
    internal static DraneZo.LogicalStructure.Element NewSpanElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.SpanElement(elementContext, pdfObject);
    }
    public DraneZo.LogicalStructure.SpanElement CreateSpanElement() {
        return (DraneZo.LogicalStructure.SpanElement)NewSpanElement(context, null);
    }
    internal static DraneZo.LogicalStructure.Element NewQuoteElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.QuoteElement(elementContext, pdfObject);
    }
    public DraneZo.LogicalStructure.QuoteElement CreateQuoteElement() {
        return (DraneZo.LogicalStructure.QuoteElement)NewQuoteElement(context, null);
    }
    internal static DraneZo.LogicalStructure.Element NewNoteElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.NoteElement(elementContext, pdfObject);
    }
    public DraneZo.LogicalStructure.NoteElement CreateNoteElement() {
        return (DraneZo.LogicalStructure.NoteElement)NewNoteElement(context, null);
    }
    internal static DraneZo.LogicalStructure.Element NewReferenceElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.ReferenceElement(elementContext, pdfObject);
    }
    public DraneZo.LogicalStructure.ReferenceElement CreateReferenceElement() {
        return (DraneZo.LogicalStructure.ReferenceElement)NewReferenceElement(context, null);
    }
    internal static DraneZo.LogicalStructure.Element NewBibEntryElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.BibEntryElement(elementContext, pdfObject);
    }
    public DraneZo.LogicalStructure.BibEntryElement CreateBibEntryElement() {
        return (DraneZo.LogicalStructure.BibEntryElement)NewBibEntryElement(context, null);
    }
    internal static DraneZo.LogicalStructure.Element NewCodeElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.CodeElement(elementContext, pdfObject);
    }
    public DraneZo.LogicalStructure.CodeElement CreateCodeElement() {
        return (DraneZo.LogicalStructure.CodeElement)NewCodeElement(context, null);
    }
    internal static DraneZo.LogicalStructure.Element NewLinkElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.LinkElement(elementContext, pdfObject);
    }
    public DraneZo.LogicalStructure.LinkElement CreateLinkElement() {
        return (DraneZo.LogicalStructure.LinkElement)NewLinkElement(context, null);
    }
    internal static DraneZo.LogicalStructure.Element NewAnnotElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.AnnotElement(elementContext, pdfObject);
    }
    public DraneZo.LogicalStructure.AnnotElement CreateAnnotElement() {
        return (DraneZo.LogicalStructure.AnnotElement)NewAnnotElement(context, null);
    }
    internal static DraneZo.LogicalStructure.Element NewRubyElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.RubyElement(elementContext, pdfObject);
    }
    public DraneZo.LogicalStructure.RubyElement CreateRubyElement() {
        return (DraneZo.LogicalStructure.RubyElement)NewRubyElement(context, null);
    }
    /// <summary>
    /// The ruby RB, RT and RP builders, and the warichu WT and WP builders further down, have only
    /// static forms here. This class offers no public Create method for them.
    /// </summary>
    internal static DraneZo.LogicalStructure.Element NewRubyRbElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.RubyRBElement(elementContext, pdfObject);
    }
    internal static DraneZo.LogicalStructure.Element NewRubyRtElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.RubyRTElement(elementContext, pdfObject);
    }
    internal static DraneZo.LogicalStructure.Element NewRubyRpElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.RubyRPElement(elementContext, pdfObject);
    }
    internal static DraneZo.LogicalStructure.Element NewWarichuElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.WarichuElement(elementContext, pdfObject);
    }
    public DraneZo.LogicalStructure.WarichuElement CreateWarichuElement() {
        return (DraneZo.LogicalStructure.WarichuElement)NewWarichuElement(context, null);
    }
    internal static DraneZo.LogicalStructure.Element NewWarichuWtElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.WarichuWTElement(elementContext, pdfObject);
    }
    internal static DraneZo.LogicalStructure.Element NewWarichuWpElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.WarichuWPElement(elementContext, pdfObject);
    }
    internal static DraneZo.LogicalStructure.Element NewFigureElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.FigureElement(elementContext, pdfObject);
    }
    public DraneZo.LogicalStructure.FigureElement CreateFigureElement() {
        return (DraneZo.LogicalStructure.FigureElement)NewFigureElement(context, null);
    }
    internal static DraneZo.LogicalStructure.Element NewFormulaElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.FormulaElement(elementContext, pdfObject);
    }
    public DraneZo.LogicalStructure.FormulaElement CreateFormulaElement() {
        return (DraneZo.LogicalStructure.FormulaElement)NewFormulaElement(context, null);
    }
    internal static DraneZo.LogicalStructure.Element NewFormElement(ElementContext elementContext, PdfObject pdfObject) {
        return new DraneZo.LogicalStructure.FormElement(elementContext, pdfObject);
    }
    public DraneZo.LogicalStructure.FormElement CreateFormElement() {
        return (DraneZo.LogicalStructure.FormElement)NewFormElement(context, null);
    }
    /// <summary>
    /// Asks the root, taken straight from the context, to prepare for saving. No pages or content
    /// streams are touched here.
    /// </summary>
    public void PreSave() {
        context.GetStructTreeRoot().PrepareSave();
    }
    /// <summary>
    /// Content updates are suspended on every loaded page while the context flushes and the root
    /// completes its save.
    /// </summary>
    public void Save() {
        try {
            foreach (DraneZo.Page page in GetTaggingContext().GetDocument().Pages.GetLoadedPages()) {
                page.Contents.SuppressUpdate();
            }
            GetTaggingContext().Flush();
            GetTaggingContext().GetStructTreeRoot().CompleteSave();
        } finally {
            // Runs even if the flush or CompleteSave throws, so no loaded page is left with
            // updates suspended. The exception still propagates after the pages are resumed.
            foreach (DraneZo.Page page in GetTaggingContext().GetDocument().Pages.GetLoadedPages()) {
                page.Contents.ResumeUpdate();
            }
        }
        // A document with no pages gets one added. Every saved document therefore has at least one
        // page dictionary for the loop below to mark.
        if (GetTaggingContext().GetDocument().Pages.Count == 0) {
            GetTaggingContext().GetDocument().Pages.Add();
        }
        // Page numbers are 1-based and Count is read again on each pass. For three pages, the loop
        // sets the entry on pages 1, 2 and 3. Pages are fetched here even if they were not among
        // the loaded pages above.
        for (int pageNumber = 1; pageNumber <= GetTaggingContext().GetDocument().Pages.Count; pageNumber++) {
            // The same key and name value are written to every page dictionary, and any existing
            // value under that key is replaced.
            GetTaggingContext().GetDocument().Pages.GetPage(pageNumber).EngineObject.AsDictionary().Set(StringTable5.Lookup(-844159224), (PdfObject)new PdfName(StringTable5.Lookup(-844883875)));
        }
    }
}
