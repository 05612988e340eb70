/*
 * Wraps a PDF document's interactive form as a 1-based collection of widget annotations, and
 * manages its fields, default resources, default appearance and XFA data. The constructor copies
 * the raw entries of the "Fields" array into _fields. The int indexer and WidgetEnumerator turn
 * each entry into a Field on first access and write it back, while _fieldNameToObjectMap caches
 * name lookups for ResolveField, FindField and FindFieldByFullName. Adding a field goes through
 * InitializeAcroform, the target page's array and AddFieldToAcroForm; deleting detaches it from
 * the "Fields" array and then from every page. The Type property classifies the form as Standard,
 * Static or Dynamic, and its setter drives ConvertXfaToAcroForm, which parses the XFA packets,
 * deletes every page and rebuilds the document from the parsed stamps, and RemovePreRender.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using DraneZo.Annotations;
using DraneZo.XfaConverter;

namespace DraneZo.Forms
{
    public sealed partial class Form : ICollection<WidgetAnnotation>, IEnumerable<WidgetAnnotation>, IEnumerable
    {
        /// <summary>
        /// Returned by SyncRoot for callers that lock around the collection themselves; no member
        /// of Form locks on it.
        /// </summary>
        private object _syncRoot = new object();
        /// <summary>
        /// Lock used only by the DefaultAppearance getter for its double-checked lazy creation.
        /// </summary>
        private object _syncAppearance = new object();
        /// <summary>
        /// One entry per top-level field, in "Fields" array order: either the raw value copied by
        /// the constructor, or the WidgetAnnotation built from it once GetFieldByIndex or
        /// WidgetEnumerator.Current has materialized it. AddFieldToAcroForm appends Field objects
        /// directly. Public indexes into this list are 1-based, so index 1 maps to _fields[0].
        /// </summary>
        private List<object> _fields = new List<object>();
        private Document _document;
        private XFA _xfa;

        /// <summary>
        /// Name cache shared by ResolveField, FindField, FindFieldByFullName and GetFieldByIndex.
        /// Values are Field or WidgetAnnotation objects, keyed by partial name or by the name a
        /// caller asked for. FindCachedWidget only trusts a cached Field whose PartialName still
        /// equals the key.
        /// </summary>
        private FontLookup<string, object> _fieldNameToObjectMap = new FontLookup<string, object>();

        private DefaultAppearance _defaultAppearance;

        private Resources _defaultResources;

        /// <summary>
        /// Base URI given to the XFA parser options in ConvertXfaToAcroForm; GetFile resolves each
        /// embedded file name against it before comparing the result with a requested URI.
        /// </summary>
        private static string _baseUri = "file://host/localhost/";

        /// <summary>
        /// When true, ConvertXfaToAcroForm and the Type getter act as if the NeedsRendering entry
        /// were present and set to true.
        /// </summary>
        private bool _ignoreNeedsRendering = false;

        /// <summary>
        /// Read only after a successful stamp run in ConvertXfaToAcroForm, where it removes one
        /// StringTable-keyed entry from the root dictionary.
        /// </summary>
        private bool _removePermission = false;

        /// <summary>
        /// Copied into XfaParserOptions.EmulateRequierdGroups before the XFA parse.
        /// </summary>
        private bool _emulateRequierdGroups = false;

        internal Form(Document document)
        {
            _document = document;
            // Everything below depends on the form dictionary returned by
            // __n3fee864fb28a27788eb8ad15(). When it is null, _fields stays empty,
            // _defaultResources and _xfa stay null, and the Type getter reports Standard.
            if (_document.fskt.__n7aaefff6d1a14e50643d1c43().__n3fee864fb28a27788eb8ad15() != null)
            {
                // Only the raw "Fields" entries are copied here. No Field objects are built until
                // a field is reached by index or by enumeration.
                if (_document.fskt.__n7aaefff6d1a14e50643d1c43().__n3fee864fb28a27788eb8ad15().__n7a209ea4a09b862a89c98d92("Fields") && !_document.fskt.__n7aaefff6d1a14e50643d1c43().__n3fee864fb28a27788eb8ad15()["Fields"].__n9fc17f7129b945a80599443a())
                {
                    EntryList array = _document.fskt.__n7aaefff6d1a14e50643d1c43().__n3fee864fb28a27788eb8ad15()["Fields"].GetArray();
                    // A missing or empty array leaves _fields empty, which makes Count zero and
                    // makes the Type getter report Dynamic whenever XDP data exists.
                    if (array != null && array.__nd7828c27a9950e3f9d8c71e3() > 0)
                        foreach (IPdfValue container in (IEnumerable<IPdfValue>)array)
                        {
                            _fields.Add(container);
                        }
                }
                // When the dictionary already has the resources key, Resources.fvxs builds
                // _defaultResources now; otherwise EnsureDefaultResources creates the entry on
                // demand.
                if (_document.fskt.__n7aaefff6d1a14e50643d1c43().__n3fee864fb28a27788eb8ad15().__n7a209ea4a09b862a89c98d92(StringTable.xlq(-320233668)))
                {
                    _defaultResources = Resources.fvxs(this);
                }
                // XFA is created whenever the form dictionary exists, whether or not the document
                // carries XFA data; the Type getter tells the cases apart through _xfa.XDP.
                _xfa = new XFA(document);
            }
        }

        /// <summary>
        /// This method searchs widget with name from widgets stored.
        /// </summary>
        /// <param name="widgetsMap">Widgets cache</param>
        /// <param name="name">Name of the widget that need to find</param>
        /// <returns></returns>
        internal static WidgetAnnotation FindCachedWidget(FontLookup<string, object> widgetsMap, string name)
        {
            // Example: if the cache maps "name" to a Field whose PartialName has since become
            // "other", this returns null and callers fall back to scanning the fields. A cached
            // WidgetAnnotation that is not a Field is returned without that check, and a value of
            // any other type becomes null through the as cast.
            WidgetAnnotation widget = null;

            //Is widget already stored in cache, if yes then try to find by this data.
            if (widgetsMap.ContainsKey(name))
            {
                widget = widgetsMap[name] as WidgetAnnotation;
                //if widget is Field AND Field found is not with that name
                //remove it and try to find  by default way.
                if (widget as Field != null)
                    if ((widget as Field).PartialName != name)
                        widget = null;
            }
            return widget;
        }

        /// <summary>
        /// This method adds widget to widgets cache
        /// </summary>
        /// <param name="widgetsMap">Widgets cache</param>
        /// <param name="name">Name of the widget</param>
        /// <param name="field">Widget instance</param>
        private static void AddWidget(FontLookup<string, object> widgetsMap, string name, Field field)
        {
            // The first Field stored under a name keeps the slot. A later, different Field with
            // the same name is passed to LinkField on the cached one instead of replacing it, and
            // storing the same instance again does nothing.
            if (widgetsMap.ContainsKey(name))
            {
                Field addedField = widgetsMap[name] as Field;
                if (addedField != field)
                    addedField.LinkField(field);
            }
            else
                widgetsMap[name] = field;
        }

        /// <summary>
        /// This method locates widget by it fullname
        /// </summary>
        /// <param name="fullName">Fullname by which widget will be found</param>
        /// <param name="widgetsMap">Widgets cache</param>
        /// <param name="fields">Collection of widgets which needs to be search in</param>
        /// <returns>WidgetAnnotation instanse or null</returns>
        internal static WidgetAnnotation ResolveField(string fullName, FontLookup<string, object> widgetsMap, ICollection<WidgetAnnotation> fields)
        {
            // Splits at the first dot only: "a.b.c" gives name "a" and partName "b.c", while a
            // name without a dot keeps partName empty.
            string name = fullName;
            int index;
            string partName = string.Empty;
            index = fullName.IndexOf('.');
            if (index != -1)
            {
                name = fullName.Substring(0, index);
                partName = fullName.Substring(index + 1, fullName.Length - index - 1);
            }
            //try to get cached fields
            WidgetAnnotation widget = FindCachedWidget(widgetsMap, name);
            // First attempt: a cached top-level Field under the leading segment is asked for the
            // remaining path through its indexer.
            if (widget != null && widget as Field != null)
            {
                WidgetAnnotation field1 = (widget as Field)[partName];
                if (field1 != null)
                    return field1;
            }

            // Second attempt: the whole dotted name as one cache key, which the scan below stores
            // when a field's partial name equals the full name.
            widget = FindCachedWidget(widgetsMap, fullName);
            if (widget != null)
                return widget;

            Field matchedWidget = null;
            Field field;
            // Fallback scan over every field. It continues after a match so that each named field
            // gets cached, but matchedWidget keeps only the first hit. Three cases are tried per
            // field, in order: its partial name matches the leading segment after both pass
            // through ftza, it equals the whole name, or it starts with "Child" and its indexer
            // returns a Field for the whole name.
            foreach (WidgetAnnotation fieldTemp in fields)
                if (fieldTemp as Field != null)
                {
                    field = fieldTemp as Field;
                    if (field.PartialName != null)
                    {
                        // Caching every partial name seen lets later lookups of any top-level
                        // field hit FindCachedWidget instead of repeating this scan.
                        AddWidget(widgetsMap, field.PartialName, field);
                        if (ftza(field.PartialName) == ftza(name))
                        {
                            //store token for future questions
                            AddWidget(widgetsMap, name, field);
                            if (matchedWidget == null)
                                matchedWidget = field[partName] as Field;
                        }
                        else
                            if (field.PartialName == fullName)
                        {
                            //store token for future questions
                            AddWidget(widgetsMap, fullName, field);
                            if (matchedWidget == null)
                                matchedWidget = field;
                        }
                        else
                            if (field.PartialName.StartsWith("Child"))
                        {
                            Field subField = field[fullName] as Field;
                            if (subField != null && matchedWidget == null)
                                matchedWidget = subField;
                        }
                    }
                }
            // Null when no case matched; the string indexer turns that into an ArgumentException.
            return matchedWidget;
        }

        private void InitializeAcroform()
        {
            // Makes sure the form dictionary and its "Fields" array exist before anything is
            // written to them. Add, Delete(string), AddFieldAppearance, AddFieldToAcroForm and
            // EnsureDefaultResources call it first, and when both already exist it changes
            // nothing.
            PdfDictionary acroForm = _document.fskt.__n7aaefff6d1a14e50643d1c43().__n3fee864fb28a27788eb8ad15();
            Host reference;
            if (acroForm == null)
            {
                // With no form dictionary yet, a new dictionary is wrapped in a reference built by
                // CurveFactory.dvxl and stored on the root dictionary under the key that
                // IsDynamicXfa and CreateResources also read.
                acroForm = new DictionaryValue(_document.fskt.__n7aaefff6d1a14e50643d1c43());
                reference = CurveFactory.dvxl(_document.fskt.__n7aaefff6d1a14e50643d1c43(), _document.fskt.__n7aaefff6d1a14e50643d1c43().ResolveObject().__n451389ff74d41d1e8772bd3b(), 0, acroForm);
                _document.fskt.__n7aaefff6d1a14e50643d1c43().GetDictionary().__nc1d6208d51180600bbebe22f(StringTable.xlq(-319932491), reference);
            }
            IPdfValue fieldsValue = _document.fskt.__n7aaefff6d1a14e50643d1c43().__n3fee864fb28a27788eb8ad15()["Fields"];
            EntryList fieldsArray = null;
            // An existing "Fields" value is accepted either directly as an EntryList or through
            // AsSelf().ResolvedValue(); if neither test yields an array, the value is treated as
            // missing.
            if (fieldsValue != null)
            {
                if (fieldsValue.__nfdce04d3dd31e2d63219e2f8())
                    fieldsArray = fieldsValue as EntryList;
                if (fieldsValue.__n93292ebbfe9a4378fbd20121())
                    fieldsArray = fieldsValue.AsSelf().ResolvedValue().GetArray();
            }
            // A new empty AnnotationAction array replaces a missing or unusable "Fields" value, so
            // later callers can rely on GetArray() for it.
            if (fieldsArray == null)
            {
                fieldsArray = new AnnotationAction(_document.fskt.__n7aaefff6d1a14e50643d1c43());
                acroForm.__nc1d6208d51180600bbebe22f("Fields", fieldsArray);
            }
        }

        internal void EnsureDefaultResources()
        {
            // Does work only while _defaultResources is null; the constructor already sets it when
            // the resources key exists.
            if (_defaultResources == null)
            {
                InitializeAcroform();
                // The resources dictionary is created only when absent, with an empty nested
                // dictionary under a second StringTable key. CreateResources builds the same
                // two-level structure but overwrites an existing one.
                if (!_document.fskt.__n7aaefff6d1a14e50643d1c43().__n3fee864fb28a27788eb8ad15().__n7a209ea4a09b862a89c98d92(StringTable.xlq(-320233668)))
                {
                    PdfDictionary ds = new DictionaryValue(_document.fskt.__n7aaefff6d1a14e50643d1c43());
                    PdfDictionary ds1 = new DictionaryValue(_document.fskt.__n7aaefff6d1a14e50643d1c43());
                    ds.__nc1d6208d51180600bbebe22f(StringTable.xlq(-319899142), ds1);
                    _document.fskt.__n7aaefff6d1a14e50643d1c43().__n3fee864fb28a27788eb8ad15().__nc1d6208d51180600bbebe22f(StringTable.xlq(-320233668), ds);
                }
                _defaultResources = Resources.fvxs(this);
                // "HELV" is registered through Fonts.fwhy only on this path, so resources loaded
                // by the constructor or by CreateResources don't get it here.
                _defaultResources.Fonts.fwhy("HELV", StringTable.xlq(-319944087));
            }
        }

        /// <summary>
        /// Gets a value indicating whether access to the collection is synchronized.
        /// </summary>
        public bool IsSynchronized
        {
            get { return false; }
        }


        /// <summary>
        /// Gets an item that can be used to synchronize the collection.
        /// </summary>
        public object SyncRoot
        {
            get { return _syncRoot; }
        }

        /// <summary>
        /// Gets the number of items in this collection
        /// </summary>
        public int Count
        {
            get
            {
                // Counts top-level entries of the "Fields" array as loaded or added, not terminal
                // fields; Fields returns those.
                return _fields.Count;
            }
        }

        /// <summary>
        /// Null until the constructor finds the resources key, or until EnsureDefaultResources or
        /// CreateResources runs.
        /// </summary>
        public Resources DefaultResources { get { return _defaultResources; } }

        public DefaultAppearance DefaultAppearance
        {
            get
            {
                // Double-checked creation: the outer test skips the lock once a value exists, and
                // the inner test stops a thread that waited on the lock from building a second
                // instance.
                if (_defaultAppearance == null)
                {
                    lock (_syncAppearance)
                    {
                        if (_defaultAppearance == null)
                        {
                            // Parsed from the form dictionary's entry under a StringTable key when
                            // that entry is present; otherwise a parameterless DefaultAppearance
                            // is used.
                            if (((IPdfValue)_document.fskt.__n7aaefff6d1a14e50643d1c43().__n3fee864fb28a27788eb8ad15()).GetDictionary().__n7a209ea4a09b862a89c98d92(StringTable.xlq(-320251454)))
                                _defaultAppearance = new DefaultAppearance(((IPdfValue)_document.fskt.__n7aaefff6d1a14e50643d1c43().__n3fee864fb28a27788eb8ad15()).GetDictionary()[StringTable.xlq(-320251454)]);
                            else _defaultAppearance = new DefaultAppearance();
                        }
                    }
                }
                return _defaultAppearance;
            }
            set
            {
                ((IPdfValue)_document.fskt.__n7aaefff6d1a14e50643d1c43().__n3fee864fb28a27788eb8ad15()).GetDictionary().__neb61de4dcd04124125b0d052(StringTable.xlq(-320251454), value.frlh(_document.fskt.__n7aaefff6d1a14e50643d1c43().__n3fee864fb28a27788eb8ad15()));
                // Clearing the cache makes the next get rebuild the object from the entry that
                // frlh just wrote, rather than return the instance that was passed in.
                _defaultAppearance = null;
            }
        }

        /// <summary>
        /// Null when the form was constructed without a form dictionary, and while
        /// ConvertXfaToAcroForm is applying its stamps.
        /// </summary>
        public XFA XFA { get { return _xfa; } }

        /// <summary>
        /// Returns a memory stream which contains the xml of the given node.
        /// </summary>
        /// <param name="preRender">node that has to be written to the stream</param>
        /// <returns></returns>
        private MemoryStream GetPreRender(XmlNode preRender)
        {
            // A null node gives a null stream, which BuildStreamMap passes on as a null map entry.
            if (preRender == null)
                return null;
            MemoryStream preRenderStream = new MemoryStream();
            // The node is deep-imported into a fresh document so that it can be saved on its own.
            MarkupDocument doc = new MarkupDocument();
            XmlDeclaration xmldecl = doc.CreateXmlDeclaration("1.0", null, null);
            xmldecl.Encoding = "UTF-8";
            xmldecl.Standalone = "yes";
            XmlNode preRenderNode = doc.ImportNode(preRender, true);
            ((XmlNode)doc).AppendChild(preRenderNode);
            // Save leaves the stream positioned at its end; XfaPackage.ResetStreamPositions
            // rewinds it before the parse.
            doc.Save((Stream)preRenderStream);
            return preRenderStream;
        }

        private void ConvertXfaToAcroForm(string datasetsPath, string configPath, string templatePath)
        {
            // Guard chain. The method returns without changes when IsDynamicXfa is false, when
            // there is no Config node, when the StringTable XPath finds nothing, when that node's
            // text contains neither StringTable marker, or, unless IgnoreNeedsRendering is set,
            // when there is no NeedsRendering entry.
            if (!IsDynamicXfa())
                return;
            XmlNode templateNode = XFA.Config;
            if (templateNode == null)
                return;
            if (XFA.Config == null || XFA.Config.OwnerDocument == null)
                return;
            // A StringTable prefix is bound to the config node's namespace so the XPath below can
            // address its elements; the Type getter repeats the same lookup.
            XmlNamespaceManager m_manager = new XmlNamespaceManager((XFA.Config.OwnerDocument.NameTable));
            m_manager.AddNamespace(StringTable.xlq(-320467126), XFA.Config.NamespaceURI);
            // Page 1 is read before any page is deleted, and its MediaBox width and height become
            // the size passed to the parser options.
            Page page = _document.Pages[1];
            XmlNode changes = templateNode.SelectSingleNode(StringTable.xlq(-320601641), m_manager);
            if (changes == null)
                return;

            string value = changes.InnerText;
            // Same marker test that the Type getter uses to decide Dynamic.
            if (value.IndexOf(StringTable.xlq(-320188355)) == -1 && value.IndexOf(StringTable.xlq(-320596750)) == -1)
                return;

            string fieldName;
            PdfDictionary pdfDictionary = _document.fskt.__n7aaefff6d1a14e50643d1c43().GetDictionary();
            fieldName = "NeedsRendering";
            if (!IgnoreNeedsRendering && !pdfDictionary.__n7a209ea4a09b862a89c98d92(fieldName))
                return;
            // Proceeds when IgnoreNeedsRendering is set or the NeedsRendering entry resolves to
            // true; an entry that is present but false ends the method without changes.
            if (IgnoreNeedsRendering || pdfDictionary.__ne4a67e562d01eaff93e03bc6(fieldName).GetNumber().ResolvedValue())
            {
                // Each XFA packet is serialized into its own MemoryStream and the whole XDP into
                // SourceXdp; the locale-set stream stays null.
                XfaPackage manager = new XfaPackage();
                manager.SourceDatasetsStream = GetPreRender(this.XFA.Datasets);
                manager.SourceTemplateStream = GetPreRender(this.XFA.Template);
                manager.SourceConfigStream = GetPreRender(this.XFA.Config);
                manager.SourceLocaleSetStream = null;
                manager.SourceXdp = new MemoryStream();
                this.XFA.XDP.Save((Stream)manager.SourceXdp);

                // An existing NeedsRendering entry is overwritten with new ety(false) before
                // rendering; a missing one is not added.
                if (pdfDictionary.__n7a209ea4a09b862a89c98d92(fieldName))
                    pdfDictionary.__neb61de4dcd04124125b0d052(fieldName, new ety(false));

                bool signed = false;
                manager.Fonts = GetFonts();
                // Rewinds every packet stream, because GetPreRender and XDP.Save leave them at
                // their end.
                manager.ResetStreamPositions();

                System.Drawing.SizeF sizea = new System.Drawing.SizeF((float)page.MediaBox.Width, (float)page.MediaBox.Height);

                List<exs> pds;
                exs pdfStamp;

                // The map holds the very same stream objects, so it has to be built after
                // ResetStreamPositions.
                Dictionary<uwu.uwv, Stream> streams = manager.BuildStreamMap();

                XfaParserOptions configAsConfigModel = new XfaParserOptions(sizea);

                // Signed is taken from SignDependentElementsRenderingModeWhenConverted through
                // IsRenderedAsSigned. It is passed both to the parser options and to the stamp
                // through cgos.
                signed = IsRenderedAsSigned(this);
                configAsConfigModel.Signed = signed;

                configAsConfigModel.EmulateRequierdGroups = EmulateRequierdGroups;

                // GetFile serves embedded files by URI; GetFileAsStream fills the second delegate
                // that the resolver constructor requires.
                configAsConfigModel.UriResolver = new XfaResourceResolver(GetFile, GetFileAsStream, configAsConfigModel);
                configAsConfigModel.BasePath = new Uri(_baseUri);

                //creating stamps
                pds = uwu.ezqn(streams, configAsConfigModel, new ula(DefaultResources.Fonts, GetResourcesDictionary(_document)));
                erb.bcht(pds, ftyq, ftyr, ftys, false, null, ftyt, erb.bchl(_document));

                // Pages are deleted from the last one down to 1, so each Delete is given an index
                // that is still valid.
                for (int i = _document.Pages.Count; i > 0; i--)
                {
                    _document.Pages.Delete(i);
                }

                // _xfa is set to null while the stamps are applied and restored in finally, even
                // when stamping throws. During that time the XFA property returns null and
                // IsDynamicXfa reports false.
                XFA xfa = _xfa;
                try
                {
                    _xfa = null;

                    kwx stamp = new kwx(_document);
                    stamp.cgnz = true;
                    stamp.__n18548a1f15833821bc3ed91e(ftyu);
                    stamp.cgoh(true);
                    stamp.cgos(signed);

                    //adding every stamp to the document
                    foreach (exs ipdfStamp in pds)
                    {
                        // Each parsed item is copied into a new exs with the same bdua() and
                        // bdub() values. Its child is a jrz that gets a krg built from 1, 0, 0,
                        // -1, 0 and bdub(), then every child of the parsed item in order.
                        pdfStamp = new exs(ipdfStamp.bdua(), ipdfStamp.bdub());
                        jrz m = new jrz();
                        m.ceqb(new krg(1f, 0f, 0f, -1f, 0f, ipdfStamp.bdub()));
                        pdfStamp.eqmf(m);

                        for (int i = 0; i < ipdfStamp.eqml(); i++)
                            m.eqmf(ipdfStamp[i]);

                        stamp.cgot(pdfStamp);
                    }

                    // cgow runs once, after cgot has been called for every item.
                    stamp.cgow();

                    // RemovePermission takes effect only when the stamp run finished without an
                    // exception.
                    if (RemovePermission)
                    {
                        _document.fskt.__n7aaefff6d1a14e50643d1c43().GetDictionary().__n83a34801bd6c51ca9ead3c62(StringTable.xlq(-320410877));
                    }
                }
                finally
                {
                    _xfa = xfa;
                }
            }
        }

        private static PdfDictionary GetResourcesDictionary(Document doc)
        {
            // Null when the form dictionary or its resources entry is missing, so GetXfaDictionary
            // and uwu.ezqn receive null rather than an exception.
            if (doc.fskt.__n7aaefff6d1a14e50643d1c43().__n3fee864fb28a27788eb8ad15() == null
                || !doc.fskt.__n7aaefff6d1a14e50643d1c43().__n3fee864fb28a27788eb8ad15().__n7a209ea4a09b862a89c98d92(StringTable.xlq(-320233668)))
                return null;
            return doc.fskt.__n7aaefff6d1a14e50643d1c43().__n3fee864fb28a27788eb8ad15()[StringTable.xlq(-320233668)].GetDictionary();
        }

        internal static PdfDictionary GetXfaDictionary(Document doc)
        {
            // Two-level lookup: the resources dictionary, then the nested dictionary under the key
            // that EnsureDefaultResources creates; null if either level is missing.
            PdfDictionary resources = GetResourcesDictionary(doc);
            if (resources == null)
                return null;
            if (!resources.__n7a209ea4a09b862a89c98d92(StringTable.xlq(-319899142)))
                return null;
            return resources[StringTable.xlq(-319899142)].GetDictionary();
        }

        private static bool IsRenderedAsSigned(Form form)
        {
            // Only RenderFormAsSigned yields true; every other mode renders the form as unsigned.
            if (form.SignDependentElementsRenderingModeWhenConverted == Form.SignDependentElementsRenderingModes.RenderFormAsSigned)
                return true;
            return false;
        }

        private Dictionary<string, byte[]> GetFonts()
        {
            // Walks a name array as pairs: each even position holds a name and the next position
            // the embedded data, which is copied out through DataEntryReader.emmw. With 5
            // elements, i takes the values 0 and 2 and the unpaired last element is skipped; with
            // 0 or 1 elements, the loop does not run.
            Dictionary<string, byte[]> fonts = new Dictionary<string, byte[]>();
            try
            {
                EntryList names = _document.fskt.__n7aaefff6d1a14e50643d1c43().GetDictionary()[StringTable.xlq(-319932883)].GetDictionary()[StringTable.xlq(-320596862)].GetDictionary()[StringTable.xlq(-319932883)].GetArray();
                for (int i = 0; i <= names.__nd7828c27a9950e3f9d8c71e3() - 2; i += 2)
                {
                    string name = names[i].GetCatalog().__n7902e1504cb0f43bf0ea5045();
                    MemoryStream data = new MemoryStream();
                    DataEntryReader.emmw(names[i + 1].__nbab1fd968c62684f2eb1351d().__n5f19ae46124a9b5f3cf623d1().__n3fb8c7cd58429eaf4ee300cf(), data);
                    fonts.Add(name, data.ToArray());
                }
            }
            catch
            {
            }
            // Any exception is swallowed, including a missing entry along the lookup path or a
            // duplicate name rejected by Dictionary.Add. The result then holds the pairs read
            // before the failure, or none.
            return fonts;
        }

        private Stream GetFile(Uri uri, XfaParserOptions options)
        {
            try
            {
                // Same pair walk as GetFonts. Each name is resolved against options.BasePath
                // through the resolver and compared with the requested URI on host, path and query
                // only, ignoring case after safe unescaping, so scheme, port and fragment
                // differences don't matter. The first match's stream is returned.
                EntryList names = _document.fskt.__n7aaefff6d1a14e50643d1c43().GetDictionary()[StringTable.xlq(-319932883)].GetDictionary()[StringTable.xlq(-320596862)].GetDictionary()[StringTable.xlq(-319932883)].GetArray();
                for (int i = 0; i <= names.__nd7828c27a9950e3f9d8c71e3() - 2; i += 2)
                {
                    string name = names[i].GetCatalog().__n7902e1504cb0f43bf0ea5045();
                    if (Uri.Compare(uri, options.UriResolver.__naa0a2d28bd4a19de9b92d269(options.BasePath, name),
                            UriComponents.Host | UriComponents.Path | UriComponents.Query,
                            UriFormat.SafeUnescaped, StringComparison.OrdinalIgnoreCase) == 0)
                        return names[i + 1].__nbab1fd968c62684f2eb1351d().__n5f19ae46124a9b5f3cf623d1().__n3fb8c7cd58429eaf4ee300cf();
                }
                // Null both for no match and for any exception, which makes XfaResourceResolver
                // fall back to its base implementation.
                return null;
            }
            catch
            {
                return null;
            }
        }

        private Stream GetFileAsStream(string name)
        {
            return null;
        }

        private void RemovePreRender()
        {
            // Removes the entry under the StringTable key that IsDynamicXfa tests and AssignXfa
            // writes.
            IPdfValue xfaEntry = _document.fskt.__n7aaefff6d1a14e50643d1c43().__n3fee864fb28a27788eb8ad15()[StringTable.xlq(-320456474)];
            // When the entry passes __nfdce04d3dd31e2d63219e2f8, elements are taken from the front
            // until the array is empty. Every pass removes index 0, so the loop ends even for
            // elements that are not references.
            if (xfaEntry.__nfdce04d3dd31e2d63219e2f8())
            {
                while (xfaEntry.GetArray().__nd7828c27a9950e3f9d8c71e3() > 0)
                {
                    Host reference = xfaEntry.GetArray()[0].AsSelf();
                    if (reference != null)
                    {
                        // dxqq is called with the element's object number, the element is removed,
                        // and dxqq is called again. Only when that second result is at most 1 is
                        // the referenced object passed to __n9f0ef6eaef19fe1c835b3380 and its
                        // number to dxqu.
                        _document.fskt.__n0f0c751fb23c1c839f8d21ea().dxqq(reference.ObjectNumber());
                        xfaEntry.GetArray().__n2b98807843fc3665bc2d7d0a(0);
                        if (_document.fskt.__n0f0c751fb23c1c839f8d21ea().dxqq(reference.ObjectNumber()) <= 1)
                        {
                            ((FormContext)reference).ResolveObject().__n9f0ef6eaef19fe1c835b3380(reference);
                            _document.fskt.__n0f0c751fb23c1c839f8d21ea().dxqu(reference.ObjectNumber());
                        }
                    }
                    else
                    {
                        xfaEntry.GetArray().__n2b98807843fc3665bc2d7d0a(0);
                    }
                }
            }
            // The key is removed whether or not the entry was an array.
            _document.fskt.__n7aaefff6d1a14e50643d1c43().__n3fee864fb28a27788eb8ad15().__n83a34801bd6c51ca9ead3c62(StringTable.xlq(-320456474));
        }

        /// <summary>
        /// Gets or sets the flag to ignore PDF tags NeedsRendering in the PDF converted from XFA which declare that XFA template rendering is required. Sometimes an application sets this flag unnecessarily.
        /// </summary>
        public bool IgnoreNeedsRendering
        {
            set { _ignoreNeedsRendering = value; }
            get { return _ignoreNeedsRendering; }
        }

        /// <summary>
        /// Gets or sets the flag to remove permission from the PDF which is converted from XFA.
        /// </summary>
        public bool RemovePermission
        {
            set { _removePermission = value; }
            get { return _removePermission; }
        }

        /// <summary>
        /// Gets or sets the flag to emulate required groups when XFA is converted to PDF.
        /// </summary>
        public bool EmulateRequierdGroups
        {
            set { _emulateRequierdGroups = value; }
            get { return _emulateRequierdGroups; }
        }

        public FormType Type
        {
            get
            {
                // No XFA object, or no XDP, means Standard; with XDP present and no top-level
                // fields, the form is Dynamic.
                if (_xfa != null && _xfa.XDP != null)
                {
                    if (Count == 0)
                        return FormType.Dynamic;

                    // With fields present, Dynamic also requires the config marker text plus
                    // either IgnoreNeedsRendering or a NeedsRendering entry. Only the entry's
                    // presence is tested here, whereas ConvertXfaToAcroForm also reads its value.
                    if (_xfa.Config != null && _xfa.Config.OwnerDocument != null)
                    {
                        XmlNamespaceManager m_manager = new XmlNamespaceManager((XFA.Config.OwnerDocument.NameTable));
                        m_manager.AddNamespace(StringTable.xlq(-320467126), XFA.Config.NamespaceURI);
                        XmlNode preRender = _xfa.Config.SelectSingleNode(StringTable.xlq(-320601641), m_manager);
                        if (preRender != null)
                            if (preRender.InnerText.IndexOf(StringTable.xlq(-320188355)) != -1 || preRender.InnerText.IndexOf(StringTable.xlq(-320596750)) != -1)
                            {
                                PdfDictionary pdfDictionary = _document.fskt.__n7aaefff6d1a14e50643d1c43().GetDictionary();
                                if (IgnoreNeedsRendering || pdfDictionary.__n7a209ea4a09b862a89c98d92("NeedsRendering"))
                                    return FormType.Dynamic;
                            }
                    }
                    // Any other form with XDP data and fields is Static.
                    return FormType.Static;
                }
                return FormType.Standard;
            }
            set
            {
                // Allowed changes: Dynamic to Static (convert), Dynamic to Standard (convert, then
                // remove XFA), Static to Standard (remove XFA), and setting the current type.
                // Standard to Static, Standard to Dynamic and Static to Dynamic throw
                // InvalidFormTypeOperationException.
                switch (value)
                {
                    case FormType.Standard:
                        // Type is recomputed on every read, so each comparison reflects the
                        // document as it stands at that moment.
                        if (Type == FormType.Standard)
                            return;
                        else
                        {
                            if (Type == FormType.Dynamic)
                            {
                                ConvertXfaToAcroForm(ftyq, ftyr, ftyy);
                            }
                            // Also runs for a Static form, so the XFA entry is dropped and only
                            // the AcroForm fields stay.
                            RemovePreRender();
                        }
                        break;
                    case FormType.Static:
                        if (Type == FormType.Dynamic)
                        {
                            ConvertXfaToAcroForm(ftyq, ftyr, ftyy);
                        }
                        else
                            if (Type == FormType.Standard)
                        {
                            throw new InvalidFormTypeOperationException("Impossible to convert form type from Standard to Static");
                        }
                        break;
                    case FormType.Dynamic:
                        if (Type != FormType.Dynamic)
                        {
                            if (Type == FormType.Static)
                            {
                                throw new InvalidFormTypeOperationException("Impossible to convert form to dynamic from static");
                            }
                            if (Type == FormType.Standard)
                            {
                                throw new InvalidFormTypeOperationException("Impossible to convert form type from Standard to Dynamic");
                            }

                        }
                        break;
                }
            }
        }

        internal void ResetCollections()
        {
            // Both are replaced rather than cleared, so a WidgetEnumerator created earlier keeps
            // iterating the old list. Nothing is reloaded from the document here.
            _fields = new List<object>();
            _fieldNameToObjectMap = new FontLookup<string, object>();
        }

        public void CopyTo(Field[] array, int index)
        {
            // Enumerates through WidgetEnumerator, materializing each entry on the way. Every item
            // must be a Field or the foreach cast throws InvalidCastException, and the array needs
            // room from index for every item enumerated.
            foreach (Field row in this)
            {
                array[index] = row;
                index++;
            }

            IList<Field> row2 = array;
            Document doc = _document;
            bool licensed = FormSettings.fqlf() != null && (int)FormSettings.fqlf().fqkd != 0 && !FormSettings.fqkm() && EnvironmentFlags.dqbk() != 4096;
            if (!licensed && LicenseManager.fdza() != LicenseStatus.Licensed)
            {
                bool unrestricted = doc.fski != null && (EmbeddingMode)doc.fski.ahlk == EmbeddingMode.Full;
                if (!unrestricted && !Document.fslh() && !row2.IsReadOnly)
                {
                    while (row2.Count > 4)
                    {
                        row2.RemoveAt(row2.Count - 1);
                    }
                }
            }
        }

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        /// <summary>Returns an enumerator that iterates through the collection.</summary>
        /// <returns>A System.Collections.Generic.IEnumerator&lt;gitem&gt;(<see cref="T:System.Collections.Generic.IEnumerator`1" /> of <see cref="T:DraneZo.Forms.WidgetAnnotation" />) that can be used to iterate through the collection.</returns>
        public IEnumerator<WidgetAnnotation> GetEnumerator()
        {
            // The enumerator receives the _fields list itself, not a copy, so the fields it
            // materializes are stored back into the form.
            return new WidgetEnumerator(_document, _fields);
        }
        #endregion

        internal WidgetAnnotation FindWidgetByName(string name)
        {
            // Document.fslr is given the document and the name cache before each resolution.
            Document.fslr(_document, _fieldNameToObjectMap);
            return ResolveField(name, _fieldNameToObjectMap, this);
        }

        private WidgetAnnotation GetFieldByIndex(int index)
        {
            // 1-based: valid indexes run from 1 to Count, so this[1] reads _fields[0] and both 0
            // and Count + 1 throw.
            if (index <= 0 || index > this.Count)
                throw new IndexOutOfRangeException("Index must be more than 0 and less than collection count");
            // A second range check is delegated to Document.fslp; when it returns true, the index
            // is rejected with DataEntryReader.emmp()'s message.
            if (Document.fslp(_document, index))
                throw new IndexOutOfRangeException(DataEntryReader.emmp());
            WidgetAnnotation field = _fields[index - 1] as WidgetAnnotation;
            // Lazy materialization: a raw entry becomes a Field through Field.CreateField, is
            // cached under its partial name, and replaces the raw entry so that the next access
            // returns the same object.
            if (field == null)
            {
                field = Field.CreateField(_fields[index - 1] as Host, _document);
                Field f = field as Field;
                if (f != null && f.PartialName != null)
                    _fieldNameToObjectMap[f.PartialName] = field;
                _fields[index - 1] = field;
            }
            return field;
        }

        /// <summary>
        /// Adds field to collection and place it on specified page
        /// </summary>
        /// <param name="field">Field instance that needs to be added</param>
        /// <param name="pageNumber">Page number where field will be placed</param>
        public void Add(Field field, int pageNumber)
        {
            Add(field, null, pageNumber);
        }

        /// <summary>
        /// Adds field to collection and place it on the page of the field
        /// </summary>
        /// <param name="field">Field instance that needs to be added</param>
        public void Add(Field field)
        {
            // The page comes from the field itself, so a field not yet placed on a page (frgw()
            // null) is rejected before Add(field, null, PageIndex) runs.
            if (field.frgw() == null)
                throw new ArgumentException(StringTable.xlq(-320596543));
            Add(field, null, field.PageIndex);
        }

        public void Delete(Field field)
        {
            // Radio button options are only taken off the pages; they stay in the "Fields" array
            // and in _fields.
            if (field is RadioButtonOptionField)
            {
                RemoveFieldFromPages(field);
                return;
            }
            // A field without a partial name is left untouched; any other field is deleted by its
            // full name.
            if (field.PartialName != null)
                Delete(field.FullName);
        }

        public void Delete(string fieldName)
        {
            // FindFieldByFullName detaches the field from the "Fields" array, the name cache and
            // _fields, or from its parent for a dotted child name. Only after that are its widgets
            // removed from the pages.
            InitializeAcroform();
            Field field = FindFieldByFullName(fieldName);
            // Throws a plain Exception, not ArgumentException, when nothing matches.
            if (field == null)
                throw new Exception("Field was not found");
            RemoveFieldFromPages(field);
        }

        public void Flatten()
        {
            // Fields are copied to a list first, so each Field.Flatten call runs outside the
            // enumeration of the live collection. The foreach casts each item to Field and throws
            // InvalidCastException for any other widget.
            List<Field> itemList = new List<Field>();
            foreach (Field field in this)
            {
                itemList.Add(field);
            }
            foreach (Field field in itemList)
            {
                field.Flatten();
            }
        }

        internal bool HasHideButtonsNode(XmlNode template)
        {
            // True when the node has any draw, field or exclGroup descendant, matched through
            // XFA.NamespaceManager.
            if (template.SelectSingleNode(".//draw | .//field  | .//exclGroup", XFA.NamespaceManager) != null)
                return true;
            return false;
        }

        internal void FlattenXfaFields(Form.FlattenSettings settings)
        {
            if (XFA != null && XFA.Template != null)
            {
                // fuhu and fuhv bracket the pass, and finally makes sure fuhv runs even when
                // processing a template throws.
                XFA.fuhu();
                try
                {
                    foreach (XmlNode fieldTemlplate in XFA.GetFieldTemplates())
                    {
                        // With HideButtons set, XFA.fuhs is applied first to templates that pass
                        // HasHideButtonsNode; fuhr is applied to every template.
                        if (settings.HideButtons)
                            if (HasHideButtonsNode(fieldTemlplate))
                                DraneZo.Forms.XFA.fuhs(fieldTemlplate);
                        DraneZo.Forms.XFA.fuhr(fieldTemlplate);
                    }
                }
                finally
                {
                    this.XFA.fuhv();
                }
            }
        }

        #region ICollection<Field> Members

        /// <summary>
        /// Gets if the collection is Read-Only.
        /// </summary>
        bool ICollection<WidgetAnnotation>.IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Adds field to collection
        /// </summary>
        /// <param name="item">Item to add</param>
        void ICollection<WidgetAnnotation>.Add(WidgetAnnotation item)
        {
            // Only Field instances are accepted; they go through Add(Field), which needs the field
            // to be on a page already.
            if (!(item is Field))
                throw new ArgumentException("item");

            Add((Field)item);
        }

        void ICollection<WidgetAnnotation>.Clear()
        {
            // Clearing the whole form through ICollection is not supported.
            throw new NotSupportedException(StringTable.xlq(-320596556));
        }

        bool ICollection<WidgetAnnotation>.Contains(WidgetAnnotation item)
        {
            // Membership is tested against _fields, whose entries stay raw values until they are
            // accessed by index or by enumeration.
            return _fields.Contains(item);
        }

        void ICollection<WidgetAnnotation>.CopyTo(WidgetAnnotation[] array, int arrayIndex)
        {
            // Copies in enumeration order starting at arrayIndex, materializing each entry as it
            // goes.
            foreach (WidgetAnnotation item in this)
                array[arrayIndex++] = item;
        }

        bool ICollection<WidgetAnnotation>.Remove(WidgetAnnotation item)
        {
            // Removal goes through Delete(Field), so a radio button option that is found is only
            // taken off its pages.
            if (_fields.Contains(item))
            {
                Delete(item as Field);
                return true;
            }
            return false;
        }

        #endregion

        #region GetFields
        public WidgetAnnotation this[string name]
        {
            get
            {
                // Resolves dotted names through ResolveField and throws ArgumentException instead
                // of returning null.
                WidgetAnnotation wa = FindWidgetByName(name);
                if (wa == null)
                    throw new ArgumentException("maybe form was not created. name=" + name);
                return wa;
            }
        }

        public WidgetAnnotation this[int index]
        {
            // 1-based, like GetFieldByIndex.
            get { return GetFieldByIndex(index); }
        }

        #endregion

        #region PublicMethods

        internal Field FindField(string shortName)
        {
            // Cache first. On a miss, a linear scan by exact PartialName caches and returns the
            // first match, so two top-level fields named "x" yield the earlier one in "Fields"
            // order. The result is null when nothing matches, and the scan casts every item to
            // Field.
            Field actualField = FindCachedWidget(_fieldNameToObjectMap, shortName) as Field;
            if (actualField != null)
                return actualField;
            //try to find in all object
            foreach (Field field in this)
            {
                if (field.PartialName == shortName)
                {
                    _fieldNameToObjectMap[shortName] = field;
                    actualField = field;
                    break;
                }
            }
            return actualField;
        }

        /// <summary>
        /// Gets a field by its fully qualified name and detaches it from the form.
        /// </summary>
        /// <param name="fieldName">Fully qualified name of field.</param>
        /// <returns>The requested Field.</returns>
        internal Field FindFieldByFullName(string fieldName)
        {
            // Tries three readings of a dotted name such as "a.b": a top-level "a" with child "b",
            // a top-level field literally named "a.b", and then a top-level "b". Only the first
            // reading keeps a non-empty partName.
            string fullName = fieldName;
            int n;
            string partName = string.Empty;
            n = fieldName.IndexOf('.');
            if (n != -1)
            {
                fullName = fieldName.Substring(0, n);
                partName = fieldName.Substring(n + 1, fieldName.Length - n - 1);
            }
            Field field = FindField(fullName);
            if (field == null)
            {
                field = FindField(fieldName);
                if (field != null)
                {
                    fullName = fieldName;
                    partName = string.Empty;
                }

                if (field == null)
                {
                    field = FindField(partName);
                    if (field != null)
                    {
                        fullName = partName;
                        partName = string.Empty;
                    }
                }
            }
            Field actualField = null;
            // For a child path, only RemoveChildField on the parent runs and the parent stays in
            // the form.
            if (field != null)
            {
                // A top-level hit is detached everywhere the form records it: the "Fields" array,
                // the name cache, and _fields both as a Field and as a raw entry, since _fields
                // may hold either.
                if (partName == string.Empty)
                {
                    // Delete(string) calls InitializeAcroform before this method, and that creates
                    // the array when it is absent.
                    if (_document.fskt.__n7aaefff6d1a14e50643d1c43().__n3fee864fb28a27788eb8ad15()["Fields"].GetArray() != null)
                    {
                        _document.fskt.__n7aaefff6d1a14e50643d1c43().__n3fee864fb28a27788eb8ad15()["Fields"].GetArray().__n83a34801bd6c51ca9ead3c62(field.frgp());
                        actualField = field;
                        _fieldNameToObjectMap.Remove(fullName);
                        if (_fields.Contains(field))
                        {
                            _fields.Remove(field);
                        }
                        if (_fields.Contains(field.frgp()))
                        {
                            _fields.Remove(field.frgp());
                        }
                    }
                    else
                    {
                        throw new ApplicationException("Some BUG. maybe in Pdfdocument. Please contact to technical support");
                    }
                }
                else
                    actualField = field.RemoveChildField(partName);
            }
            return actualField;

        }

        private string GenerateUniqueFieldName(string fieldName)
        {
            // Appends the smallest counter from 1 upward that no top-level partial name uses. With
            // "Text1" and "Text2" present, "Text" gives "Text3", and null or empty gives
            // "newPdfField_1" when that name is free. Only top-level fields are compared, and
            // every item is cast to Field.
            int i = 0;
            bool collosion = false;
            if (fieldName == null || fieldName == string.Empty)
                fieldName = "newPdfField_";
            do
            {
                i++;
                collosion = false;
                foreach (WidgetAnnotation itemField in this)
                {
                    if (((Field)itemField).PartialName == fieldName + i)
                    {
                        collosion = true;
                        break;
                    }
                }
            } while (collosion);
            return fieldName + i;
        }


        /// <summary>
        /// Adds field to collection and place it on specified page
        /// </summary>
        /// <param name="field">Field instance that needs to be added</param>
        /// <param name="partialName">Name of the field, or null to keep the field's name</param>
        /// <param name="pageNumber">Page number where field will be placed</param>
        /// <returns>Added field</returns>
        public Field Add(Field field, string partialName, int pageNumber)
        {
            // pageNumber is 1-based and checked against the page count read from the document; 0
            // or a number above the count throws before anything is changed.
            if (pageNumber <= 0 || pageNumber > _document.fskt.__n4114fc4b7ffdd21f8526f8d6().__nd7828c27a9950e3f9d8c71e3().__nf6dc79e71ff454926e2261d1())
                throw new IndexOutOfRangeException("Index must be more than 0 and less than collection count");
            InitializeAcroform();
            // InitializeAcroform has just created the "Fields" array if it was absent, so the
            // final ApplicationException is reached only if GetArray() still returns null.
            if (_document.fskt.__n7aaefff6d1a14e50643d1c43().__n3fee864fb28a27788eb8ad15()["Fields"].GetArray() != null)
            {
                Page page = _document.Pages[pageNumber];
                // An unplaced field is first applied to the target page, which makes the page test
                // below succeed.
                if (field.frgw() == null)
                    field.ApplyToPage(page);

                // A field that is already on another page is not moved. A copy made by CloneField
                // is added instead, with its page entry pointing at the target page, so callers
                // must use the returned Field. For radio buttons, each option widget gets the same
                // page entry and is appended to that page's array, which is created when missing.
                if (!page.Equals(field.frgw()))
                {
                    field = CloneField(field);
                    field.frgq().__neb61de4dcd04124125b0d052(StringTable.xlq(-319899239), page.fvne as Host);
                    if (field is RadioButtonField)
                    {
                        foreach (WidgetAnnotation itemField in field)
                        {
                            itemField.frgq().__neb61de4dcd04124125b0d052(StringTable.xlq(-319899239), page.fvne as Host);
                            if (page.fvne.__n30a8735d532b925d3e70c2c4().__n49f0155f744bf47cf5cd6064() == null)
                            {
                                page.fvne.__n30a8735d532b925d3e70c2c4().__nb903ca7597c7cc098050a33f(new AnnotationAction((FormContext)page.fvne));
                            }
                            page.fvne.__n30a8735d532b925d3e70c2c4().__n49f0155f744bf47cf5cd6064().__nc1d6208d51180600bbebe22f(itemField.frgp());
                        }
                    }
                }

                // An explicit name replaces the field's own. A missing, empty or already
                // resolvable name is then replaced through GenerateUniqueFieldName, so adding a
                // second "Name" yields "Name1" when that is free.
                if (partialName != null)
                {
                    field.PartialName = partialName;
                }

                if (field.PartialName == string.Empty || field.PartialName == null || FindWidgetByName(field.PartialName) != null)
                    field.PartialName = GenerateUniqueFieldName(field.PartialName);

                // The field's dictionary goes into the page's array, created if missing, and then
                // into the "Fields" array through AddFieldToAcroForm. That call may rename it
                // again if the name under its StringTable key clashes.
                Host fieldDictionary = field.frgp();
                if (page.fvne.__n30a8735d532b925d3e70c2c4().__n49f0155f744bf47cf5cd6064() == null)
                {
                    page.fvne.__n30a8735d532b925d3e70c2c4().__nb903ca7597c7cc098050a33f(new AnnotationAction((FormContext)page.fvne));
                }
                page.fvne.__n30a8735d532b925d3e70c2c4().__n49f0155f744bf47cf5cd6064().__nc1d6208d51180600bbebe22f(fieldDictionary);
                AddFieldToAcroForm(field);
                page.fvol();
                //if SignatureField then SigFlags bit 1 must be set 
                if (field is SignatureField)
                {
                    // The value 3 sets both bit 1 and bit 2; an existing SigFlags entry is left
                    // unchanged.
                    if (!_document.fskt.__n7aaefff6d1a14e50643d1c43().__n3fee864fb28a27788eb8ad15().__n7a209ea4a09b862a89c98d92("SigFlags"))
                        _document.fskt.__n7aaefff6d1a14e50643d1c43().__n3fee864fb28a27788eb8ad15().__neb61de4dcd04124125b0d052("SigFlags", new PdfNumberValue(3d));
                }
                // frfz is set to this document on the returned field, which may be the clone
                // rather than the argument.
                field.frfz = _document;
                return field;
            }
            throw new ApplicationException("Some BUG. maybe in Pdfdocument. Please contact to technical support");
        }

        public void AddFieldAppearance(Field field, int pageNumber, Rectangle rect)
        {
            // The field must be found by FullName and must share its object number with the form's
            // copy; otherwise an ArgumentException is thrown.
            if (pageNumber <= 0 || pageNumber > _document.fskt.__n4114fc4b7ffdd21f8526f8d6().__nd7828c27a9950e3f9d8c71e3().__nf6dc79e71ff454926e2261d1())
                throw new IndexOutOfRangeException("Index must be more than 0 and less than collection count");
            InitializeAcroform();
            Field oldField = FindField(field.FullName);
            if (oldField == null || field.frgp() == null)
            {
                throw new ArgumentException(StringTable.xlq(-320596401));
            }
            if (oldField.frgp().ObjectNumber() != field.frgp().ObjectNumber())
            {
                throw new ArgumentException(StringTable.xlq(-320596429));
            }

            // When the field dictionary carries the page key that Add sets, a child widget at the
            // old Rect takes over that page entry. In that page dictionary's array under another
            // StringTable key (created as a new reference when missing), the entry whose object
            // number equals the field's is replaced by the child widget, or the child is appended.
            // The page key and one more StringTable key are then removed from the field.
            if (field.frgq().__n7a209ea4a09b862a89c98d92(StringTable.xlq(-319899239)))
            {
                Host resultDictionary = field.CreateChildWidget(field.Rect);
                resultDictionary.GetDictionary().__neb61de4dcd04124125b0d052(StringTable.xlq(-319899239), field.frgq()[StringTable.xlq(-319899239)]);
                PdfDictionary pdfModEnt = field.frgq()[StringTable.xlq(-319899239)].GetDictionary();
                if (!pdfModEnt.__n7a209ea4a09b862a89c98d92(StringTable.xlq(-319946088)))
                {
                    pdfModEnt.__neb61de4dcd04124125b0d052(StringTable.xlq(-319946088), new ModelBase((FormContext)field.frgq(), ((FormContext)field.frgq()).ResolveObject().__n451389ff74d41d1e8772bd3b(), 0, new AnnotationAction((FormContext)field.frgq())));
                }
                EntryList kids = pdfModEnt[StringTable.xlq(-319946088)].GetArray();
                int selectAppearance = -1;
                for (int i = 0; i < kids.__nd7828c27a9950e3f9d8c71e3(); i++)
                {
                    if (kids[i].AsSelf() != null &&
                        kids[i].AsSelf().ObjectNumber() == field.frgp().ObjectNumber())
                    {
                        selectAppearance = i;
                        break;
                    }
                }
                if (selectAppearance != -1)
                {
                    kids[selectAppearance] = resultDictionary;
                }
                else
                {
                    kids.__nc1d6208d51180600bbebe22f(resultDictionary);
                }
                field.frgq().__n83a34801bd6c51ca9ead3c62(StringTable.xlq(-319899239));
                field.frgq().__n83a34801bd6c51ca9ead3c62(StringTable.xlq(-320160706));
            }
            // The new widget for rect is appended to the target page's array, created when
            // missing, and is given that page as its page entry.
            Host widget = field.CreateChildWidget(rect);

            Page page = _document.Pages[pageNumber];

            if (page.fvne.__n30a8735d532b925d3e70c2c4().__n49f0155f744bf47cf5cd6064() == null)
            {
                page.fvne.__n30a8735d532b925d3e70c2c4().__nb903ca7597c7cc098050a33f(new AnnotationAction((FormContext)page.fvne));
            }
            page.fvne.__n30a8735d532b925d3e70c2c4().__n49f0155f744bf47cf5cd6064().__nc1d6208d51180600bbebe22f(widget);
            widget.GetDictionary().__neb61de4dcd04124125b0d052(StringTable.xlq(-319899239), (page.fvne as IPdfValue).AsSelf());

        }

        #endregion

        #region PdfInternalMethods

        internal void AddFieldToAcroForm(Field field)
        {
            // Appends the field to the "Fields" array and to _fields, first making its name unique
            // among the names stored under a StringTable key in the array's dictionaries.
            InitializeAcroform();
            string fieldName;
            string newName;
            int n;
            int j;
            EntryList fieldsArray = _document.fskt.__n7aaefff6d1a14e50643d1c43().__n3fee864fb28a27788eb8ad15()["Fields"].GetArray();
            fieldName = field.frgq()[StringTable.xlq(-319925947)].GetCatalog().__n7902e1504cb0f43bf0ea5045();
            Dictionary<string, int> fieldNameDictionary = new Dictionary<string, int>();
            foreach (Host currentField in (IEnumerable<IPdfValue>)fieldsArray)
            {
                // A field whose object number is already in the array causes an immediate return,
                // so adding it twice neither duplicates nor renames it.
                if (currentField.ObjectNumber() == field.frgp().ObjectNumber())
                    return;
                if (currentField.GetDictionary().__n7a209ea4a09b862a89c98d92(StringTable.xlq(-319925947)))
                {
                    fieldNameDictionary[currentField.GetDictionary()[StringTable.xlq(-319925947)].GetCatalog().__n7902e1504cb0f43bf0ea5045()] = 1;
                }
            }
            j = 1;
            newName = fieldName;
            string s = string.Empty;
            string shotAppName = fieldName;
            // The name is split at the first occurrence of a StringTable separator: the counter
            // goes before the separator, and the separator with everything after it is kept.
            // Without a separator, "Name" clashing with both "Name" and "Name1" becomes "Name2".
            n = fieldName.IndexOf(StringTable.xlq(-319884682));
            if (n != -1)
            {
                s = fieldName.Substring(n, fieldName.Length - n);
                shotAppName = fieldName.Substring(0, n);
            }
            //change name if exists same
            while (fieldNameDictionary.ContainsKey(newName))
            {
                newName = shotAppName + j + s;
                j++;
            }
            // The name is written back only when it changed, as a new PdfStringValue.
            if (newName != fieldName)
                field.frgq().__neb61de4dcd04124125b0d052(StringTable.xlq(-319925947), new PdfStringValue((FormContext)field.frgq(), newName));
            fieldsArray.__nc1d6208d51180600bbebe22f(field.frgp());
            _fields.Add(field);
        }

        internal Field CloneField(Field field)
        {
            Field ret;
            // Copies the field's dictionary with a selmelor configured with two StringTable keys,
            // wraps the copy in a new reference and builds a Field from it. The copy is not yet in
            // the "Fields" array or on any page.
            FormContext context = _document.fskt.__n7aaefff6d1a14e50643d1c43().AsSelf();
            selmelor copier = new selmelor(context);
            copier.frbp(new string[] { StringTable.xlq(-319899239), StringTable.xlq(-319946383) });
            PdfDictionary widget = copier.frbq(field.frgq()).GetDictionary();
            ret = Field.CreateField(CurveFactory.dvxl(context, context.ResolveObject().__n451389ff74d41d1e8772bd3b(), 0, widget), _document) as Field;

            // Radio button option widgets are pointed at the clone under the key that GetXmlData
            // follows, so they no longer refer to the original field.
            if (ret is RadioButtonField)
            {
                foreach (WidgetAnnotation itemField in ret)
                {
                    itemField.frgq().__neb61de4dcd04124125b0d052(StringTable.xlq(-319946383), ret.frgp());
                }
            }

            return ret;
        }

        /// <summary>
        /// Deletes entry from page annotation dictionary
        /// </summary>
        /// <param name="field">field instance that needs to be deleted</param>
        internal void RemoveFieldFromPages(Field field)
        {
            // Visits every page from 1 to the page count and removes the field's own dictionary,
            // and each child's dictionary, from the page's array; pages without that array are
            // skipped.
            for (int i = 1; i <= _document.fskt.__n4114fc4b7ffdd21f8526f8d6().__nd7828c27a9950e3f9d8c71e3().GetBaseValue().__nf6dc79e71ff454926e2261d1(); i++)
            {
                IPage page = _document.fskt.__n4114fc4b7ffdd21f8526f8d6().__n2097379e4e3c040b9def57ca(i);
                if (page.__n30a8735d532b925d3e70c2c4().__n49f0155f744bf47cf5cd6064() != null)
                {
                    page.__n30a8735d532b925d3e70c2c4().__n49f0155f744bf47cf5cd6064().__n83a34801bd6c51ca9ead3c62(field.frgp());
                }
                if (field.Count > 0 && page.__n30a8735d532b925d3e70c2c4().__n49f0155f744bf47cf5cd6064() != null)
                {
                    foreach (Annotation f in field)
                    {
                        page.__n30a8735d532b925d3e70c2c4().__n49f0155f744bf47cf5cd6064().__n83a34801bd6c51ca9ead3c62(f.frgp());
                    }
                }
            }
        }

        internal bool IsDynamicXfa()
        {
            // True only when an XFA object exists and the dictionary under the key that
            // InitializeAcroform uses on the root holds the entry that AssignXfa writes.
            if (_xfa != null)
                return _document.fskt.__n7aaefff6d1a14e50643d1c43().GetDictionary()[StringTable.xlq(-319932491)].GetDictionary().__n7a209ea4a09b862a89c98d92(StringTable.xlq(-320456474));
            return false;
        }

        #endregion

        /// <summary>
        /// Assigns the XFA data of the form from the xml document.
        /// </summary>
        /// <param name="xml">Xml document with the XFA data</param>
        public void AssignXfa(XmlDocument xml)
        {
            FormContext context = _document.fskt.__n7aaefff6d1a14e50643d1c43();
            MemoryStream stream;
            // Serializes the XML as UTF-8 into a memory stream, stores it unfiltered
            // (FilterKind.None) in a new stream object, and points the XFA key at a new reference
            // to it, replacing any previous value.
            ITagSet xfaStream = new PdfStreamBuilder(context);
            PdfEncryptionInfo filter = FilterFactory.auft(FilterKind.None);
            PdfDictionary parameters = new DictionaryValue(context);
            stream = new MemoryStream();
            XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);
            xml.Save(writer);
            // Rewound after Save, which leaves the stream at its end, before the stream is handed
            // on.
            stream.Seek(0L, SeekOrigin.Begin);
            xfaStream.__n5f19ae46124a9b5f3cf623d1().__n04ebc3ea4e197c9b4ab86c5c(filter, parameters, stream);
            _document.fskt.__n7aaefff6d1a14e50643d1c43().GetDictionary()[StringTable.xlq(-319932491)].GetDictionary().__neb61de4dcd04124125b0d052(StringTable.xlq(-320456474), CurveFactory.dvxl(context, context.ResolveObject().__n451389ff74d41d1e8772bd3b(), 0, xfaStream));
            // A new XFA object is built so that XFA, Type and IsDynamicXfa see the assigned data.
            _xfa = new XFA(_document);
        }

        private void CollectLeafFields(Field field, List<Field> result)
        {
            // Depth-first: a Field with no Field children is a leaf, and widgets that aren't Field
            // are skipped. For a parent "a" with children "b" (no sub-fields) and "c" (with child
            // "d"), the result is b, then d.
            int childCount = 0;
            foreach (WidgetAnnotation child in field)
            {
                if (!(child is Field))
                    continue;
                CollectLeafFields(child as Field, result);
                childCount++;
            }
            if (childCount == 0)
                result.Add(field);
        }

        private List<Field> GetAllFields()
        {
            List<Field> result = new List<Field>();
            // Runs CollectLeafFields over each top-level Field in collection order, materializing
            // entries as it goes.
            foreach (WidgetAnnotation item in this)
            {
                if (!(item is Field))
                    continue;
                CollectLeafFields(item as Field, result);
            }
            return result;
        }

        private Field[] ToArray(List<Field> fields)
        {
            // Copies in list order; an empty list gives an empty array.
            Field[] result = new Field[fields.Count];
            for (int i = 0; i < fields.Count; i++)
            {
                result[i] = fields[i];
            }
            return result;
        }

        /// <summary>
        /// Gets all terminal fields of the form.
        /// </summary>
        public Field[] Fields
        {
            get
            {
                // Computed anew on each read, so the array reflects fields added or removed since
                // the last call.
                List<Field> fields = GetAllFields();
                return ToArray(fields);
            }
        }

        private Rectangle Intersect(Rectangle first, Rectangle second)
        {
            // Overlap of two rectangles, or null when there is none. Edges that only touch still
            // give a zero-width or zero-height rectangle: (0,0,10,10) and (10,0,20,10) give
            // (10,0,10,10).
            double llx = Math.Max(first.LLX, second.LLX);
            double urx = Math.Min(first.URX, second.URX);
            double lly = Math.Max(first.LLY, second.LLY);
            double ury = Math.Min(first.URY, second.URY);
            if (llx > urx || lly > ury)
                return null;
            return new Rectangle(llx, lly, urx, ury);
        }

        private bool IsInside(Rectangle outer, Rectangle inner)
        {
            // inner counts as inside when the intersection equals it exactly. With outer
            // (0,0,100,100), inner (10,10,50,50) passes, while inner (90,10,120,50) gives
            // (90,10,100,50) and fails.
            Rectangle intersection = Intersect(outer, inner);
            if (intersection == null)
                return false;
            return intersection.LLX == inner.LLX && intersection.LLY == inner.LLY && intersection.URX == inner.URX && intersection.URY == inner.URY;
        }

        /// <summary>
        /// Gets the fields which lie entirely inside the given rectangle.
        /// </summary>
        /// <param name="rect">Rectangle to search in</param>
        /// <returns>Fields inside the rectangle</returns>
        public Field[] GetFieldsInRect(Rectangle rect)
        {
            // Tests terminal fields only, using each field's Rect, so partly overlapping fields
            // are excluded.
            List<Field> result = new List<Field>();
            IList<Field> fields = GetAllFields();
            for (int i = 0; i < fields.Count; i++)
            {
                if (IsInside(rect, fields[i].Rect))
                    result.Add(fields[i]);
            }
            return ToArray(result);
        }

        internal Resources CreateResources()
        {
            // Unlike EnsureDefaultResources, this always writes a fresh resources dictionary with
            // an empty nested dictionary, replacing any existing one, and then reloads
            // _defaultResources. When the lookup yields null, nothing is written but
            // Resources.fvxs still runs.
            PdfDictionary acroForm = _document.fskt.__n7aaefff6d1a14e50643d1c43().GetDictionary()[StringTable.xlq(-319932491)].GetDictionary();
            if (acroForm != null)
            {
                PdfDictionary ds = new DictionaryValue((FormContext)acroForm);
                PdfDictionary ds1 = new DictionaryValue((FormContext)acroForm);
                ds.__neb61de4dcd04124125b0d052(StringTable.xlq(-319899142), ds1);
                acroForm.__neb61de4dcd04124125b0d052(StringTable.xlq(-320233668), ds);
            }
            _defaultResources = Resources.fvxs(this);
            return _defaultResources;
        }

        internal void DrawFieldBorders(int pageNumber)
        {
            // Only Static forms get borders; for other types the method returns before touching
            // the page.
            if (this.Type != FormType.Static)
                return;
            Page page = _document.Pages[pageNumber];
            page.Contents.__ned950aa95aa155e46e9e2939();
            List<Operator> operators = new List<Operator>();
            XmlNode node;
            double borderWidth;
            XFA.XfaPlacement borderData;
            double borderTop, borderBottom;
            // Offset from XFA.fuhw for this page; it is added to the left and top values read from
            // each template node.
            Point pageStartPoint = this.XFA.fuhw(page);
            double borderLeft, captionFontHeight, borderRight;
            string fontResourceName;
            double y;

            foreach (Field field in GetAllFields())
            {
                // Only terminal fields on pageNumber whose full name has an XFA template node are
                // drawn.
                if (field.PageIndex != pageNumber)
                    continue;
                node = XFA.GetFieldTemplate(field.FullName);
                if (node == null)
                    continue;
                borderWidth = 0;
                // A constructor call never yields null, so fuii() always supplies the border
                // width.
                borderData = new XFA.XfaPlacement(page, node);
                if (borderData != null)
                {
                    borderWidth = borderData.fuii();
                }
                // Four attributes of the template node are converted through XFA.xhx and fuif. The
                // border width is added to the left value and subtracted from the right value.
                borderLeft = new XFA.xhx(page, ((XmlNode)node.Attributes[StringTable.xlq(-319906653)]).Value).fuif() + pageStartPoint.X + borderWidth;
                borderTop = new XFA.xhx(page, ((XmlNode)node.Attributes[StringTable.xlq(-319906626)]).Value).fuif() + pageStartPoint.Y;
                borderRight = new XFA.xhx(page, ((XmlNode)node.Attributes[StringTable.xlq(-319907130)]).Value).fuif() - borderWidth;
                borderBottom = new XFA.xhx(page, ((XmlNode)node.Attributes[StringTable.xlq(-319906596)]).Value).fuif();
                // Converts the top value to a bottom-up position: with a page height of 792, a top
                // of 100 and a bottom value of 20, borderTop becomes 792 - 100 - 20 = 672.
                borderTop = page.Rect.Height - borderTop - borderBottom;
                // Each field contributes a black color setting, an Re operator built from the four
                // values, and a Stroke.
                operators.Add(new DraneZo.Operators.SetRGBColorStroke(System.Drawing.Color.Black));
                operators.Add(new DraneZo.Operators.Re(borderLeft, borderTop, borderRight, borderBottom));
                operators.Add(new DraneZo.Operators.Stroke());
                if (borderData != null)
                {
                    operators.Add(new DraneZo.Operators.BT());
                    string str = borderData.fuij();
                    FontInfo fontObject = null;
                    fontResourceName = string.Empty;
                    FontProgram navigatableStream;
                    // TextLayoutEngine.akun returns, through out parameters, the FontProgram,
                    // FontInfo and resource name used below for the fuij() string, looked up in
                    // the page's fvxh resources.
                    TextLayoutEngine.akun(str, page.Resources.fvxh, out navigatableStream, out fontObject, out fontResourceName);
                    // Caption height is fixed at 10, and y centres it within the bottom value:
                    // with the numbers above, 672 + (20 - 10) / 2 = 677. The text starts at
                    // borderLeft minus the border width.
                    captionFontHeight = 10;
                    y = borderTop + (borderBottom - captionFontHeight) / 2;
                    operators.Add(new DraneZo.Operators.MoveTextPosition(borderLeft - borderWidth, y));
                    operators.Add(new DraneZo.Operators.SelectFont(fontResourceName, captionFontHeight));
                    operators.Add(new DraneZo.Operators.ShowText(-1, new EncodedText(navigatableStream)));
                    operators.Add(new DraneZo.Operators.ET());
                }
            }
            // All operators for the page are added in one call after the loop.
            page.Contents.Add(operators);
        }

        private string GetXmlData(PdfDictionary data)
        {
            string result = string.Empty;
            // Walks upward from a field dictionary through the chain under the second StringTable
            // key, prepending the name stored under the first key at each level, so the outermost
            // name comes first. The walk stops at the first dictionary without the chain key.
            while (data != null)
            {
                if (data.__n7a209ea4a09b862a89c98d92(StringTable.xlq(-319925947)))
                {
                    if (result != string.Empty)
                        result = "" + result;
                    result = data[StringTable.xlq(-319925947)].GetCatalog().__n7902e1504cb0f43bf0ea5045() + result;
                }
                if (!data.__n7a209ea4a09b862a89c98d92(StringTable.xlq(-319946383)))
                    break;
                data = data[StringTable.xlq(-319946383)].GetDictionary();
            }
            return result;
        }

        internal bool RecalculateFields()
        {
            PdfDictionary data;
            bool recalculate = false;
            // The array under this key is the one CalculatedFields writes; when it is absent,
            // nothing is recalculated and the result is false.
            if (_document.fskt.__n7aaefff6d1a14e50643d1c43().__n3fee864fb28a27788eb8ad15().__n7a209ea4a09b862a89c98d92(StringTable.xlq(-320253370)))
            {
                foreach (IPdfValue field in (IEnumerable<IPdfValue>)_document.fskt.__n7aaefff6d1a14e50643d1c43().__n3fee864fb28a27788eb8ad15()[StringTable.xlq(-320253370)].GetArray())
                {
                    data = field.GetDictionary();
                    string bindName = GetXmlData(data);
                    // The string indexer throws ArgumentException for a name that does not
                    // resolve, so this null test only skips results that aren't Field.
                    Field field1 = this[bindName] as Field;
                    if (field1 == null)
                    {
                        continue;
                    }

                    // Every listed field is recalculated, even after one has reported a change;
                    // the result is true if any of them did.
                    if (field1.Recalculate()) recalculate = true;
                }
            }
            return recalculate;
        }

        public IEnumerable<Field> CalculatedFields
        {
            set
            {
                // Replaces the whole list with the given fields in order, stored as a new
                // reference on the form dictionary; fields not passed are dropped from it.
                EntryList pdfArray = new AnnotationAction(_document.fskt.__n7aaefff6d1a14e50643d1c43());
                foreach (Field field in value)
                {
                    pdfArray.__nc1d6208d51180600bbebe22f(field.frgp());
                }
                Host reference = new ModelBase(_document.fskt.__n7aaefff6d1a14e50643d1c43(), _document.fskt.__n7aaefff6d1a14e50643d1c43().ResolveObject().__n451389ff74d41d1e8772bd3b(), 0, pdfArray);
                _document.fskt.__n7aaefff6d1a14e50643d1c43().GetDictionary()[StringTable.xlq(-319932491)].GetDictionary().__neb61de4dcd04124125b0d052(StringTable.xlq(-320253370), reference);
            }
        }

        #region XfaResourceResolver nested class

        internal sealed partial class XfaResourceResolver : erb.erc
        {
            /// <summary>
            /// Multicast delegate lists, changed only through the CompareExchange loops below.
            /// </summary>
            private ResourceStreamDelegate _resourceReader = null;
            private FallbackStreamDelegate _fallbackReader = null;
            private XfaParserOptions _options;

            public XfaResourceResolver(ResourceStreamDelegate reader, FallbackStreamDelegate streamReader, XfaParserOptions options)
            {
                // Both delegates are required; the options are passed to every resource handler
                // call.
                if (reader == null || streamReader == null)
                    throw new ApplicationException(@"Every delegate that is used when resolving URIs is required");
                AddResourceHandler(reader);
                AddFallbackHandler(streamReader);
                _options = options;
            }

            public void AddResourceHandler(ResourceStreamDelegate handler)
            {
                // Lock-free update: combine with the value that was read, then publish only if the
                // field still holds that value. If another thread changed it in between,
                // CompareExchange returns the newer value and the loop retries with it.
                ResourceStreamDelegate current = _resourceReader;
                ResourceStreamDelegate previous;
                do
                {
                    previous = current;
                    // Delegate.Combine with a null previous value yields handler itself, so the
                    // first registration works on an empty field.
                    ResourceStreamDelegate combined = (ResourceStreamDelegate)Delegate.Combine(previous, handler);
                    current = Interlocked.CompareExchange<ResourceStreamDelegate>(ref _resourceReader, combined, previous);
                } while (current != previous);
            }

            public void RemoveResourceHandler(ResourceStreamDelegate handler)
            {
                // Same retry pattern; Delegate.Remove drops the last occurrence of handler and
                // yields null when it was the only one.
                ResourceStreamDelegate current = _resourceReader;
                ResourceStreamDelegate previous;
                do
                {
                    previous = current;
                    ResourceStreamDelegate remaining = (ResourceStreamDelegate)Delegate.Remove(previous, handler);
                    current = Interlocked.CompareExchange<ResourceStreamDelegate>(ref _resourceReader, remaining, previous);
                } while (current != previous);
            }

            public void AddFallbackHandler(FallbackStreamDelegate handler)
            {
                // Same retry pattern as AddResourceHandler, applied to the fallback list.
                FallbackStreamDelegate current = _fallbackReader;
                FallbackStreamDelegate previous;
                do
                {
                    previous = current;
                    FallbackStreamDelegate combined = (FallbackStreamDelegate)Delegate.Combine(previous, handler);
                    current = Interlocked.CompareExchange<FallbackStreamDelegate>(ref _fallbackReader, combined, previous);
                } while (current != previous);
            }

            public void RemoveFallbackHandler(FallbackStreamDelegate handler)
            {
                // Same retry pattern as RemoveResourceHandler, applied to the fallback list.
                FallbackStreamDelegate current = _fallbackReader;
                FallbackStreamDelegate previous;
                do
                {
                    previous = current;
                    FallbackStreamDelegate remaining = (FallbackStreamDelegate)Delegate.Remove(previous, handler);
                    current = Interlocked.CompareExchange<FallbackStreamDelegate>(ref _fallbackReader, remaining, previous);
                } while (current != previous);
            }

            protected override byte[] __ne5e11d2aec33d3216fcd721d(Uri uri, ref string name)
            {
                // With several resource handlers combined, invoking the delegate runs all of them
                // and the stream from the last one is used.
                Stream stream = _resourceReader(uri, _options);
                byte[] result;
                if (stream != null)
                {
                    // A non-null stream is read to its end in 8192-byte chunks and returned as a
                    // single array; a null stream hands the request to the base resolver.
                    byte[] array = new byte[8192];
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        int count;
                        while ((count = stream.Read(array, 0, array.Length)) > 0)
                        {
                            memoryStream.Write(array, 0, count);
                        }
                        result = memoryStream.ToArray();
                    }
                }
                else
                {
                    result = base.__ne5e11d2aec33d3216fcd721d(uri, ref name);
                }
                return result;
            }

            public override Uri __naa0a2d28bd4a19de9b92d269(Uri baseUri, string relativeUri)
            {
                // GetFile calls this to build the URI that each embedded name is compared with.
                return base.__naa0a2d28bd4a19de9b92d269(baseUri, relativeUri);
            }

            protected override byte[] __n72f6c5ad21c343726be290f6(Uri uri, ref string name)
            {
                // Same read-or-fallback logic as the method above, for the other base hook.
                Stream stream = _resourceReader(uri, _options);
                byte[] result;
                if (stream != null)
                {
                    byte[] array = new byte[8192];
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        int count;
                        while ((count = stream.Read(array, 0, array.Length)) > 0)
                        {
                            memoryStream.Write(array, 0, count);
                        }
                        result = memoryStream.ToArray();
                    }
                }
                else
                {
                    result = base.__n72f6c5ad21c343726be290f6(uri, ref name);
                }
                return result;
            }
        }
        #endregion

        #region XfaPackage nested class

        /// <summary>
        /// Holds the serialized XFA packets and font data for one ConvertXfaToAcroForm call.
        /// </summary>
        private sealed class XfaPackage
        {
            internal MemoryStream SourceDatasetsStream;
            internal MemoryStream SourceTemplateStream;
            internal MemoryStream SourceConfigStream;
            internal MemoryStream SourceLocaleSetStream;
            internal MemoryStream SourceXdp;
            internal Dictionary<string, byte[]> Fonts;

            public XfaPackage()
            {
                // Starts with an empty font map; ConvertXfaToAcroForm replaces it with the result
                // of GetFonts.
                Fonts = new Dictionary<string, byte[]>();
            }

            internal void RegisterFontNames(string name, List<string> names)
            {
            }

            private void AddStream(MemoryStream fileMemoryStream, string fileName, lry dictionary)
            {
                if (fileMemoryStream != null)
                {
                    fileMemoryStream.Position = 0;
                    dictionary.dbrw(fileName, fileMemoryStream);
                }
            }

            public void ResetStreamPositions()
            {
                // The locale-set stream is not rewound; ConvertXfaToAcroForm leaves it null and
                // BuildStreamMap does not include it.
                ResetPosition(SourceTemplateStream);
                ResetPosition(SourceDatasetsStream);
                ResetPosition(SourceConfigStream);
                ResetPosition(SourceXdp);
            }

            private void ResetPosition(MemoryStream ms)
            {
                if (ms != null)
                {
                    ms.Seek(0, SeekOrigin.Begin);
                }
            }

            internal Dictionary<uwu.uwv, Stream> BuildStreamMap()
            {
                // Five entries with distinct keys. The ConfigXDP entry is always null, and any
                // packet for which GetPreRender returned null is stored as null.
                Dictionary<uwu.uwv, Stream> result = new Dictionary<uwu.uwv, Stream>();
                result.Add(uwu.uwv.Config, this.SourceConfigStream);
                result.Add(uwu.uwv.Datasets, this.SourceDatasetsStream);
                result.Add(uwu.uwv.Template, this.SourceTemplateStream);
                result.Add(uwu.uwv.ConfigXDP, null);
                result.Add(uwu.uwv.XdpXml, this.SourceXdp);

                return result;
            }
        }
        #endregion

        /// <summary>
        /// Walks a Form's shared _fields list, building each Field on first access and writing it
        /// back so that later reads reuse it.
        /// </summary>
        internal sealed class WidgetEnumerator : IEnumerator<WidgetAnnotation>, IDisposable, IEnumerator
        {
            public WidgetEnumerator(Document acroDoc, List<object> fieldList)
            {
                // -1 means before the first item, so MoveNext must be called before Current.
                currentIndex = -1;
                _acroDoc = acroDoc;
                _acroFieldList = fieldList;
            }

            public bool MoveNext()
            {
                // Document.fslp is given the 1-based number of the next item (currentIndex + 2,
                // which is 1 on the first call); true ends the enumeration early.
                if (Document.fslp(_acroDoc, (currentIndex + 2)))
                    return false;
                currentIndex = currentIndex + 1;
                // Returns false once the index passes the last entry; entries appended to the list
                // during enumeration are still visited.
                return currentIndex < _acroFieldList.Count;
            }

            public void Reset()
            {
                currentIndex = -1;
            }

            public void Dispose()
            {
            }

            object IEnumerator.Current
            {
                get
                {
                    return Current;
                }
            }

            public WidgetAnnotation Current
            {
                get
                {
                    WidgetAnnotation field;
                    int index;
                    // Same 1-based check as MoveNext, applied to the current item.
                    index = currentIndex + 1;
                    if (Document.fslp(_acroDoc, index))
                        throw new IndexOutOfRangeException(DataEntryReader.emmp());
                    field = _acroFieldList[currentIndex] as WidgetAnnotation;
                    if (field == null)
                    {
                        // The raw entry becomes a Field and is stored back into the shared list;
                        // unlike GetFieldByIndex, the name cache is not updated.
                        field = Field.CreateField(_acroFieldList[currentIndex] as ModelBase, _acroDoc);
                        _acroFieldList[currentIndex] = field;
                    }
                    return field;
                }
            }

            #region Private Fields
            int currentIndex;
            Document _acroDoc;
            List<object> _acroFieldList;
            #endregion
        }
        /// <summary>
        /// Flatten settings class. Get or sets settings for flattening a form.
        /// </summary>
        public class FlattenSettings
        {
            private bool updateAppearances;
            private bool callEvents;
            private bool hideButtons;

            /// <summary>
            /// Initializes a new instance of the FlattenSettings class.
            /// </summary>
            public FlattenSettings()
            {
                // CallEvents defaults to true, while UpdateAppearances and HideButtons default to
                // false.
                callEvents = true;
            }

            /// <summary>
            /// Gets or sets, update form fields appearances before flattening.
            /// </summary>
            public bool UpdateAppearances
            {
                get { return updateAppearances; }
                set { updateAppearances = value; }
            }

            /// <summary>
            /// Gets or sets, call formfield oncalculate and onformat events before flattening.
            /// </summary>
            public bool CallEvents
            {
                get { return callEvents; }
                set { callEvents = value; }
            }

            /// <summary>
            /// Gets or sets, to hide xfa buttons with "Print" .. "Reset" .. "Save" type
            /// </summary>
            public bool HideButtons
            {
                // Read by FlattenXfaFields to decide whether XFA.fuhs is applied to matching
                // templates.
                get { return hideButtons; }
                set { hideButtons = value; }
            }
        }
    }
}
