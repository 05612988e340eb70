using System;
using System.IO;
using System.Collections.Generic;
using DraneZo.Forms;
using DraneZo.Engine.IO.ConvertStrategies.ConvertHelpers;
using Font = DraneZo.Text.Font;
using Rectangle = DraneZo.Rectangle;

namespace DraneZo.Annotations
{
    /// <summary> Implements "Widget" annotation.</summary>
    public class WidgetAnnotation : Annotation
    {
        /// <summary> 
        /// Form fields flags. 
        /// </summary> 
        ///<remarks>Only for value type fields</remarks> 
        protected int Flags;

        /// <summary>
        /// Internal field to keep actions to perform when the annotation is activated.
        /// </summary>
        private PdfAction _onActivated;

        /// <summary>
        /// Internal field to keep actions for annotation.
        /// </summary>
        private AnnotationActionCollection _actionCollection;

        /// <summary>
        /// Default appearance.
        /// </summary>
        private DefaultAppearance _da;

        /// <summary>
        /// Internal field to keep a parent field.
        /// </summary>
        private Forms.Field _parent;

        /// <summary> Strategy implementation internal constructor.</summary>
        internal WidgetAnnotation(IElementNode2 engineObject, Document document) : base(engineObject, document)
        {
            _actionCollection = new AnnotationActionCollection(GetEngineObject());
            if (Flags != 0) GetEngineDictionary().Add(StringTable2.GetString(734274903), new PdfNumber(Flags));
        }

        /// <summary> Default empty constructor. </summary>
        public WidgetAnnotation(Document doc) : base(doc)
        {
            // This binds to the current engine object. InitializeDictionary replaces it later.
            _actionCollection = new AnnotationActionCollection(GetEngineObject());
        }

        ///<summary> Gets or sets actions to perform when the annotation is activated.</summary>
        public PdfAction OnActivated
        {
            get
            {
                // This lazy read happens once. Later dictionary changes are not seen until the
                // setter replaces the cache.
                if (_onActivated == null && GetEngineDictionary().ContainsKey(StringTable2.GetString(734847984)))
                {
                    _onActivated = PdfAction.Create(GetEngineDictionary()[StringTable2.GetString(734847984)].GetContent());
                }
                return _onActivated;
            }
            set
            {
                _onActivated = value;
                if (value != null)
                {
                    if (_onActivated.GetActionObject() == null)
                        _onActivated.SetActionObject(_onActivated.GetActionObject());
                    GetEngineDictionary().Set(StringTable2.GetString(734847984), _onActivated.GetActionObject());
                }
                else
                    GetEngineDictionary().Remove(StringTable2.GetString(734847984));
            }
        }

        /// <summary>
        /// Gets collection of possible actions
        /// </summary>
        public AnnotationActionCollection Actions { get { return _actionCollection; } }

        /// <summary>
        /// Gets or sets highlighting mode
        /// </summary>
        public HighlightingMode Highlighting
        {
            get { return HighlightingModeConverter.FromName(DictionaryValueReader.GetName(GetEngineDictionary(), StringTable2.GetString(734960342))); }
            set { GetEngineDictionary().Set(StringTable2.GetString(734960342), new NameValue(HighlightingModeConverter.ToName(value))); }
        }

        /// <summary>
        /// Gets parent field.
        /// </summary>
        public Field Parent
        {
            get
            {
                // The parent is resolved once and cached. SetParentField overrides it.
                if (_parent == null)
                    _parent = Forms.Field.GetInheritableAttribute(GetEngineDictionary()[StringTable2.GetString(734732724)] as IElementNode2, null) as Field;
                return _parent;
            }
        }

        internal void SetParentField(Field field) => _parent = field;


