namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents a collection of actions to trigger on Document level.
    /// </summary>
    public sealed class DocumentActionCollection
    {
        private PdfAction beforeSaving;

        private PdfAction beforeClosing;

        private PdfAction afterSaving;

        private PdfAction beforePrinting;

        private PdfAction afterPrinting;

        internal IDocumentWriter2 internalDocument;

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentActionCollection"/> class.
        /// </summary>
        /// <param name="document">Owner document.</param>
        public DocumentActionCollection(Document document)
        {
            // Cached actions are read only when the owning dictionary already has the actions
            // entry. Entries that are not dictionaries reach hbxh as null through the "as" cast.
            if (document.hcwg.GetPages().GetOwner2().Contains(StringTable.bcuv(516267572)))
            {
                INamedNodeCollection actions = document.hcwg.GetPages().GetOwner2()[StringTable.bcuv(516267572)].GetOwner2();

                beforeSaving = PdfAction.hbxh(actions[StringTable.bcuv(516368617)] as INamedNodeCollection);
                beforeClosing = PdfAction.hbxh(actions[StringTable.bcuv(516503127)] as INamedNodeCollection);
                afterSaving = PdfAction.hbxh(actions[StringTable.bcuv(516503134)] as INamedNodeCollection);
                beforePrinting = PdfAction.hbxh(actions[StringTable.bcuv(516503205)] as INamedNodeCollection);
                afterPrinting = PdfAction.hbxh(actions[StringTable.bcuv(516503212)] as INamedNodeCollection);
            }

            // This is set even when there are no actions, so that a setter can create the
            // dictionary later.
            internalDocument = document.hcwg;
        }

        /// <summary>
        /// The actions dictionary is created and attached on first use, so later calls find the
        /// same instance. A structure node is also added under a fixed key when that key is
        /// missing.
        /// </summary>
        private INamedNodeCollection GetActions()
        {
            INamedNodeCollection actions = StreamCopier.ecdn(internalDocument.GetPages().GetOwner2(), StringTable.bcuv(516267572));
            if (actions == null)
            {
                actions = new ExtGStateDictionary((INodeBase)internalDocument.GetPages());

                internalDocument.GetPages().GetOwner2().Set(StringTable.bcuv(516267572), (IDocumentNode)actions);
            }

            if (!((INamedNodeCollection)internalDocument.GetPages().__n69ece97396bf42b2e2094e1d()).Contains(StringTable.bcuv(516503219)))
            {
                IStructureNode structure = FontLoader.aprs(internalDocument.GetPages());
                ((INamedNodeCollection)internalDocument.GetPages().__n69ece97396bf42b2e2094e1d()).Put(StringTable.bcuv(516503219), (IDocumentNode)structure);
            }

            return actions;
        }

        /// <summary>
        /// Gets or sets the action to execute before the file is saved.
        /// </summary>
        /// <value>The saving action.</value>
        public PdfAction BeforeSaving
        {
            get
            {
                return beforeSaving;
            }
            set
            {
                // The cached field is updated first. The getter returns this cached object and
                // never re-reads the document.
                beforeSaving = value;

                SetAction(StringTable.bcuv(516368617), value);
            }
        }

        /// <summary>
        /// Gets or sets the action to execute before closing the document.
        /// </summary>
        /// <value>The closing action.</value>
        public PdfAction BeforeClosing
        {
            get
            {
                return beforeClosing;
            }
            set
            {
                beforeClosing = value;

                SetAction(StringTable.bcuv(516503127), value);
            }
        }

        /// <summary>
        /// Gets or sets the action to execute after the file is saved.
        /// </summary>
        /// <value>The saving action.</value>
        public PdfAction AfterSaving
        {
            get
            {
                return afterSaving;
            }
            set
            {
                afterSaving = value;

                SetAction(StringTable.bcuv(516503134), value);
            }
        }

        /// <summary>
        /// Gets or sets the action to execute before document is printed.
        /// </summary>
        /// <value>The document printing action.</value>
        public PdfAction BeforePrinting
        {
            get
            {
                return beforePrinting;
            }
            set
            {
                beforePrinting = value;

                SetAction(StringTable.bcuv(516503205), value);
            }
        }

        /// <summary>
        /// Gets or sets the action to execute after document is printed.
        /// </summary>
        /// <value>The document printing action.</value>
        public PdfAction AfterPrinting
        {
            get
            {
                return afterPrinting;
            }
            set
            {
                afterPrinting = value;

                SetAction(StringTable.bcuv(516503212), value);
            }
        }

        /// <summary>
        /// Null removes the entry rather than storing a null. Removal also goes through GetActions,
        /// so it can create an empty actions dictionary.
        /// </summary>
        private void SetAction(string name, PdfAction action)
        {
            if (action == null)
            {
                GetActions().__n686f5e18fc2a85a7c781adfd(name);
                return;
            }

            GetActions().Set(name, (IDocumentNode)action.hbxd());
        }
    }
}
