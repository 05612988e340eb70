using System;
using System.Collections.Generic;
using System.Linq;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Class defines document level actions
    /// </summary>
    public sealed class DocumentActionCollection
    {
        private PdfAction beforeSaving;

        private PdfAction beforeClosing;

        private PdfAction afterSaving;

        private PdfAction beforePrinting;

        private PdfAction afterPrinting;

        /// <summary>
        /// Document.
        /// </summary>
        internal CoreDocument document;

        /// <summary>
        /// Initializes a new instance of the DocumentActionCollection class.
        /// </summary>
        public DocumentActionCollection(Document document)
        {
            // Actions are read only when the catalog already has the entry. Otherwise all five
            // start as null.
            if (document.coreDocument.GetCatalog().AsDictionary().Contains(StringTable5.Lookup(-845015808)))
            {
                var names = document.coreDocument.GetCatalog().AsDictionary()[StringTable5.Lookup(-845015808)].AsDictionary();
                // A value that is not a dictionary reaches FromDictionary as null.
                beforeSaving = PdfAction.FromDictionary(names[StringTable5.Lookup(-845108027)] as INamedNodeCollection);
                beforeClosing = PdfAction.FromDictionary(names[StringTable5.Lookup(-844185994)] as INamedNodeCollection);
                afterSaving = PdfAction.FromDictionary(names[StringTable5.Lookup(-844185987)] as INamedNodeCollection);
                beforePrinting = PdfAction.FromDictionary(names[StringTable5.Lookup(-844186108)] as INamedNodeCollection);
                afterPrinting = PdfAction.FromDictionary(names[StringTable5.Lookup(-844186101)] as INamedNodeCollection);
            }
            this.document = document.coreDocument;
        }

        /// <summary>
        /// Returns the actions dictionary. On first use it creates that dictionary and attaches it
        /// to the catalog, so later writes never land in a detached dictionary.
        /// </summary>
        private INamedNodeCollection GetActionsDictionary()
        {
            var names = document.GetCatalog().AsDictionary();
            INamedNodeCollection value = PdfUtilities.FindChildNode(names, StringTable5.Lookup(-845015808));
            if (value == null)
            {
                value = new PdfDictionary(document.GetCatalog());
                document.GetCatalog().AsDictionary().Set(StringTable5.Lookup(-845015808), (PdfObject)value);
            }
            // The root also gets the second entry when it lacks it. This runs on every call, but
            // it adds the entry only once.
            if (!((INamedNodeCollection)document.GetCatalog().GetRoot()).Contains(StringTable5.Lookup(-844186094)))
            {
                IFieldNode javascript = PdfObjectFactory.CreateNode(document.GetCatalog());
                ((INamedNodeCollection)document.GetCatalog().GetRoot()).Add(StringTable5.Lookup(-844186094), (PdfObject)javascript);
            }
            return value;
        }

        /// <summary>
        /// Gets or sets the javascript operation that should be performed immediately before saving the document.
        /// </summary>
        /// <value>The before saving.</value>
        public PdfAction BeforeSaving
        {
            get
            {
                return beforeSaving;
            }

            set
            {
                // The field is set before SetAction, so the getter returns the new value even if
                // writing to the catalog throws.
                beforeSaving = value;
                SetAction(StringTable5.Lookup(-845108027), value);
            }
        }

        /// <summary>
        /// Gets or sets the javascript operation that should be performed immediately before closing the document.
        /// </summary>
        /// <value>The before closing.</value>
        public PdfAction BeforeClosing
        {
            get
            {
                return beforeClosing;
            }

            set
            {
                beforeClosing = value;
                SetAction(StringTable5.Lookup(-844185994), value);
            }
        }

        /// <summary>
        /// Gets or sets the javascript operation that should be performed immediately after saving the  document. 
        /// </summary>
        /// <value>The after saving.</value>
        public PdfAction AfterSaving
        {
            get
            {
                return afterSaving;
            }

            set
            {
                afterSaving = value;
                SetAction(StringTable5.Lookup(-844185987), value);
            }
        }

        /// <summary>
        /// Gets or sets the javascript operation that should be performed immediately before printing the document.
        /// </summary>
        /// <value>The before printing.</value>
        public PdfAction BeforePrinting
        {
            get
            {
                return beforePrinting;
            }
            set
            {
                beforePrinting = value;
                SetAction(StringTable5.Lookup(-844186108), value);
            }
        }

        /// <summary>
        /// Gets or sets the javascript operation that should be performed immediately after printing the document. 
        /// </summary>
        /// <value>The after printing.</value>
        public PdfAction AfterPrinting
        {
            get
            {
                return afterPrinting;
            }
            set
            {
                afterPrinting = value;
                SetAction(StringTable5.Lookup(-844186101), value);
            }
        }

        /// <summary>
        /// A null action removes the key and writes no empty entry. Both paths may create the
        /// actions dictionary in the catalog.
        /// </summary>
        private void SetAction(string key, PdfAction actions)
        {
            if (actions == null)
            {
                GetActionsDictionary().Remove(key);
                return;
            }
            GetActionsDictionary().Set(key, actions.ToPdfObject());
        }
    }
}