        /// <summary>
        /// Give derivative Fields and Widgets the inheritable parent's font Resources. 
        /// Gets reference to resourceName in font dictionary
        /// </summary>
        private string GetResourceName(Font f)
        {
            // The font is marked as not subset before it is matched or registered.
            f.IsSubset = false;
            string s = null;
            // If DefaultResources is null, GetDefaultResources is consulted. The loop then reads
            // DefaultResources again, so it relies on that property being populated. Returns null
            // when no default resources exist.
            if ((OwnerDocument.Form.DefaultResources ?? OwnerDocument.Form.GetDefaultResources()) != null)
            {
                foreach (string resourceName in OwnerDocument.Form.DefaultResources.Fonts.GetResourceDictionary().GetKeys())
                {
                    var actualfont = OwnerDocument.Form.DefaultResources.Fonts[resourceName];
                    // Fonts are matched by resolved object handle, not by name. The first matching
                    // resource name wins.
                    if (f.ResolveFontObject().GetHandle() != actualfont.ResolveFontObject().GetHandle()) continue;
                    s = resourceName;
                    break;
                }
                // With no match, the font is registered and Add supplies the new resource name.
                if (s == null)
                    OwnerDocument.Form.DefaultResources.Fonts.Add(f, out s);
            }
            return s;
        }

        /// <summary>
        /// Gets or sets default appearance
        /// </summary> 
        public DefaultAppearance DefaultAppearance
        {
            get
            {
                if (_da == null)
                {
                    if (GetEngineDictionary().ContainsKey(StringTable2.GetString(734273416)))
                    {
                        _da = new DefaultAppearance(GetEngineDictionary()[StringTable2.GetString(734273416)]);
                    }
                    else if (GetEngineDictionary().ContainsKey(StringTable2.GetString(734733900)))
                    {
                        // Only a locked entry is consulted. The appearance text comes from the
                        // first item's owner, and only when that owner is read-only and has its
                        // own appearance entry.
                        if (GetEngineDictionary()[StringTable2.GetString(734733900)].IsLocked())
                        {
                            var n = GetEngineDictionary()[StringTable2.GetString(734733900)].GetOwner();
                            if (n.GetCount() > 0)
                            {
                                IDocumentNode first = n[0];
                                if (first.IsValid())
                                    first = first.GetAncestor().GetParent3();

                                if (first.IsReadOnly() && first.GetContent().ContainsKey(StringTable2.GetString(734273416)))
                                {
                                    _da = new DefaultAppearance(first.GetContent()[StringTable2.GetString(734273416)]);
                                }
                            }
                        }
                    }
                    else if (GetEngineDictionary().ContainsKey(StringTable2.GetString(734732724)))
                    {
                        IDocumentNode par;
                        if (GetEngineDictionary()[StringTable2.GetString(734732724)].IsValid())
                            par = GetEngineDictionary()[StringTable2.GetString(734732724)].GetAncestor().GetOwner2();
                        else
                            par = GetEngineDictionary()[StringTable2.GetString(734732724)];

                        if (par.IsReadOnly())
                        {
                            IPdfDictionary2 dict = par.GetContent();
                            if (dict.ContainsKey(StringTable2.GetString(734273416)))
                            {
                                _da = new DefaultAppearance(dict[StringTable2.GetString(734273416)]);
                            }
                        }
                    }

                    //if the widget field does not have DA, it has to create a new DA
                    if (_da == null)
                        _da = new DefaultAppearance(GetEngineDictionary());
                }

                return _da;
            }
            set
            {
                // A value of null throws here. FontName is derived from Font only when the caller
                // gave no name.
                if (value.FontName == null && value.Font != null)
                    value.FontName = GetResourceName(value.Font);

                var primitive = value.GetAppearancePrimitive(GetEngineDictionary());
                GetEngineDictionary().Set(StringTable2.GetString(734273416), primitive);
                // The cache is cleared rather than set to value, so the next get re-reads the
                // written primitive.
                _da = null; // Reset value to read again

                // When the entry is locked, the same primitive is copied to every item, so the
                // items stay consistent with this widget.
                if (GetEngineDictionary().ContainsKey(StringTable2.GetString(734733900)))
                {
                    if (GetEngineDictionary()[StringTable2.GetString(734733900)].IsLocked())
                    {
                        foreach (IDocumentNode data in GetEngineDictionary()[StringTable2.GetString(734733900)].GetOwner())
                        {
                            IPdfDictionary2 varObj;
                            if (data.IsValid())
                                varObj = data.GetAncestor().GetParent3().GetContent();
                            else
                                varObj = data.GetContent();

                            varObj.Set(StringTable2.GetString(734273416), primitive);
                        }
                    }
                }
                Save();
            }
        }

