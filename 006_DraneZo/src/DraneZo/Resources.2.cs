/*
 * Wraps a resource dictionary of a page, form, XForm or form field in a Resources object. The
 * object builds collections of forms, images and fonts on first use and reads graphics states,
 * color spaces and sharing state from the dictionary. The static factory methods keep one
 * Resources per indirect reference by looking it up in the owning Document first and registering
 * new instances there. RgbToDeviceGrayConversionStrategy walks a page's Resources and then its
 * nested forms, rewriting image streams. It keeps static visited lists so each image and child
 * form is handled only once per document.
 */
namespace DraneZo
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using DraneZo.Text;
    using DraneZo.Engine.IO.ConvertStrategies.ConvertHelpers;

    /// <summary>
    /// Represents a PDF resource.
    /// </summary>
    /// <example>
    /// The following code shows how you can get a page's resources.
    /// <code>
    /// Document document = new Document();
    /// Page page = document.Pages.Add();
    /// Resources resources = page.Resources;
    /// </code>
    /// </example>
    public sealed class Resources : ResourceBase
    {
        #region Fields

        /// <summary>
        /// IsSharedAcrossPages and SetShared store these two values in referenceCounter; zero marks
        /// the not-yet-computed state, so neither constant may be zero.
        /// </summary>
        private const int SHARED_ACROSS_PAGES = 1;

        private const int NOT_SHARED_ACROSS_PAGES = -1;

        /// <summary>
        /// Built by the Images getter on first read and dropped by ResetImages; written only under
        /// lockImagesObject.
        /// </summary>
        private XImageCollection images;

        private FontCollection fonts;

        private XFormCollection forms;

        /// <summary>
        /// Volatile so the unlocked check in Forms sees a write made inside the lock by another
        /// thread; ResetForms clears it without taking the lock.
        /// </summary>
        private volatile bool formsInitialized;

        private volatile bool imagesInitialized;

        /// <summary>
        /// Read and set by Fonts only under lockFontsObject; GetFonts and ResetFonts clear it
        /// without the lock, which makes the next Fonts read rebuild the collection.
        /// </summary>
        private bool fontsInitialized;
        /// <summary>
        /// One lock per collection, so building forms does not block a reader of images or fonts.
        /// </summary>
        private object lockFormsObject = new object();
        private object lockImagesObject = new object();
        private object lockFontsObject = new object();

        /// <summary>
        /// Cached sharing state: 0 when unknown, 1 when shared by several pages, -1 otherwise.
        /// </summary>
        private int referenceCounter = 0;

        /// <summary>
        /// Private reference to the document.
        /// </summary>
        private Document document;

        /// <summary>
        /// Indirect reference to the resource object.
        /// </summary>
        private IndirectReference pdfIndirectRef;

        /// <summary>
        /// Never null after construction: when no dictionary is passed, the constructor creates an
        /// empty one owned by the document object.
        /// </summary>
        internal PdfDictionary resourceDictionary;

        /// <summary>
        /// Assigned only when the constructor receives a dictionary; it stays null otherwise, and
        /// Fonts and GetExtGStates read through it.
        /// </summary>
        internal ResourceContext resourceContext;

        /// <summary>
        /// Content operators of the owning page, form or field, set by the factory methods right
        /// after construction.
        /// </summary>
        internal OperatorCollection operators;
        #endregion

        #region Properties

        /// <summary>
        /// Gets a collection of PDF content forms resources, which is a self-contained description of any sequence of graphics objects.
        /// </summary>
        /// <example>
        /// This example shows how to get the total number of forms in a document resource.
        /// <code>
        /// Document doc = new Document();
        /// Page page = doc.Pages.Add();
        /// Console.WriteLine(page.Resources.Forms.Count);
        /// </code>
        /// </example>
        public XFormCollection Forms
        {
            // Double-checked initialisation: the unlocked flag test keeps the common path
            // lock-free, and the same test inside the lock stops two threads from both building
            // the collection.
            get
            {
                if (!this.formsInitialized)
                {
                    // The flag is set inside the lock once the collection is built, so the block
                    // below runs until then and again after ResetForms clears it. Later calls return whatever the field holds.
                    lock (this.lockFormsObject)
                    {
                        if (this.formsInitialized) return this.forms;
                        // A missing entry is added as an empty owned dictionary first, so the
                        // collection always has a dictionary to wrap. Reading Forms can therefore
                        // change the resource dictionary.
                        if (!this.GetDictionary().ContainsKey(StringLookup.GetString(391179508)))
                        {
                            this.GetDictionary().Add(StringLookup.GetString(391179508), (PdfObject)new OwnedDictionary((IObjectOwner)this.GetDictionary()));
                        }

                        if (this.GetDictionary().ContainsKey(StringLookup.GetString(391179508)))
                        {
                            // Forms and Images both read this same key of the resource dictionary,
                            // and each wraps the result in its own collection.
                            PdfDictionary xObjects = this.GetDictionary()[StringLookup.GetString(391179508)].GetClassList();
                            this.forms = new XFormCollection(this, xObjects);
                            this.formsInitialized = true;
                        }                        
                    }
                }

                return this.forms;
            }
        }

        /// <summary>
        /// Gets a collection of images resources.
        /// </summary>
        /// <example>
        /// This example shows how to get the total numbers of images in a document resource.
        /// <code>
        /// Document doc = new Document();
        /// Page page = doc.Pages.Add();
        /// Console.WriteLine(page.Resources.Images.Count);
        /// </code>
        /// </example>
        public XImageCollection Images
        {
            // Same double-checked pattern as Forms, with its own lock and flag; ResetImages clears
            // the flag so the block runs again.
            get
            {
                if (!this.imagesInitialized)
                {
                    lock (this.lockImagesObject)
                    {
                        if (this.imagesInitialized) return this.images;
                        // As in Forms, the entry is created when missing, so reading Images can
                        // add an empty entry to the dictionary.
                        if (!this.GetDictionary().ContainsKey(StringLookup.GetString(391179508)))
                        {
                            this.GetDictionary().Add(StringLookup.GetString(391179508), (PdfObject)new OwnedDictionary((IObjectOwner)this.GetDictionary()));
                        }

                        if (this.GetDictionary().ContainsKey(StringLookup.GetString(391179508)))
                        {
                            PdfDictionary xObjects = this.GetDictionary()[StringLookup.GetString(391179508)].GetClassList();
                            this.images = new XImageCollection(this, xObjects);
                            this.imagesInitialized = true;
                        }                        
                    }
                }

                return this.images;
            }
        }

        /// <summary>
        /// When the entry is absent and CreateIfAbsent is true, an empty entry is added and the
        /// cache flag cleared before delegating to Fonts. When the flag is false, Fonts decides by
        /// itself whether anything is created.
        /// </summary>
        public FontCollection GetFonts(bool CreateIfAbsent)
        {
            if (!this.GetDictionary().ContainsKey(StringLookup.GetString(391535413)))
            {
                if (CreateIfAbsent)
                {
                    OwnedDictionary fntDict = new OwnedDictionary((IObjectOwner)this.GetDictionary());
                    this.GetDictionary().Add(StringLookup.GetString(391535413), (PdfObject)fntDict);
                    this.fontsInitialized = false; //Force to recreate fonts in Font collection!!!
                }
            }
            return this.Fonts;
        }
        /// <summary>
        /// Gets a collection of document's resource's font information.
        /// </summary>
        /// <example>
        /// This example shows how to get the number of fonts in a document resource.
        /// <code>
        /// Document doc = new Document();
        /// Page page = doc.Pages.Add();
        /// Console.WriteLine(page.Resources.Fonts.Count);
        /// </code>
        /// </example>
        public DraneZo.Text.FontCollection Fonts
        {
            // Unlike Forms and Images, this takes the lock on every read, because fontsInitialized
            // is not volatile. The cached collection is returned only when it exists and the flag
            // is set. Trace with canChangeFonts true and no entry: the first read adds the entry,
            // builds a collection and leaves the flag false. The second read finds the entry,
            // rebuilds and sets the flag, and later reads return that collection.
            get
            {
                lock (this.lockFontsObject)
                {
                    if (null != this.fonts && this.fontsInitialized)
                    {
                        return this.fonts;
                    }
                    // Reads resourceDictionary directly; this is the same field that GetDictionary
                    // returns.
                    if (this.resourceDictionary.ContainsKey(StringLookup.GetString(391535413)))
                    {
                        try
                        {
                            this.fonts = new DraneZo.Text.FontCollection(this.resourceContext);
                            this.fontsInitialized = true;
                        }
                        catch (Exception exc)
                        {
                            // The exception is logged and swallowed, so the getter returns
                            // whatever fonts held before, which is null on a first read.
                            PdfHelpers.LogException(exc);
                        }
                    }
                    else if (canChangeFonts)
                    {
                        OwnedDictionary fntDict = new OwnedDictionary((IObjectOwner)this.GetDictionary());
                        this.GetDictionary().Add(StringLookup.GetString(391535413), (PdfObject)fntDict);
                        this.fonts = new DraneZo.Text.FontCollection(this.resourceContext);
                        this.fontsInitialized = false; //Force to recreate fonts in Font collection!!!
                    }
                    return this.fonts;
                }
            }
        }

        /// <summary>
        /// Gets the graphics state parameter dictionaries with their transparency values.
        /// </summary>
        /// <returns>Graphics states by resource name.</returns>
        public Dictionary<string, Resources.ExtGStateValue> GetExtGStates()
        {
            // Reads the first property of the resource context and builds one ExtGStateValue per
            // entry that resolves to a dictionary. Entries that are null or not dictionaries are
            // skipped. An empty dictionary is returned when the context has no such property.
            Dictionary<string, Resources.ExtGStateValue> result = new Dictionary<string, Resources.ExtGStateValue>();
            PdfDictionary extGStates = this.GetContext().GetFirstProperty();
            if (extGStates == null)
            {
                return result;
            }

            foreach (string name in extGStates.GetKeys())
            {
                PdfObject entry = extGStates[name];
                if (entry != null)
                {
                    PdfDictionary stateDict = entry.GetClassList();
                    if (stateDict != null)
                    {
                        Resources.ExtGStateValue value = new Resources.ExtGStateValue(name);
                        // Only keys that are present override the 1.0 defaults. For example, a
                        // state with just this key set to 0.5 gives StrokeAlpha 0.5 and FillAlpha
                        // 1.0.
                        if (stateDict.ContainsKey(StringLookup.GetString(391215294)))
                        {
                            value.SetStrokeAlpha(stateDict.GetValue(StringLookup.GetString(391215294)).GetDocument().ToDouble());
                        }
                        if (stateDict.ContainsKey(StringLookup.GetString(391585695)))
                        {
                            value.SetFillAlpha(stateDict.GetValue(StringLookup.GetString(391585695)).GetDocument().ToDouble());
                        }
                        result[name] = value;
                    }
                }
            }

            return result;
        }

        #endregion

        #region Constructors - Destructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="d">Source document.</param>
        /// <param name="pdfDictionary">Parent dictionary</param>

        private Resources(Document d, PdfDictionary pdfDictionary)
        {
            // Only the non-null branch sets resourceContext and document, so an instance built
            // without a dictionary has neither.
            this.resourceDictionary = pdfDictionary;

            if (null == pdfDictionary)
            {
                // Here d is dereferenced, so a null dictionary may only be passed together with a
                // non-null document.
                this.resourceDictionary = new OwnedDictionary((IObjectOwner)d.docIns.GetDocumentObject());
            }
            else
            {
                this.resourceContext = ResourceFactory.CreateContext(this.resourceDictionary);
                this.document = d;
            }
        }
        #endregion

        #region Method - internal

		/// <summary>
		/// Returns null for instances constructed without a dictionary.
		/// </summary>
		internal ResourceContext GetContext()
		{
			return this.resourceContext;
		}
        internal PdfDictionary GetDictionary()
        {
            return this.resourceDictionary;
        }

        /// <summary>
        /// Null until one of the factory methods calls SetOperators.
        /// </summary>
        internal OperatorCollection GetOperators()
        {
            return this.operators;
        }

        /// <summary>
        /// Set operator collection for added primitives.
        /// </summary>
        /// <param name="operators">Operators</param>
        /// 
        internal void SetOperators(OperatorCollection operators) 
        {
            this.operators = operators;
        }

        /// <summary>
        /// Removes forms.
        /// </summary>
        internal void ResetForms()
        {
            // The flag is cleared first so that the next Forms read rebuilds, and the old
            // collection is freed before the reference is dropped.
            this.formsInitialized = false;

            if (this.forms != null)
            {
                this.forms.FreeMemory();
                this.forms = null;
            }
        }

        /// <summary>
        /// Removes images.
        /// </summary>
        internal void ResetImages()
        {
            // Unlike ResetForms, the collection is dropped without calling FreeMemory on it.
            this.imagesInitialized = false;
            this.images = null;
        }

        /// <summary>
        /// Removes fonts.
        /// </summary>
        internal void ResetFonts()
        {
            this.fontsInitialized = false;
            this.fonts = null;
        }

        /// <summary>
        /// Drops the cached forms.
        /// </summary>
        internal void ResetFormsCache()
        {
            // Same effect as ResetForms: frees and drops the cached forms collection.
            this.ResetForms();
        }

        internal Document GetDocument()
        {
            return this.document;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Frees the memory.
        /// </summary>
        public void FreeMemory()
        {
            // Checks the flag instead of reading Forms directly, because the Forms getter would
            // otherwise build a collection and add an entry just to free it. The freed collection
            // stays cached; ResetForms is the call that also drops it.
            if (this.formsInitialized == true)
            {
                this.Forms.FreeMemory();
            }
        }
        #endregion

        #region internal static members

        /// <summary>
        /// Gets the page resources.
        /// </summary>
        /// <param name="pdfPage">PDF document page.</param>
        /// <returns>Resource property of the page.</returns>
        internal static Resources FromPage(Page pdfPage)
        {
            // Locking on the document makes the cache lookup and registration below one step, so
            // two pages sharing a reference get the same instance.
            Document document = pdfPage.document;
            lock (document)
            {         
                Resources resources = null;
                
                // FindEntryOwner on the page container returns the object that holds the looked-up
                // entry. The cache key defaults to that owner's node.
                PdfObject resourcesOwner = (pdfPage.pdfPage.GetContainer() as ObjectHost).FindEntryOwner(StringLookup.GetString(391215247));
                IndirectReference pdfReference = resourcesOwner.GetOwnerNode();
                PdfObject innerDictionary = resourcesOwner.GetClassList()[StringLookup.GetString(391215247)];
                // When the entry is itself an indirect object, its own node is the cache key
                // instead, so pages pointing at the same resource object share one Resources.
                if (innerDictionary.IsMultiple())
                {
                    pdfReference = innerDictionary.GetOwnerNode();
                }

                if (null != pdfReference)
                {
                    // Returns the instance registered earlier for this reference, if one exists.
                    resources = pdfPage.document.GetElement(pdfReference);
                    if (null != resources)
                    {
                        return resources;
                    }
                }
                // A new instance takes its operators from the page's content. It is cached and its
                // dictionary is recorded in the page's modification log only when a reference
                // exists.
                resources = new Resources(pdfPage.document, innerDictionary.GetClassList());
                resources.SetOperators(pdfPage.Contents);
                if (null != pdfReference)
                {
                    pdfPage.document.AddElement(pdfReference, resources);
                    (pdfPage.pdfPage.GetModificationLog() as ModificationLog).Record(new ModificationRecord(innerDictionary.GetClassList()));
                }

                return resources;
            }
        }

        /// <summary>
        /// Deletes a resource by removing an entry in the parent resources dictionary.
        /// </summary>
        /// <param name="page">The Page.</param>
        internal static void RemoveResources(Page page)
        {
            // Picks the cache key the same way FromPage does: the entry's own node, else the
            // page's node. It removes that key from the document and then updates the page.
            // Nothing happens when the page dictionary lacks the entry.
            PdfObject pageDict = page.pdfPage;
            
            if (pageDict.GetClassList().ContainsKey(StringLookup.GetString(391215247)))
            {
                PdfObject subResDict = pageDict.GetClassList()[StringLookup.GetString(391215247)];
                IndirectReference reference = subResDict.GetOwnerNode();
                if (null == reference)
                {
                    reference = pageDict.GetOwnerNode();
                }
                if (null != page.document)
                {
                    page.document.RemoveElement(reference);
                }

                page.Update();
            }
        }

        /// <summary>
        /// Thin wrapper over the private constructor for callers outside this class; the result is
        /// not registered in the document.
        /// </summary>
        internal static Resources Create(Document d, ResourceContext dict)
        {
            return new Resources(d, dict);
        }

        /// <summary>
        /// Retrieves resources for a form object.
        /// </summary>
        /// <param name="form">The Form.</param>
        /// <returns>Resources</returns>
        internal static Resources FromForm(DraneZo.Forms.Form form)
        {
            // Reads the looked-up entry from the document's AcroForm. The result is null when
            // there is no AcroForm or no entry. Caching in the document happens only when the
            // entry is an indirect object.
            Resources resources = null;

            PdfObject dict = null;
            if (null != form.document.docIns.GetDocumentObject().GetAcroForm())
            {
                dict = form.document.docIns.GetDocumentObject().GetAcroForm()[StringLookup.GetString(392056262)];
            }
            if (null != dict && dict.IsMultiple())
            {
                resources = form.document.GetElement(
                    dict.GetOwnerNode());
                if (null != resources)
                {
                    return resources;
                }
            }

            if (null != dict)
            {
                resources = new Resources(form.document, dict.GetClassList());
                if (dict.IsMultiple())
                {
                    form.document.AddElement(dict.GetOwnerNode(), resources);
                }
            }

            return resources;
        }

        /// <summary>
        /// Resolves a form's resources, creating the entry through SetupResources when it is
        /// absent. An indirect entry is first looked up in the document cache, and only on a miss
        /// is a new instance built and registered.
        /// </summary>
        internal static Resources FromXForm(XForm form)
        {
            PdfObject pdfResourecesObject = ((PdfDictionary)form.pdfDictionary.GetAttributes())[StringLookup.GetString(391215247)];
            if (null == pdfResourecesObject)
            {
                pdfResourecesObject = SetupResources(form);
            }

            Resources resources;
            if (pdfResourecesObject.IsMultiple() && null != form.document)
            {
                resources = form.document.GetElement(pdfResourecesObject.GetOwnerNode());
                if (null != resources)
                {
                    return resources;
                }
            }

            PdfDictionary pdfResources = pdfResourecesObject.GetClassList();
            // The entry exists but does not resolve to a dictionary. An indirect entry keeps its
            // node, which is reassigned to a freshly set-up dictionary; a direct one is replaced
            // outright. Either way, SetupResources also inserts the new dictionary into the form.
            if (null == pdfResources)
            {
                if (pdfResourecesObject.IsMultiple())
                {
                    pdfResourecesObject.GetOwnerNode().Assign(SetupResources(form));
                }
                else
                {
                    pdfResourecesObject = SetupResources(form);
                }
                pdfResources = pdfResourecesObject.GetClassList();
            }
            resources = new Resources(form.document, pdfResources);
            // The instance takes its operators from the form's content, matching what FromPage
            // does with page content.
            resources.SetOperators(form.Contents);

            if (pdfResourecesObject.IsMultiple() && null != form.document)
            {
                form.document.AddElement(pdfResourecesObject.GetOwnerNode(), resources);
            }

            return resources;
        }

        /// <summary>
        /// Creates a resource dictionary owned by the form's dictionary and stores it under the
        /// form's entry. It gets two empty sub-dictionaries under the keys Images/Forms and Fonts
        /// read, so later collection reads find them in place.
        /// </summary>
        private static PdfObject SetupResources(XForm xform)
        {
            PdfObject pdfResources = new OwnedDictionary((IObjectOwner)xform.pdfDictionary);
            ((PdfDictionary)xform.pdfDictionary.GetAttributes()).Insert(StringLookup.GetString(391215247), pdfResources);

            OwnedDictionary dictImages = new OwnedDictionary((IObjectOwner)xform.pdfDictionary);
            OwnedDictionary dictFonts = new OwnedDictionary((IObjectOwner)xform.pdfDictionary);

            pdfResources.GetClassList().Add(StringLookup.GetString(391179508), (PdfObject)dictImages);
            pdfResources.GetClassList().Add(StringLookup.GetString(391535413), (PdfObject)dictFonts);

            return pdfResources;
        }

        /// <summary>
        /// Deletes the Resources entry from the form.
        /// </summary>
        /// <param name="xform">The XForm.</param>
        internal static void RemoveResources(XForm xform)
        {
            // The cache entry is removed only when the form's entry is indirect and the form has a
            // document; the form's own RemoveResources runs in every case.
            PdfObject subResDict = ((PdfDictionary)xform.pdfDictionary.GetAttributes())[StringLookup.GetString(391215247)];
            if (null != subResDict)
            {
                if (null != subResDict.GetOwnerNode() && null != xform.document)
                {
                    xform.document.RemoveElement(subResDict.GetOwnerNode());
                }
            }

            xform.RemoveResources();
        }

        /// <summary>
        /// Retrieves resource or creates it for appearance object. 
        /// </summary>
        /// <param name="field">The form field.</param>
        /// <returns>Resources</returns>
        internal static Resources FromFormField(FormFieldHost field)
        {
            // The cache key comes from the appearance dictionary's entry, but the new instance
            // wraps field.GetResourceDictionary().
            PdfObject ndDict = field.GetAppearanceDictionary()[StringLookup.GetString(391215247)];

            bool isDictionary = null != ndDict && ndDict.IsMultiple();
            // Caching needs both an indirect entry and a page with a document, so fields without a
            // page always get a fresh, unregistered instance.
            bool isPageDocAssigned = null != field.GetPage() && null != field.GetPage().GetDocument();

            Resources resources;
            if (isDictionary && isPageDocAssigned)
            {
                resources = field.GetPage().GetDocument().GetElement(
                    ndDict.GetOwnerNode());
                if (null != resources)
                {
                    return resources;
                }
            }
            resources = field.GetPage() != null ? new Resources(field.GetPage().GetDocument(), field.GetResourceDictionary()) : new Resources(null, field.GetResourceDictionary());
            resources.SetOperators(field.Contents);

            if (isDictionary && isPageDocAssigned)
            {
                field.GetPage().GetDocument().AddElement(ndDict.GetOwnerNode(), resources);
            }

            return resources;
        }

        #endregion

        #region Save

        /// <summary>
        /// Gets or sets the canChangeFonts.
        /// </summary>
        /// <value>The canChangeFonts.</value>
        internal bool canChangeFonts { get; set; } = false;

        /// <summary>
        /// Computes the sharing state once and caches it in referenceCounter until SetShared
        /// overwrites it; later page changes do not trigger a rescan. Without a reference it
        /// returns false and caches nothing, so a later SetResourceReference still gets a scan.
        /// </summary>
        internal bool IsSharedAcrossPages()
        {
            if (referenceCounter == 0)
            {
                if (GetResourceReference() != null)
                {
                    int count = 0;
                    // Counts pages whose entry's indirect node has this object's number, and stops
                    // at two. Example: pages 1 and 3 point at object 12 and page 2 at object 15;
                    // the count reaches 2 at page 3, so the state becomes shared.
                    foreach (Page page in this.document.Pages)
                    {
                        PdfDictionary innerDictionary = page.pdfPage.GetClassList();
                        if (innerDictionary == null || !innerDictionary.ContainsKey(StringLookup.GetString(391215247)))
                        {
                            continue;
                        }
                        IndirectReference referenceRes = innerDictionary[StringLookup.GetString(391215247)].GetOwnerNode();
                        if (referenceRes == null || referenceRes.GetObjectNumber() != GetResourceReference().GetObjectNumber())
                        {
                            continue;
                        }
                        count++;
                        if (count > 1)
                        {
                            break;
                        }
                    }
                    if (count > 1)
                    {
                        referenceCounter = SHARED_ACROSS_PAGES;
                    }
                    else
                    {
                        referenceCounter = NOT_SHARED_ACROSS_PAGES;
                    }
                }
                else
                {
                    return false;
                }
            }

            return referenceCounter == SHARED_ACROSS_PAGES;
        }

        /// <summary>
        /// Overrides the cached state directly, skipping the page scan.
        /// </summary>
        internal void SetShared(bool hasRef)
        {
            referenceCounter = hasRef ? SHARED_ACROSS_PAGES : NOT_SHARED_ACROSS_PAGES;
        }

        /// <summary>
        /// Builds a temporary Resources with no document that is never registered or cached. dict
        /// must be non-null, since a null dictionary makes the constructor dereference the null
        /// document.
        /// </summary>
        internal static System.Drawing.Image LoadImage(string operators, PdfDictionary dict)
        {
            Resources resources = new Resources(null, dict);
            return PdfHelpers.CreateImage(operators, resources);
        }

        /// <summary>
        /// Gets the reference of the resource object.
        /// </summary>
        /// <value>The reference of the resource object.</value>
        internal IndirectReference GetResourceReference()
        {
            return this.pdfIndirectRef;
        }

        /// <summary>
        /// Sets the reference of the resource object.
        /// </summary>
        /// <value>The reference of the resource object.</value>
        internal void SetResourceReference(IndirectReference pdfObject)
        {
            this.pdfIndirectRef = pdfObject;
        }

        /// <summary>
        /// Adds a new entry dictionary under the given category. The entry stores the category as a
        /// name under a looked-up key. The category dictionary is created and inserted when it is
        /// missing or does not resolve to a dictionary. The final, unique name is written back
        /// through entryName.
        /// </summary>
        internal PdfDictionary AddUniqueEntry(string category, ref string entryName)
        {
            PdfDictionary entryDict = new OwnedDictionary((IObjectOwner)this.GetDictionary());
            entryDict.Add(StringLookup.GetString(391533387), (PdfObject)new NameValue(category));
            PdfDictionary categoryDict = null;
            if (this.GetDictionary().ContainsKey(category))
            {
                categoryDict = this.GetDictionary()[category].GetClassList();
            }
            if (null == categoryDict)
            {
                categoryDict = new OwnedDictionary((IObjectOwner)this.GetDictionary());
                this.GetDictionary().Insert(category, (PdfObject)categoryDict);
            }
            // An empty or null name falls back to the category name itself.
            if (string.IsNullOrEmpty(entryName))
            {
                entryName = category;
            }
            string suffix = string.Empty;
            int index = 0;
            // The suffix always replaces the previous one instead of adding to it. Example: with
            // "GS" and "GS1" taken, "GS" is tried, then "GS1", then "GS2", which is used.
            while (categoryDict.ContainsKey(entryName + suffix))
            {
                ++index;
                suffix = index.ToString();
            }
            entryName = entryName + suffix;

            categoryDict.Insert(entryName, (PdfObject)entryDict);
            return entryDict;
        }

        /// <summary>
        /// Gets a value indicating whether [image used multiple times].
        /// </summary>
        /// <value>
        /// <c>true</c> if [image used multiple times]; otherwise, <c>false</c>.
        /// </value>
        internal bool IsImageReferencedTwice(int objID)
        {
            // Scans every page's nested dictionaries and counts image entries whose indirect
            // object number equals objID. It returns true on the second hit. The same image listed
            // twice under one page also counts. Without a document the result is false.
            if (null == this.document)
            {
                return false;
            }

            int counter = 0;
            foreach (Page pg in document.Pages)
            {
                PdfDictionary pageDict = pg.pdfPage.GetClassList();
                if (null == pageDict || !pageDict.ContainsKey(StringLookup.GetString(391215247)))
                {
                    continue;
                }
                PdfDictionary resDict = pageDict[StringLookup.GetString(391215247)].GetClassList();
                if (null == resDict || !resDict.ContainsKey(StringLookup.GetString(391179508)))
                {
                    continue;
                }
                PdfDictionary xobjDict = resDict[StringLookup.GetString(391179508)].GetClassList();
                if (null == xobjDict)
                {
                    continue;
                }
                foreach (PdfObject xo in xobjDict.GetValues())
                {
                    if (XImage.checkIsImage(xo) && xo.GetOwnerNode().GetObjectNumber() == objID)
                    {
                        counter++;
                        if (counter > 1)
                            return true;
                    }
                }
            }

            return false;
        }

        internal ColorSpaceDescriptor GetColorSpace(string resourceName)
        {
            // Null is returned for an empty name, a missing category entry, or a name not present
            // in it.
            if (string.IsNullOrEmpty(resourceName) || !this.GetDictionary().ContainsKey(StringLookup.GetString(391175328)))
            {
                return null;
            }

            PdfDictionary dictColorSpace =
                this.GetDictionary()[StringLookup.GetString(391175328)].GetClassList();

            if (null == dictColorSpace || !dictColorSpace.ContainsKey(resourceName))
            {
                return null;
            }
            // The descriptor is created from the entry's indirect node rather than its resolved
            // value.
            return ResourceFactory.CreateColorSpace(dictColorSpace[resourceName].GetOwnerNode());
        }

        /// <summary>
        /// A null result means either all three collections are null or an exception was thrown.
        /// Reading Forms and Images adds their entry when missing, so exporting can modify the
        /// dictionary.
        /// </summary>
        internal FieldExportData Export(ExportFieldsOptions options, FieldSerializationResult result)
        {
            FieldExportData resourceXml;
            try
            {
                if (this.Fonts == null && this.Images == null && this.Forms == null) return null;
                resourceXml = new FieldExportData();
                if (this.Fonts != null)
                {
                    resourceXml.Fonts = Fonts.SerializeFonts(options, result);
                }
                if (this.Images != null)
                {
                    resourceXml.Images = this.Images.SerializeImages(options, result);
                }
                if (this.Forms != null)
                {
                    resourceXml.Forms = this.Forms.SerializeForms(options, result);
                }
            }
            catch
            {
                resourceXml = null;
            }

            return resourceXml;
        }

        /// <summary>
        /// Restores images, then forms, then fonts. Each part is optional, and a null input does
        /// nothing. As in Export, the Images and Forms getters create their entry when it is
        /// missing.
        /// </summary>
        internal void Import(FieldExportData resources, FieldWriter transformation, FieldSerializationResult result)
        {
            if (resources == null) return;
            if (resources.Images != null)
            {
                Images.RestoreImages(resources.Images, transformation, result);
            }

            if (resources.Forms != null)
            {
                this.Forms.RestoreForms(resources.Forms, transformation, result);
            }

            if (resources.Fonts != null)
            {
                Fonts.AddFonts(this.GetDictionary(), resources.Fonts, transformation, result);
            }
        }


        #endregion Save

		#region ExtGState
		/// <summary>
		/// ExtGStateValue class.
		/// </summary>
		public class ExtGStateValue
		{
			/// <summary>
			/// Both alphas start at 1.0 and keep that value when GetExtGStates finds no matching
			/// key in the state dictionary.
			/// </summary>
			private string name;
			private double valCA;
			private double val_ca;

			public ExtGStateValue(string name)
			{
				this.name = name;
				this.valCA = 1.0;
				this.val_ca = 1.0;
			}
			public string Name { get { return name; } }
			public double StrokeAlpha { get { return valCA; } }

			internal void SetStrokeAlpha(double value)
			{
				valCA = value;
			}

			public double FillAlpha { get { return val_ca; } }

			internal void SetFillAlpha(double value)
			{
				val_ca = value;
			}
		}
		#endregion ExtGState
	}

    /// <summary>
    /// RGB to Device Gray color space conversion strategy
    /// </summary>
    public class RgbToDeviceGrayConversionStrategy : IColorSpaceConversionStrategy
    {
        /// <summary>
        /// Static, so the state is shared by every instance of the strategy and persists between
        /// Convert calls. The visited lists are cleared only when a page from a different document
        /// arrives. An image shared by two pages of one document is converted only once.
        /// </summary>
        private static Document prevColorSpaceConverterDocComparer = null;
        private static List<int> visitedImageCollection = new List<int>();
        private static List<int> visitedFormsCollection = new List<int>();

        /// <summary>
        /// Converts RGB color spaces of given PDF Page to Device Gray
        /// </summary>
        /// <param name="page">Pdf Page object</param>
        public void Convert(Page page)
        {
            // The null check runs before any static state is touched.
            if (page == null)
            {
                throw new ArgumentNullException(StringLookup.GetString(391810032));
            }

            if (prevColorSpaceConverterDocComparer != null)
            {
                // Documents are compared by reference, so only a different Document object resets
                // the visited lists.
                if (prevColorSpaceConverterDocComparer != page.document)
                {
                    visitedImageCollection.Clear();
                    visitedFormsCollection.Clear();
                }
            }
            prevColorSpaceConverterDocComparer = page.document;
            // Order: images in the page resources, then the nested images reached from the
            // context's third property, then forms recursively. ResourceCleaner processes the page
            // last, after every stream has been rewritten.
            ConvertImageObjInResources(page.Resources);
            ConvertOperatorAttributes(page.Resources.GetContext().GetThirdProperty());
            ConvertFormObjs(page.Resources);

            ResourceCleaner resConvert = new ResourceCleaner();
            resConvert.Process(page);
        }

        
        static void ConvertImageObjInResources(Resources pdfResources)
        {
            ConvertResourcesImageObjs(pdfResources.Images);
        }

        /// <summary>
        /// Keys are copied to an array so the loop works on a snapshot. Entries lacking the
        /// nested resource or XObject dictionaries are skipped.
        /// </summary>
        static void ConvertOperatorAttributes(PdfDictionary resources)
        {
            // Each nested entry is read as an XImage, and its stream is rewritten into a new
            // stream object by Imageize. Entries handled here are not recorded in the visited
            // lists.
            if (resources != null)
            {
                string[] attributesArr = new string[resources.GetKeys().Count];
                resources.GetKeys().CopyTo(attributesArr, 0);
                foreach (string attributeName in attributesArr)
                {
                    PdfDictionary operatorResources =
                        resources[attributeName]?.GetClassList()?.GetValue(StringLookup.GetString(391215247))?.GetClassList()?.GetValue(StringLookup.GetString(391179508))?.GetClassList();
                    if (operatorResources == null)
                    {
                        continue;
                    }

                    foreach (string key in operatorResources.GetKeys())
                    {
                        XImage xObject = new XImage(operatorResources[key].GetAttributes());
                        System.IO.Stream image_old = xObject.GetImageStream();
                        
                        
                        PdfStreamBase newImageDict = new StreamObject((IObjectOwner)operatorResources);
                        
                        
                        XImageCollection.Imageize(image_old, operatorResources, newImageDict);
                   
                        IndirectReference pdfReference = operatorResources[key].GetOwnerNode();
                        // The new stream replaces the object under the same object number with
                        // generation 0, so every reference to that number resolves to the
                        // converted stream.
                        ResourceFactory.ReplaceObject((IObjectOwner)operatorResources, pdfReference.GetObjectNumber(), 0, (PdfObject)newImageDict);

                        pdfReference.SetActive(true);
                    }
                }
            }
        }

       
        /// <summary>
        /// Collection indexes are 1-based. Images are keyed by object number, and the number is
        /// recorded before the filter checks, so skipped images are also never rechecked. CCITTFax
        /// images, images with an encoded filter, and masks are left alone; the rest are re-encoded
        /// through ReplaceImage with quality 100.
        /// </summary>
        static void ConvertResourcesImageObjs(XImageCollection images)
        {
            for (int i = 1; i <= images.Count; i++)
            {
                XImage currentImage = images[i];

                if (!visitedImageCollection.Contains(currentImage.GetPdfObject().GetObjectNumber()))
                {
                    visitedImageCollection.Add(currentImage.GetPdfObject().GetObjectNumber());
                    // An existing wrapper is reused; otherwise the raw stream is wrapped to read
                    // its filter and mask state.
                    ImageStreamWrapper xObjectFromImage = currentImage.pdfStream as ImageStreamWrapper ?? new ImageStreamWrapper(currentImage.pdfStream);

                    bool isEncodedFilter = xObjectFromImage.GetFilter() is EncodedImageFilter;
                    if (currentImage.FilterType != ImageFilterType.CCITTFax && !isEncodedFilter && !xObjectFromImage.IsMask())
                    {
                        System.IO.Stream imageStream = currentImage.GetImageStream();
                        images.ReplaceImage(i, imageStream, 100, currentImage.GetFormat());
                    }
                }
            }
        }

        /// <summary>
        /// Top-level forms are converted without consulting visitedFormsCollection; only child
        /// forms are checked against it.
        /// </summary>
        static void ConvertFormObjs(Resources pdfResources)
        {
            for (int i = 1; i <= pdfResources.Forms.Count; i++)
            {
                ConvertFormObj(pdfResources.Forms[i]);
            }
        }

        /// <summary>
        /// Converts the form's images and nested entries, then recurses into child forms not yet
        /// visited. Marking a child before descending bounds the recursion: with A containing B and
        /// B containing A, starting at A converts B, then A once more, then stops.
        /// </summary>
        static void ConvertFormObj(XForm xForm)
        {
            ConvertResourcesImageObjs(xForm.GetResources().Images);
            ConvertOperatorAttributes(xForm.GetResources().GetContext().GetThirdProperty());
            
            for (int i = 1; i <= xForm.GetResources().Forms.Count; i++)
            {
                XForm childForm = xForm.GetResources().Forms[i];
                // Child forms are keyed by their dictionary's object number, a different list from
                // the image numbers.
                int childNumber = childForm.pdfDictionary.GetObjectNumber();
                if (!visitedFormsCollection.Contains(childNumber))
                {
                    visitedFormsCollection.Add(childNumber);
                    ConvertFormObj(childForm);
                }
            }
        }
    }

}
