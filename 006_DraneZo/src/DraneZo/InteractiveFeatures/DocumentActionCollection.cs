using PdfConversion;
using DorroNix;
using PdfModel;
using PdfScripting;
using SectionStreams;

namespace DraneZo.InteractiveFeatures
{
    /// <summary>
    /// Provides a collection of document's actions.
    /// </summary>
    public sealed class DocumentActionCollection
    {
        internal IPdfDocumentHost m_doc;

        /// <summary>
        /// Returns the catalog's additional-actions dictionary, creating and attaching an empty one
        /// on first use so each setter has a place to write its entry.
        /// </summary>
        private IPdfDictionary AnnotationActions()
        {
            IPdfDictionary means = PdfDictionaryHelper.GetDictionary(m_doc.GetContext().GetCatalog(), "AA");
            if (means == null)
            {
                means = new PdfDictionary(m_doc.GetContext());
                m_doc.GetContext().GetCatalog().Update("AA", means);
            }
            // Every setter passes through here, so the JavaScript name tree is created before any
            // action is stored, even when the action is not JavaScript.
            if (!(m_doc.GetContext().GetNames().ContainsKey("JavaScript")))
            {
                IPdfJavaScript names = PdfObjectFactory.CreateJavaScriptNameTree(m_doc.GetContext());
                m_doc.GetContext().GetNames().Add("JavaScript", names);
            }
            return means;
        }

        PdfAction _beforeSaving;
        /// <summary>
        /// Gets or sets the action to be performed before saving the document.
        /// </summary>
        public PdfAction BeforeSaving 
        { get { return _beforeSaving; }
            // Assigning null removes the entry from the catalog's additional-actions dictionary.
            set { _beforeSaving = value; if (value == null) AnnotationActions().Remove("WS"); else AnnotationActions().Update("WS", _beforeSaving.GetDictionary()); } 
        }

        PdfAction _beforeClosing;
        /// <summary>
        /// Gets or sets the action to be performed before closing the document.
        /// </summary>
        public PdfAction BeforeClosing
        {
            get { return _beforeClosing; }
            set { _beforeClosing = value; 
            if (value == null) AnnotationActions().Remove("WC"); else AnnotationActions().Update("WC", _beforeClosing.GetDictionary()); 
            }
        }

        PdfAction _afterSaving;
        /// <summary>
        /// Gets or sets the action to be performed after saving the document.
        /// </summary>
        public PdfAction AfterSaving
        {
            get { return _afterSaving; }
            set { _afterSaving = value;
            if (value == null) AnnotationActions().Remove("DS"); else AnnotationActions().Update("DS", _afterSaving.GetDictionary()); 
            }
        }

        PdfAction _beforePrinting;
        /// <summary>
        /// Gets or sets the action to be performed before printing the document.
        /// </summary>
        public PdfAction BeforePrinting
        {
            get { return _beforePrinting; }
            set { _beforePrinting = value;
            if (value == null) AnnotationActions().Remove("WP"); else AnnotationActions().Update("WP", _beforePrinting.GetDictionary()); 
            }
        }

        PdfAction _afterPrinting;
        /// <summary>
        /// Gets or sets the action to be performed after printing the document.
        /// </summary>
        public PdfAction AfterPrinting
        {
            get { return _afterPrinting; }
            set { _afterPrinting = value;
            if (value == null) AnnotationActions().Remove("DP"); else AnnotationActions().Update("DP", _afterPrinting.GetDictionary()); 
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentActionCollection"/> class.
        /// </summary>
        /// <param name="document">Document whose actions are handled.</param>
        public DocumentActionCollection(Document document)
        {
            // The fields start as null and stay null when the catalog has no additional-actions
            // dictionary; the catalog is only touched once a setter runs.
            if (document.docImpl.GetContext().GetCatalog().ContainsKey("AA"))
            {
                IPdfDictionary da = document.docImpl.GetContext().GetCatalog()["AA"] as IPdfDictionary;
                // Each key that is missing from the dictionary is handed on as null, so what the
                // getters return for an absent event depends on how GetAction treats a null
                // dictionary.
                _beforeSaving = PdfAction.GetAction(da["WS"] as IPdfDictionary);
                _beforeClosing = PdfAction.GetAction(da["WC"] as IPdfDictionary);
                _afterSaving = PdfAction.GetAction(da["DS"] as IPdfDictionary);
                _beforePrinting = PdfAction.GetAction(da["WP"] as IPdfDictionary);
                _afterPrinting = PdfAction.GetAction(da["DP"] as IPdfDictionary);
            }

            // Assigned last, so reading existing actions above does not depend on this field.
            m_doc = document.docImpl;
        }
    }
}