        /// <summary> 
        /// Gets or sets readonly flag. Possible for fields of any type.
        /// Field ReadOnly has value true if it's read only and false if it's read write.
        /// </summary> 
        public bool ReadOnly
        {
            get
            {
                // Bit 1 is read-only. With Flags=5, ReadOnly is true.
                if (GetEngineObject() == null) return (Flags & 1) != 0;
                return (GetFieldFlags(GetEngineObject()) & 1) != 0;
            }
            set { SetFieldFlag(1, value); }
        }

        /// <summary> 
        /// Gets or sets required flag. Possible for fields of any type.
        /// Field Required has value true if it's required and false if it's optional.
        /// </summary> 
        public bool Required
        {
            get
            {
                // Bit 2 is required. With Flags=5, Required is false.
                if (GetEngineObject() == null) return (Flags & 2) != 0;
                return (GetFieldFlags(GetEngineObject()) & 2) != 0;
            }
            set { SetFieldFlag(2, value); }
        }

        /// <summary> 
        /// Gets or sets noexportable flag. Possible for fields of any type.
        /// Field Noexportable has value true if it's exportable and false if it's not exportable.
        /// </summary> 
        public bool Exportable
        {
            get
            {
                // Bit 4 is stored inverted as a no-export flag. With Flags=5, Exportable is false.
                if (GetEngineObject() == null) return (Flags & 4) == 0;
                return (GetFieldFlags(GetEngineObject()) & 4) == 0;
            }
            // The value is negated because bit 4 marks the field as not exportable.
            set { SetFieldFlag(4, !value); }
        }

        /// <summary> 
        /// Return the type of Annotation.
        /// Value for Widget Annotation
        /// See also <see cref="AnnotationType"/>
        /// </summary> 
        public override AnnotationType AnnotationType => AnnotationType.Widget;

        internal bool HasDigitalSignature()
        {
            // This is true only for a signature field having an entry whose filter type is the
            // certification type.
            Forms.SignatureField s = this as Forms.SignatureField;
            if (s != null && s.Signature != null && s.Signature.GetEntries() != null)
                foreach (SignatureEntry entry in s.Signature.GetEntries())
                    if (entry.GetFilterType().ToString() == SignatureFilterNames.DocCertType) return true;
            return false;
        }

        /// <summary> Calls IAnnotationSelector.Visit for the annotation.</summary>
        public override void Accept(AnnotationSelector visitor) => visitor.Visit(this);

        internal override void InitializeDictionary(IDataSource dataSource, Rectangle rect)
        {
            // The base dictionary must exist before the subtype and flags can be added.
            base.InitializeBaseDictionary(dataSource, rect);
            // Subtype is required for widget annotation
            GetEngineDictionary().Add(StringTable2.GetString(734735728), new NameValue(StringTable2.GetString(734275385)));
            if (Flags != 0) GetEngineDictionary().Add(StringTable2.GetString(734274903), new PdfNumber(Flags));
            // The collection is rebuilt because it is bound to the engine object present at
            // construction.
            _actionCollection = new AnnotationActionCollection(GetEngineObject());
        }

        /// <summary> Get the field flag.</summary> 
        internal static int GetFieldFlags(IDocumentNode node) => DictionaryValueReader.GetInt(node.GetContent(), StringTable2.GetString(734274903), 0);

