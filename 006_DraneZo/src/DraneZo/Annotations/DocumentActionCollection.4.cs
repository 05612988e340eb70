/*
 * Maps the document's additional-actions dictionary (AA, held in the dictionary returned by
 * Outline()) to five typed properties, one per key: DocPageWillSave, WillClose, DidSave, WillPrint
 * and DidPrint. The constructor reads any existing actions once into private fields. After that,
 * each property setter updates its field and writes straight through RegisterAction, so the
 * underlying dictionary stays in step with what the getters return.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents collection of PdfActions for document.
    /// </summary>
    public sealed class DocumentActionCollection
    {
        private PdfAction beforeSavingAction;
        private PdfAction beforeClosingAction;
        private PdfAction afterSavingAction;
        private PdfAction beforePrintingAction;
        private PdfAction afterPrintingAction;
        /// <summary>
        /// The document the actions are written back to. It is assigned only after the existing
        /// actions are read, so the constructor itself goes through document.PdfDocument.
        /// </summary>
        internal IPdfDocument catalog;

        public DocumentActionCollection(Document document)
        {
            // When there is no AA entry, all five fields stay null and the getters return null
            // until a setter runs.
            if (document.PdfDocument.Outline().ToDictionary().ContainsKey("AA"))
            {
                INameValueMap root = document.PdfDocument.Outline().ToDictionary()["AA"].ToDictionary();
                beforeSavingAction = PdfAction.CreateFromDict(root["DocPageWillSave"] as INameValueMap);
                beforeClosingAction = PdfAction.CreateFromDict(root["WillClose"] as INameValueMap);
                afterSavingAction = PdfAction.CreateFromDict(root["DidSave"] as INameValueMap);
                beforePrintingAction = PdfAction.CreateFromDict(root["WillPrint"] as INameValueMap);
                afterPrintingAction = PdfAction.CreateFromDict(root["DidPrint"] as INameValueMap);
            }
            this.catalog = document.PdfDocument;
        }

        /// <summary>
        /// Returns the AA dictionary, creating and attaching an empty one when it is missing.
        /// Because both RegisterAction branches call it, removing an action from a document that
        /// has no AA still leaves an empty AA behind.
        /// </summary>
        private INameValueMap prepareAaDictionary()
        {
            INameValueMap additionalActions = StreamUtil.GetDictionaryOrNull(catalog.Outline().ToDictionary(), "AA");
            
            if (additionalActions == null)
            {
                additionalActions = new ActionDictionary((IDocumentContext)catalog.Outline());
                catalog.Outline().ToDictionary().Set("AA", additionalActions);
            }

            // This check runs on every registration, but the Version entry is added only the first
            // time, while it is absent from the catalog's direct object.
            if(!((INameValueMap)catalog.Outline().GetDirectObject()).ContainsKey("Version"))
            {
                NamedActionTree destString = FontFactory.CreateNamedActionTree(catalog.Outline());
                ((INameValueMap)catalog.Outline().GetDirectObject()).Add("Version", destString);
            }

            return additionalActions;
        }

        /// <summary>
        /// Property action comand before saving of the document.
        /// </summary>
        public PdfAction BeforeSaving
        {
            get
            {
                return this.beforeSavingAction;
            }
            set
            {
                this.beforeSavingAction = value;
                RegisterAction("DocPageWillSave", value);
            }
        }

        /// <summary>
        /// Property action comand before closing of the document.
        /// </summary>
        public PdfAction BeforeClosing
        {
            get
            {
                return this.beforeClosingAction;
            }
            set
            {
                this.beforeClosingAction = value;
                RegisterAction("WillClose", value);
            }
        }

        /// <summary>
        /// Property action comand after saving of the document.
        /// </summary>
        public PdfAction AfterSaving
        {
            get
            {
                return this.afterSavingAction;
            }
            set
            {
                this.afterSavingAction = value;
                RegisterAction("DidSave", value);
            }
        }

        /// <summary>
        /// Property action comand before printing the document.
        /// </summary>
        public PdfAction BeforePrinting
        {
            get
            {
                return this.beforePrintingAction;
            }
            set
            {
                this.beforePrintingAction = value;
                RegisterAction("WillPrint", value);
            }
        }

        /// <summary>
        /// Property action comand after printing the document.
        /// </summary>
        public PdfAction AfterPrinting
        {
            get
            {
                return this.afterPrintingAction;
            }
            set
            {
                this.afterPrintingAction = value;
                RegisterAction("DidPrint", value);
            }
        }

        /// <summary>
        /// Null clears the key from AA. Any other action is stored as the object returned by
        /// RegisterAction on it. For example, setting AfterPrinting to null removes DidPrint.
        /// </summary>
        private void RegisterAction(string key , PdfAction action)
        {
            if (action == null)
            {
                prepareAaDictionary().Remove(key);
            }
            else
            {
                prepareAaDictionary().Set(key, action.RegisterAnnotation());
            }
        }
    }
}
