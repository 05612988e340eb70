/*
 * Reads and writes document-level actions kept in a sub-dictionary of the document's pages
 * dictionary, one entry per save, close and print event. The constructor loads any existing
 * actions into fields. Each property setter stores the action locally and then writes it into the
 * document through Add, which gets or creates the sub-dictionary on every call. The getters only
 * return the cached fields and never re-read the document.
 */
namespace DraneZo.Annotations
{
  public sealed class DocumentActionCollection
  {
    private PdfAction _beforeSaving;
    private PdfAction _beforeClosing;
    private PdfAction _afterSaving;
    private PdfAction _beforePrint;
    private PdfAction _afterPrint;
    internal IPdfDocument Catalog;

    /// <summary>
    /// If the pages dictionary has no such sub-dictionary, all five actions stay null; Catalog is
    /// assigned in every case so the setters can write later.
    /// </summary>
    public DocumentActionCollection(Document document)
    {
      if (document.EngineDocument.GetPages().GetDictionary().ContainsKey(ResourceStrings.GetString(936403437)))
      {
        INamedObjectCollection pdfDictionary = document.EngineDocument.GetPages().GetDictionary()[ResourceStrings.GetString(936403437)].GetDictionary();
        this._beforeSaving = PdfAction.FromDictionary(pdfDictionary[ResourceStrings.GetString(936564906)] as INamedObjectCollection);
        this._beforeClosing = PdfAction.FromDictionary(pdfDictionary[ResourceStrings.GetString(937216731)] as INamedObjectCollection);
        this._afterSaving = PdfAction.FromDictionary(pdfDictionary[ResourceStrings.GetString(937216722)] as INamedObjectCollection);
        this._beforePrint = PdfAction.FromDictionary(pdfDictionary[ResourceStrings.GetString(937216745)] as INamedObjectCollection);
        this._afterPrint = PdfAction.FromDictionary(pdfDictionary[ResourceStrings.GetString(937216736)] as INamedObjectCollection);
      }
      this.Catalog = document.EngineDocument;
    }

    /// <summary>
    /// The sub-dictionary is created and attached only on first need, so documents that never set
    /// an action are left unchanged. The root object also gets an entry created by
    /// CreateStructTreeRoot when it has none under that key.
    /// </summary>
    private INamedObjectCollection GetAAActionCollection()
    {
      INamedObjectCollection actions = DictionaryHelper.GetDictionary(this.Catalog.GetPages().GetDictionary(), ResourceStrings.GetString(936403437));
      if (actions == null)
      {
        actions = new PdfDictionary((INodeBase) this.Catalog.GetPages());
        this.Catalog.GetPages().GetDictionary().Set(ResourceStrings.GetString(936403437), (IDocumentObject) actions);
      }
      if (!((INamedObjectCollection) this.Catalog.GetPages().GetRootObject()).ContainsKey(ResourceStrings.GetString(937216767)))
      {
        IHierarchyNode structureTreeRoot = PdfObjectFactory.CreateStructTreeRoot(this.Catalog.GetPages());
        ((INamedObjectCollection) this.Catalog.GetPages().GetRootObject()).Add(ResourceStrings.GetString(937216767), (IDocumentObject) structureTreeRoot);
      }
      return actions;
    }

    public PdfAction BeforeSaving
    {
      get => this._beforeSaving;
      set
      {
        this._beforeSaving = value;
        this.Add(ResourceStrings.GetString(936564906), value);
      }
    }

    public PdfAction BeforeClosing
    {
      get => this._beforeClosing;
      set
      {
        this._beforeClosing = value;
        this.Add(ResourceStrings.GetString(937216731), value);
      }
    }

    public PdfAction AfterSaving
    {
      get => this._afterSaving;
      set
      {
        this._afterSaving = value;
        this.Add(ResourceStrings.GetString(937216722), value);
      }
    }

    public PdfAction BeforePrinting
    {
      get => this._beforePrint;
      set
      {
        this._beforePrint = value;
        this.Add(ResourceStrings.GetString(937216745), value);
      }
    }

    public PdfAction AfterPrinting
    {
      get => this._afterPrint;
      set
      {
        this._afterPrint = value;
        this.Add(ResourceStrings.GetString(937216736), value);
      }
    }

    /// <summary>
    /// Setting a property to null deletes its key from the document instead of storing an empty
    /// action.
    /// </summary>
    private void Add(string key, PdfAction act)
    {
      if (act == null)
        this.GetAAActionCollection().Remove(key);
      else
        this.GetAAActionCollection().Set(key, (IDocumentObject) act.GetEngineObject());
    }
  }
}