        /// <summary> Change the field flag.</summary> 
        internal void SetFieldFlag(int b, bool v)
        {
            // Before an engine object exists, bits are kept in Flags. InitializeDictionary writes
            // them out when non-zero.
            if (GetEngineObject() != null)
            {
                int f = DictionaryValueReader.GetInt(GetEngineDictionary(), StringTable2.GetString(734274903), 0);
                // A missing entry reads as 0. For example, f=6, b=2: setting gives 6, clearing
                // gives 4.
                GetEngineDictionary().Set(StringTable2.GetString(734274903), v ? new PdfNumber(f | b) : new PdfNumber(f & ~b));
            }
            else
            {
                Flags = v ? Flags | b : Flags & ~b;
            }
        }

        /// <returns>New appearance object.</returns> 
        internal override XForm BuildAppearanceForm(string n, Annotation a)
        {
            AppearanceDictionary ap = a.Appearance;
            IElementNode2 states = null;

            if (GetEngineDictionary().ContainsKey(StringTable2.GetString(734794835)))
            {
                var appearances = GetEngineDictionary()[StringTable2.GetString(734794835)].GetContent();
                if (appearances != null && appearances.ContainsKey(n))
                    states = appearances[n].GetAncestor();
            }

            if (states != null)
            {
                if (states.GetContent().ContainsKey(StringTable2.GetString(734295440)))
                {
                    // A stored width that differs from the widget's current width makes the cached
                    // state stale. Removing entry n makes ap[n] below return null, so the form is
                    // rebuilt for the new size.
                    if (states.GetContent()[StringTable2.GetString(734295440)].GetItems().GetIntValue() != GetEngineObject().GetWidth())
                        GetEngineDictionary()[StringTable2.GetString(734794835)].GetContent().Remove(n);
                }
                else
                {
                    // A state with no recorded width is stamped with the current width, so the
                    // next call can detect a resize.
                    states.GetContent().Set(StringTable2.GetString(734295440), new PdfNumber(GetEngineObject().GetWidth()));
                }
            }

            XForm form = ap[n];
            if (form == null)
            {
                form = XForm.CreateNewForm((IDataSource)GetEngineObject());
                form.GetResources().Fonts.AddStandardFont(StringTable2.GetString(735013592), StringTable2.GetString(734590504));
                ap[n] = form;

                // Adding the form through ap[n] creates the state entry, so it can be looked up
                // here and stamped with the width used for the staleness check above.
                states = a.GetEngineDictionary()[StringTable2.GetString(734794835)].GetContent()[n].GetAncestor();
                states.GetContent().Set(StringTable2.GetString(734295440), new PdfNumber(GetEngineObject().GetWidth()));
            }

            // This rotates the unrotated box, then shifts it so its lower-left corner sits at the
            // origin. For a quarter turn, a 100×20 widget yields a 20×100 BBox.
            Matrix m = Matrix.Rotation(Matrix.GetAngle(a.Characteristics.Rotate));
            Rectangle r = new Rectangle(0, 0, a.Rect.Width, a.Rect.Height, true);
            r = m.Transform(r);
            m.E = -r.LLX;
            m.F = -r.LLY;
            form.Matrix = m;
            form.BBox = new Rectangle(0, 0, r.Width, r.Height, true);
            // Contents are always emptied, so callers draw into a blank form whether it was reused
            // or newly created.
            ClearContents(form.Contents);
            return form;
        }

        internal override void ClearContents(OperatorCollection collection)
        {
            collection.Clear();
        }

        internal override void DrawAppearance(Annotation a)
        {
            // Nothing is drawn when appearances are suppressed or generation is disabled, so any
            // existing appearance stays untouched.
            if (SuppressAppearance)
            {
                return;
            }

            if (!IsGenerateAppearance())
            {
                return;
            }

            var form = BuildAppearanceForm(StringTable2.GetString(734960382), a);
            // Usage is ended in finally, so Begin/End stay paired even when CreateContent throws.
            Document.BeginContentUsage();
            try
            {
                form.Contents.Add(CreateContent(new Annotation.AnnotationState(StringTable2.GetString(734960382)), a));
            }
            finally
            {
                Document.EndContentUsage();
            }
        }


