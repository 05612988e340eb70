/*
 * Keeps five document-level actions, read once at construction from a dictionary held under the
 * catalog's canvas and written back through one helper. The constructor fills the cached fields
 * only when that entry exists, then stores the engine document for later writes. Each property
 * setter updates its field first and then calls SetActionValue, which gets or creates the
 * dictionary through GetActionsDictionary and then removes or stores the entry. Getters return
 * only the cached fields, so changes made to the dictionary by other code are not reflected here.
 */
using System;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Document action collection
    /// </summary>
    public sealed class DocumentActionCollection
    {
        private PdfAction before_saving_action;
        private PdfAction before_closing_action;
        private PdfAction after_saving_action;
        private PdfAction before_printing_action;
        private PdfAction after_printing_action;

        /// <summary>
        /// Assigned in the constructor whether or not the actions entry exists, because every later
        /// write goes through it.
        /// </summary>
        internal IPdfDocument pdfCatalog;

        /// <summary>
        /// Construct a collection
        /// </summary>
        /// <param name="document">Document</param>
        public DocumentActionCollection(Document document)
        {
            // When this key is absent, all five fields stay null and the dictionary is only
            // created on the first set.
            if (document.EngineDocument.GetInfo().GetCanvas().ContainsKey(StringTable.GetString(-293480302)))
            {
                PdfDictionary dA = document.EngineDocument.GetInfo().GetCanvas()[StringTable.GetString(-293480302)].GetCanvas();

                // Each entry is cast with as, so a value that is not a PdfDictionary reaches
                // FromDictionary as null.
                before_saving_action = PdfAction.FromDictionary(dA[StringTable.GetString(-293374578)] as PdfDictionary);
                before_closing_action = PdfAction.FromDictionary(dA[StringTable.GetString(-292718026)] as PdfDictionary);
                after_saving_action = PdfAction.FromDictionary(dA[StringTable.GetString(-292718001)] as PdfDictionary);
                before_printing_action = PdfAction.FromDictionary(dA[StringTable.GetString(-292718016)] as PdfDictionary);
                after_printing_action = PdfAction.FromDictionary(dA[StringTable.GetString(-292717991)] as PdfDictionary);

            }
            pdfCatalog = document.EngineDocument;
        }
        private PdfDictionary GetActionsDictionary()
        {
            // Looked up again on every call; when missing, a new dictionary is created and
            // attached to the catalog, so later calls find that same object.
            PdfDictionary r = StreamUtility.GetDictionary(pdfCatalog.GetInfo().GetCanvas(), StringTable.GetString(-293480302));
            if (r == null)
            {
                r = new PdfDictionary2(pdfCatalog.GetInfo());
                pdfCatalog.GetInfo().GetCanvas().AddItem(StringTable.GetString(-293480302), r);
            }

            // Also makes sure the trailer holds this key, adding a freshly created object only
            // when it is missing; this runs on every set, including removals.
            if (!((PdfDictionary)pdfCatalog.GetInfo().GetTrailerObject()).ContainsKey(StringTable.GetString(-292717998)))
            {
                INodeElement dsc = PdfObjectFactory.CreateObject(pdfCatalog.GetInfo());
                ((PdfDictionary)pdfCatalog.GetInfo().GetTrailerObject()).Add(StringTable.GetString(-292717998), dsc);
            }

            return r;
        }

        /// <summary>
        /// Action for saving.
        /// </summary>
        /// <value>The before saving action.</value>
        public PdfAction BeforeSaving
        {
            get { return before_saving_action; }
            set
            {
                before_saving_action = value;
                SetActionValue(StringTable.GetString(-293374578), value);
            }
        }

        /// <summary>
        /// Before closing
        /// </summary>
        public PdfAction BeforeClosing
        {
            get { return before_closing_action; }
            set
            {
                before_closing_action = value;
                SetActionValue(StringTable.GetString(-292718026), value);
            }
        }

        /// <summary>
        /// After saving
        /// </summary>
        public PdfAction AfterSaving
        {
            get { return after_saving_action; }
            set
            {
                after_saving_action = value;
                SetActionValue(StringTable.GetString(-292718001), value);
            }
        }

        /// <summary>
        /// Before Printing
        /// </summary>
        public PdfAction BeforePrinting
        {
            get { return before_printing_action; }
            set
            {
                before_printing_action = value;
                SetActionValue(StringTable.GetString(-292718016), value);
            }
        }

        /// <summary>
        /// After printing
        /// </summary>
        public PdfAction AfterPrinting
        {
            get { return after_printing_action; }
            set
            {
                after_printing_action = value;
                SetActionValue(StringTable.GetString(-292717991), value);
            }
        }

        /// <summary>
        /// A null action removes the key rather than storing a null entry; otherwise the action's
        /// engine object is stored under the name.
        /// </summary>
        private void SetActionValue(string name, PdfAction value)
        {
            if (value == null)
            {
                GetActionsDictionary().Remove(name);
                return;
            }
            GetActionsDictionary().AddItem(name, value.GetEngineObject());
        }
    }
}
