namespace DraneZo.Annotations
{
	/// <summary>
	/// Document actions.
	/// </summary>
	public sealed class DocumentActionCollection
	{
		private PdfAction beforeSaving;
		private PdfAction beforeClosing;
		private PdfAction afterSaving;
		private PdfAction beforePrinting;
		private PdfAction afterPrinting;
		internal IPdfSecureDocument documentCatalog;

		/// <summary>
		/// Initializes a new instance of the <see cref="DocumentActionCollection"/> class.
		/// </summary>
		/// <param name="document">The document.</param>
		public DocumentActionCollection(Document document)
		{
			// Actions are read only when the catalog holds the actions entry; otherwise all five
			// stay null until set.
			if (document.EngineDocument.GetRootNode().GetCollection().ContainsKey(StringTable2.GetString2(-1499922863)))
			{
				IObjectDictionary actions = document.EngineDocument.GetRootNode().GetCollection()[StringTable2.GetString2(-1499922863)].GetCollection();
                // Each entry is cast with as, so an entry that is missing or is not a dictionary
                // is passed on as null.
                this.beforeSaving = PdfAction.FromDictionary(actions[StringTable2.GetString2(-1499838509)] as IObjectDictionary);
				this.beforeClosing = PdfAction.FromDictionary(actions[StringTable2.GetString2(-1500236107)] as IObjectDictionary);
                this.afterSaving = PdfAction.FromDictionary(actions[StringTable2.GetString2(-1500236116)] as IObjectDictionary);
				this.beforePrinting = PdfAction.FromDictionary(actions[StringTable2.GetString2(-1500236121)] as IObjectDictionary);
                this.afterPrinting = PdfAction.FromDictionary(actions[StringTable2.GetString2(-1500236194)] as IObjectDictionary);
			}
			this.documentCatalog = document.EngineDocument;
		}

		/// <summary>
		/// Creates the actions dictionary on demand and attaches it to the catalog, so the first
		/// setter call adds it. It also adds a newly created identifier to the trailer when the
		/// trailer has none.
		/// </summary>
		private IObjectDictionary GetActionsDictionary()
		{
			IObjectDictionary actions = DoubleComparer.GetDictionary(this.documentCatalog.GetRootNode().GetCollection(), StringTable2.GetString2(-1499922863));
			if (actions == null)
			{
				actions = new PdfDictionaryObject((IDocumentNode)this.documentCatalog.GetRootNode());
				this.documentCatalog.GetRootNode().GetCollection().SetValue(StringTable2.GetString2(-1499922863), (IDocumentNode2)actions);
			}
			if (!((IObjectDictionary)this.documentCatalog.GetRootNode().GetTrailer()).ContainsKey(StringTable2.GetString2(-1500236215)))
			{
				IGroupNode2 id = PdfObjectFactory.CreateId(this.documentCatalog.GetRootNode());
				((IObjectDictionary)this.documentCatalog.GetRootNode().GetTrailer()).Add(StringTable2.GetString2(-1500236215), (IDocumentNode2)id);
			}
			return actions;
		}

		/// <summary>
		/// Gets or sets the before saving action.
		/// </summary>
		/// <value>The before saving action.</value>
		public PdfAction BeforeSaving
		{
			get
			{
				return this.beforeSaving;
			}
			set
			{
				this.beforeSaving = value;
				this.SetAction(StringTable2.GetString2(-1499838509), value);
			}
		}

		/// <summary>
		/// Gets or sets the before closing action.
		/// </summary>
		/// <value>The before closing action.</value>
		public PdfAction BeforeClosing
		{
			get
			{
				return this.beforeClosing;
			}
			set
			{
				this.beforeClosing = value;
				this.SetAction(StringTable2.GetString2(-1500236107), value);
			}
		}

		/// <summary>
		/// Gets or sets the after saving action.
		/// </summary>
		/// <value>The after saving action.</value>
		public PdfAction AfterSaving
		{
			get
			{
				return this.afterSaving;
			}
			set
			{
				this.afterSaving = value;
				this.SetAction(StringTable2.GetString2(-1500236116), value);
			}
		}

		/// <summary>
		/// Gets or sets the before printing action.
		/// </summary>
		/// <value>The before printing action.</value>
		public PdfAction BeforePrinting
		{
			get
			{
				return this.beforePrinting;
			}
			set
			{
				this.beforePrinting = value;
				this.SetAction(StringTable2.GetString2(-1500236121), value);
			}
		}

		/// <summary>
		/// Gets or sets the after printing action.
		/// </summary>
		/// <value>The after printing action.</value>
		public PdfAction AfterPrinting
		{
			get
			{
				return this.afterPrinting;
			}
			set
			{
				this.afterPrinting = value;
				this.SetAction(StringTable2.GetString2(-1500236194), value);
			}
		}

		/// <summary>
		/// A null action removes the entry instead of storing an empty one. The caller updates its
		/// cached field before this runs.
		/// </summary>
		private void SetAction(string name, PdfAction action)
		{
			if (action == null)
			{
				this.GetActionsDictionary().Remove(name);
			}
			else
			{
				this.GetActionsDictionary().SetValue(name, (IDocumentNode2)action.ToDictionary());
			}
		}
	}
}