        internal override System.Drawing.Color GetBackgroundColor()
        {
            var backgroundColor = System.Drawing.Color.Empty;
            if (Characteristics != null)
            {
                // A fully transparent background counts as none and yields Color.Empty.
                if (Characteristics.Background.A != 0)
                    backgroundColor = Characteristics.Background;
            }

            return backgroundColor;
        }

        /// <summary>
        /// Gets CheckBox checked state name.
        /// </summary>
        public String GetCheckedStateName()
        {
            if (States == null)
            {
                return string.Empty;
            }

            foreach (var stateName in States.Keys)
            {
                // Names with this suffix are skipped. The first remaining key in States order
                // wins.
                if (stateName.EndsWith(string.Format(StringTable2.GetString(734827997), StringTable2.GetString(734295434))))
                {
                    continue;
                }

                // With no dot, IndexOf gives -1, so the whole name is returned.
                string checkStateName = stateName.Substring(stateName.IndexOf('.') + 1);
                return checkStateName;
            }

            // Empty is returned when every state name is skipped or there are none.
            return string.Empty;
        }

        internal override FieldExportData ExportToFieldData(out FieldSerializationResult result, ExportFieldsOptions settings)
        {
            var jsonFieldData = base.ExportToFieldData(out result, settings);

            // Highlighting and appearance are exported only when present, so defaults are not
            // written out.
            if (GetEngineDictionary().ContainsKey(StringTable2.GetString(734960342))) jsonFieldData.HighlightingMode = Highlighting;
            if (GetEngineDictionary().ContainsKey(StringTable2.GetString(734273416))) jsonFieldData.DefaultAppearance = DefaultAppearance.Text;

            return jsonFieldData;
        }

        internal override FieldSerializationResult ImportFromFieldData(FieldExportData jsonFieldData, FieldImportOptions options)
        {
            var importResult = base.ImportFromFieldData(jsonFieldData, options);

            var highlightingMode = jsonFieldData.HighlightingMode;
            // An absent highlighting mode leaves the current one unchanged.
            if (highlightingMode.HasValue)
            {
                Highlighting = highlightingMode.Value;
            }

            if (jsonFieldData.DefaultAppearance != null)
            {
                // The raw appearance text is stored first. Rebuilding through the setter then
                // resolves the font name, updates items and saves.
                GetEngineDictionary().Set(StringTable2.GetString(734273416), new FontNameDecoder((IDataSource)GetEngineDictionary(), jsonFieldData.DefaultAppearance));
                //in case we use new appearances, we should create new default appearance
                DefaultAppearance = new DefaultAppearance(GetEngineDictionary());
            }

            return importResult;
        }

        /// <summary>
        /// Exports the current field and all its descendants to the JSON stream.
        /// </summary>
        /// <param name="stream">JSON stream to write.</param>
        /// <param name="options">Optional JSON export parameters.</param>
        /// <returns>Array of JSON primitives. First items for current field, other for descendants.</returns>
        public IEnumerable<FieldSerializationResult> ExportToJson(Stream stream, ExportFieldsToJsonOptions options = null)
        {
            // Null options fall back to default export settings.
            if (stream == null)
                throw new ArgumentNullException(StringTable2.GetString(734295476));

            var settings = options ?? new ExportFieldsToJsonOptions();

            return JsonFieldExporter.Export(stream, this, settings);
        }

        /// <summary>
        /// Exports the current field and all its descendants to the JSON file.
        /// </summary>
        /// <param name="fileName">JSON file name to create.</param>
        /// <param name="options">Optional JSON export parameters.</param>
        /// <returns>Array of JSON primitives. First items for current field, other for descendants.</returns>
        public IEnumerable<FieldSerializationResult> ExportToJson(string fileName, ExportFieldsToJsonOptions options = null)
        {
            IEnumerable<FieldSerializationResult> result = null;
            // File.Create overwrites an existing file. The stream is closed before the result is
            // returned.
            using (var stream = File.Create(fileName))
            {
                var settings = options ?? new ExportFieldsToJsonOptions();

                result = JsonFieldExporter.Export(stream, this, settings);
            }

            return result;
        }


    }

    /// <summary>
    /// XYZ destination explicit destination.
    /// This option is not thread-safe while reading, so need to get Left, Top, Zoom properties in synchronized context.
    /// </summary>
    public sealed partial class XYZExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Left position on the page, in points.
        /// </summary>
        public double Left
        {
            get
            {
                // Left, Top and Zoom read entries 2, 3 and 4 of the destination.
                return GetNumber(2);
            }
        }

        /// <summary>
        /// Upper position on the page, in points.
        /// </summary>
        public double Top
        {
            get
            {
                return GetNumber(3);
            }
        }

        /// <summary>
        /// Zoom position, in percents, where 100 means 100%.
        /// </summary>
        public double Zoom
        {
            get
            {
                return GetNumber(4);
            }
        }

        /// <returns>Transformed point by Page.Rotate.</returns>
        static Point ConvertPointByRotation(Page page, Point p)
        {
            // An unrotated page returns the point unchanged.
            if (page.Rotate != 0)
            {
                Matrix m = Matrix.Rotation(Matrix.GetAngle(page.Rotate));
                Rectangle r = m.Transform(page.GetPageRect(true));
                // This uses the same shift as the appearance matrix: the rotated page box is moved
                // to start at the origin, keeping points on the rotated page non-negative.
                m.E = m.E - r.LLX;
                m.F = m.F - r.LLY;
                p = m.Transform(p);
            }
            return p;
        }

        /// <summary> Creates XYZ destination for defined page and position. </summary> 
        /// <param name="page">Page where created link located.</param> 
        /// <param name="left">Left position from the lower left corner of the page in points,
        ///     when page is not rotated.</param>
        /// <param name="top">Top position from the lower left corner of the page in points,
        ///     when page is not rotated.</param>
        /// <param name="zoom">Zoom scale. 0 is equal to previous document view.</param>
        /// <param name="considerRotation">Specifies that defined left and top values are already relative to rotated page.</param> 
        /// <returns>XYZ destination</returns> 
        public static XYZExplicitDestination CreateDestination(Page page, double left, double top, double zoom, bool considerRotation)
        {
            var p = new Point(left, top);
            // Only when considerRotation is true is the point mapped through the page rotation.
            // Otherwise left and top are stored as given.
            if (considerRotation)
                p = ConvertPointByRotation(page, p);
            return new XYZExplicitDestination(page, p.X, p.Y, zoom);
        }

        /// <summary>
        /// Create destination to upper left corner of page where zoom scale equals defined.
        /// </summary>
        /// <param name="page">Page where created link located.</param>
        /// <param name="zoom">Zoom scale. 0 is equal to previous document view.</param>
        /// <returns>XYZ destination</returns>
        public static XYZExplicitDestination CreateDestinationToUpperLeftCorner(Page page, double zoom)
        {
            var box = page.GetPageRect(true);
            // The point (0, height) is the upper-left corner of the unrotated page. It is passed
            // with considerRotation true so it follows the page rotation.
            return CreateDestination(page, 0, box.Height, zoom, true);
        }

        /// <summary>
        /// Create destination to upper left corner of page where zoom scale equals previous Document view.
        /// </summary>
        /// <param name="page">Page where created link located.</param>
        /// <returns>XYZ destination</returns>
        public static XYZExplicitDestination CreateDestinationToUpperLeftCorner(Page page)
        {
            // Zoom 0 keeps the previous document view.
            return CreateDestinationToUpperLeftCorner(page, 0);
        }

        /// <summary>Returns visual image of explicit destination.</summary>
        public override string ToString()
        {
            return string.Format(Culture, StringTable2.GetString(734295457), PageNumber, Left, Top, Zoom);
        }
    }
}
