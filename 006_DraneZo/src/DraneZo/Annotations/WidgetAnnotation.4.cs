/*
 * Wraps a widget annotation's engine dictionary and exposes its activation action, its action
 * collection, its highlighting mode, its parent field, its default appearance and its field flag
 * bits, and it builds the widget's normal appearance stream. Most properties read and write
 * entries of GetEngineDict() directly, and a few keep the parsed object in a private field until a
 * setter replaces or clears it. Flag bits stay in the Flags field while there is no engine object
 * and live in the dictionary once there is one, so the flag properties choose their source by
 * whether GetEngineObject() is null. RenderAppearance asks GetAppearanceStream for an emptied
 * XForm, sized and rotated to the annotation, and then fills it. Export and import of field data
 * carry the highlighting and default appearance along with the base class data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DraneZo.Annotations
{
/// <summary>
/// Class for widget annotation
/// </summary>
public class WidgetAnnotation : Annotation
{
/// <summary>
/// Field flags
/// </summary>
protected int Flags;

/// <summary>
/// Cached action that the OnActivated getter builds on first read and its setter replaces or
/// clears.
/// </summary>
private PdfAction _onActivated;
private AnnotationActionCollection _actions;
/// <summary>
/// Cache filled by the DefaultAppearance getter; the setter resets it to null so that the next read
/// rebuilds it from the dictionary.
/// </summary>
private DefaultAppearance _defaultAppearance;
/// <summary>
/// Set either by SetParentField or on first read of Parent.
/// </summary>
private DraneZo.Forms.Field _parent;

internal WidgetAnnotation(IDrawingContext dictionary, Document doc) : base(dictionary, doc)
{
    // The collection is built over the same engine object, so actions added through it land in
    // this widget's dictionary; Initialize rebuilds it for a newly created object.
    _actions = new AnnotationActionCollection(GetEngineObject());
    // Flags is written only when nonzero, so a widget with no bits set gets no flags entry.
    if (Flags != 0)
        GetEngineDict().Add(StringTable2.GetString2(-1500234527), new PdfNumberObject(Flags));
}

/// <summary>
/// Create new instance of WidgetAnnotation
/// </summary>
/// <param name="doc"></param>
public WidgetAnnotation(Document doc) : base(doc)
{
    _actions = new AnnotationActionCollection(GetEngineObject());
}
/// <summary>
/// Gets or sets action is performed, when the annotation is activated.
/// </summary>
public PdfAction OnActivated
{
    get
    {
        // The action is parsed only when nothing is cached and the key exists; after that the
        // cached object is returned even if the dictionary entry changes.
        if (_onActivated == null && GetEngineDict().ContainsKey(StringTable2.GetString2(-1499679015)))
            _onActivated = PdfAction.CreateAction(GetEngineDict()[StringTable2.GetString2(-1499679015)].GetCollection());
        return _onActivated;
    }
    set
    {
        _onActivated = value;
        if (value != null)
        {
            // An action without an engine object is bound first, so that there is an object to
            // store under the key.
            if (_onActivated.GetEngineObject() == null)
                _onActivated.Bind(_onActivated.GetEngineObject());
            // Set replaces any existing entry; assigning null removes the key, and the getter then
            // returns null.
            GetEngineDict().Set(StringTable2.GetString2(-1499679015), _onActivated.GetEngineObject());
                
        }
        else
            GetEngineDict().Remove(StringTable2.GetString2(-1499679015));
    }    
}

/// <summary>
/// Gives a collection of annotation actions to bind actions triggered by different events
/// related to annotation. Actions are identified based on there names.
/// </summary>
public AnnotationActionCollection Actions
{
    get { return _actions; }
}

/// <summary>
/// Gets/Sets annotation highliting mode (i.e. how button annotation reacts to mouse click)
/// </summary>
public HighlightingMode Highlighting
{
    // The getter maps the stored name through HighlightingModeMapper.FromName, and the setter
    // writes HighlightingModeMapper.ToName(value) back as a PdfName.
    get { return HighlightingModeMapper.FromName(DoubleComparer.GetName(GetEngineDict(), StringTable2.GetString2(-1499532251))); }
    set
    {
        GetEngineDict().Set(StringTable2.GetString2(-1499532251), new PdfName(HighlightingModeMapper.ToName(value)));
    }
}

/// <summary>
/// Gets parent field
/// </summary>
public DraneZo.Forms.Field Parent
{
    get
    {
        // The entry is cast with "as", so a value that is not an IDrawingContext reaches
        // FromDictionary as null; a null result leaves _parent empty, and the lookup repeats on
        // the next read.
        if (_parent == null)
            _parent = DraneZo.Forms.Field.FromDictionary(GetEngineDict()[StringTable2.GetString2(-1499779336)] as IDrawingContext, Owner) as DraneZo.Forms.Field;
        return _parent;
    }
}

internal void SetParentField(DraneZo.Forms.Field parent)
{
    _parent = parent;
}

/// <summary>
/// Returns the resource name of a font in the form's default resources, or in GetResources() when
/// those are null, whose effective program has the same font name; otherwise it adds the font and
/// returns the new name, or null when neither resource set exists.
/// </summary>
private string AddFontToResources(DraneZo.Text.Font font)
{
    bool oldIsSubset = font.IsSubset;
        
    string res = null;
    var resources = Owner.Form.DefaultResources ?? Owner.Form.GetResources();
    if (resources != null)
    {
        // The keys are copied with ToList before the loop, and the first matching name wins.
        foreach (var name in resources.Fonts.GetKeys().ToList())
        {
            var resource = resources.Fonts[name];
            if (font.GetEffectiveProgram().GetFontName() == resource.GetEffectiveProgram().GetFontName())
            {
                res = name;
                break;
            }
        }

        if (res == null)
        {
            // IsSubset is cleared only while the font is added, then restored, so the caller's
            // font keeps its setting.
            font.IsSubset = false;
            resources.Fonts.Add(font, out res);
            font.IsSubset = oldIsSubset;
        }
    }
    return res;
}

/// <summary>
/// Gets/Sets DA entry that determines default appearance stream for text annotations.
/// </summary>
public DefaultAppearance DefaultAppearance
{
    get
    {            
        // Lookup order: the widget's own entry; otherwise the first element of the array entry;
        // otherwise the parent's entry; failing all of these, a DefaultAppearance over the
        // widget's own dictionary.
        if (_defaultAppearance == null)           
        {
            if (GetEngineDict().ContainsKey(StringTable2.GetString2(-1500236069)))
                _defaultAppearance = new DefaultAppearance(GetEngineDict()[StringTable2.GetString2(-1500236069)]); //field itself
            else
            {
                if (GetEngineDict().ContainsKey(StringTable2.GetString2(-1499779703)))
                {
                    // The array is read only when IsDeleted() is true, and it is used only when it
                    // is non-empty.
                    if (GetEngineDict()[StringTable2.GetString2(-1499779703)].IsDeleted())
                    {
                        var kidsArray = GetEngineDict()[StringTable2.GetString2(-1499779703)].GetRange();
                        if (kidsArray.Count() > 0)
                        {
                            var firstKid = kidsArray[0];
                            // A reference element is followed through GetOwnerStyle().GetTarget()
                            // before its dictionary is checked.
                            if (firstKid.IsReference())
                                firstKid = firstKid.GetOwnerStyle().GetTarget();

                            if (firstKid.IsReadOnly() && firstKid.GetCollection().ContainsKey(StringTable2.GetString2(-1500236069))) //annot widget
                                _defaultAppearance = new DefaultAppearance(firstKid.GetCollection()[StringTable2.GetString2(-1500236069)]);
                        }
                    }
                }
                else if (GetEngineDict().ContainsKey(StringTable2.GetString2(-1499779336)))
                {
                    // The parent entry may be direct or a reference; either way it is resolved to
                    // a node before its dictionary is read.
                    IDocumentNode2 resolved;
                    // ReSharper disable once ConvertIfToOrExpression
                    if (GetEngineDict()[StringTable2.GetString2(-1499779336)].IsReference())
                        resolved = GetEngineDict()[StringTable2.GetString2(-1499779336)].GetOwnerStyle().Resolve();
                    else
                        resolved = GetEngineDict()[StringTable2.GetString2(-1499779336)];
                    if (resolved.IsReadOnly())
                    {
                        var parentField = resolved.GetCollection();
                        if (parentField.ContainsKey(StringTable2.GetString2(-1500236069)))
                            _defaultAppearance = new DefaultAppearance(parentField[StringTable2.GetString2(-1500236069)]);
                    }
                }

                // This fallback means the getter never returns null.
                if (_defaultAppearance == null)
                    _defaultAppearance = new DefaultAppearance(GetEngineDict());
            }
        }

        return _defaultAppearance;            
    }
    set
    {            
        // When only a Font is given, registering it in the form resources supplies the name;
        // FontName stays null if there are no resources.
        if (value.FontName == null && value.Font != null)
            value.FontName = AddFontToResources(value.Font);

        // One serialized object is shared by the widget and by every element of the array entry
        // below.
        var pdfObject = value.ToPdfObject(GetEngineDict());
        GetEngineDict().Set(StringTable2.GetString2(-1500236069), pdfObject);
        // The cache is cleared rather than set to value, so the next read parses what was actually
        // written.
        _defaultAppearance = null;

        if (GetEngineDict().ContainsKey(StringTable2.GetString2(-1499779703)))
        {
            if (GetEngineDict()[StringTable2.GetString2(-1499779703)].IsDeleted())
            {
                // Each element, direct or a reference, gets the same object under the same key.
                foreach (IDocumentNode2 kid in GetEngineDict()[StringTable2.GetString2(-1499779703)].GetRange())
                {
                    IObjectDictionary kidDict;
                    // ReSharper disable once ConvertIfToOrExpression
                    if (kid.IsReference())
                        kidDict = kid.GetOwnerStyle().GetTarget().GetCollection();
                    else
                        kidDict = kid.GetCollection();
                        
                    kidDict.Set(StringTable2.GetString2(-1500236069), pdfObject);
                }
            }
        }

        // Dirty runs once, after the widget and all of its elements are written.
        Dirty();
    }
}

/// <summary>
/// Gets/Sets a value indicating whether the field is read-only.
/// </summary>
public bool ReadOnly
{
    // Bit 1 is ReadOnly, bit 2 is Required, and bit 4 is inverted for Exportable; for flags 5,
    // ReadOnly is true, Required is false and Exportable is false.
    get { return GetEngineObject() == null ? (Flags & 1) != 0 : (GetFlags(GetEngineObject()) & 1) != 0; }
    set { SetFlag(1, value); }
}

/// <summary>
/// Gets/Sets a value indicating whether the field is required. It must be exported during submitting the actions.
/// </summary>
public bool Required
{
    get { return GetEngineObject() == null ? (Flags & 2) != 0 : (GetFlags(GetEngineObject()) & 2) != 0; }
    set { SetFlag(2, value); }
}

/// <summary>
/// Gets/Sets a value indicating whether the field is exportable when the actions are submitted.
/// </summary>
public bool Exportable
{
    get { return GetEngineObject() == null ? (Flags & 4) == 0 : (GetFlags(GetEngineObject()) & 4) == 0; }
    // Exportable true clears bit 4, and false sets it.
    set { SetFlag(4, !value); }
}

/// <summary>
/// Gets the annotation type
/// </summary>
public override AnnotationType AnnotationType
{
    get { return AnnotationType.Widget; }
}

internal bool IsSigned()
{
    // Only a SignatureField can count as signed; any other widget returns false.
    var sig = this as DraneZo.Forms.SignatureField;

    if ((sig == null || sig.Signature == null) || sig.Signature.GetEntries() == null)
    {
        return false;
    }
    foreach (var item in sig.Signature.GetEntries())
    {
        // Returns true at the first entry whose sub-filter string equals
        // SignatureConstants.SubFilter.
        if (item.GetSubFilter().ToString() == SignatureConstants.SubFilter) return true;
    }
    return false;
}

/// <summary>
/// Accepts visitor
/// </summary>
/// <param name="visitor">Instance of AnnotationSelector class</param>
public override void Accept(AnnotationSelector visitor)
{
    visitor.Visit(this);
}

internal override void Initialize(IDocumentNode dict, Rectangle newRect)
{
    base.InitializeDictionary(dict, newRect);
    // Adds a fixed name entry and any nonzero flags gathered in Flags before the engine object
    // existed, then rebuilds _actions over the new object.
    GetEngineDict().Add(StringTable2.GetString2(-1499769950), new PdfName(StringTable2.GetString2(-1500234173)));
    if (Flags != 0)
        GetEngineDict().Add(StringTable2.GetString2(-1500234527), new PdfNumberObject(Flags));

    _actions = new AnnotationActionCollection(GetEngineObject());
}

internal static int GetFlags(IDocumentNode2 field)
{
    // A missing entry reads as 0.
    return DoubleComparer.GetInt(field.GetCollection(), StringTable2.GetString2(-1500234527), 0);
}

internal void SetFlag(int flagValue, bool flag)
{
    if (GetEngineObject() != null)
    {
        // Example: with curFlags 3, clearing 2 gives 3 & ~2 = 1, and setting 4 gives 7.
        var curFlags = DoubleComparer.GetInt(GetEngineDict(), StringTable2.GetString2(-1500234527), 0);
        GetEngineDict().Set(StringTable2.GetString2(-1500234527), new PdfNumberObject(flag ? (curFlags | flagValue) : (curFlags & ~flagValue)));
    }
    else
    {
        // With no engine object yet, bits collect in Flags until Initialize writes them.
        Flags = flag ? Flags | flagValue : Flags & ~flagValue;
    }
}

internal override XForm GetAppearanceStream(string appearanceNamePath, Annotation drawedAccessor)
{            
    var appearanceCollection = drawedAccessor.Appearance;
    XForm value;
        
    IDrawingContext appearance = null;
    // An existing stream under appearanceNamePath is tagged with an object id; if the tag names
    // another object the entry is removed from this dictionary, and if it has no tag it is tagged
    // with this widget's id.
    if (GetEngineDict().ContainsKey(StringTable2.GetString2(-1499709000)))
    {
        if (GetEngineDict()[StringTable2.GetString2(-1499709000)].GetCollection() != null
            && GetEngineDict()[StringTable2.GetString2(-1499709000)].GetCollection().ContainsKey(appearanceNamePath))
        {
            appearance = GetEngineDict()[StringTable2.GetString2(-1499709000)].GetCollection()[appearanceNamePath].GetOwnerStyle();
        }
    }
        
    if (appearance != null)
    {
        if (appearance.GetCollection().ContainsKey(StringTable2.GetString2(-1500124588)))
        {
            if (appearance.GetCollection()[StringTable2.GetString2(-1500124588)].ToNumber().ToInt() != GetEngineObject().GetObjectId())
                GetEngineDict()[StringTable2.GetString2(-1499709000)].GetCollection().Remove(appearanceNamePath);
        }
        else
        {
            appearance.GetCollection().Set(StringTable2.GetString2(-1500124588), new PdfNumberObject(GetEngineObject().GetObjectId()));
        }
    }

    // The stream is looked up in drawedAccessor's Appearance collection; when none is there, a new
    // XForm gets a standard font, is stored, and is tagged with this widget's object id.
    value = appearanceCollection[appearanceNamePath];
    // ReSharper disable once ConvertIfStatementToNullCoalescingAssignment
    if(value == null)
    {
        value = XForm.Create(GetEngineObject());                               
        value.GetResources().Fonts.AddStandardFont(StringTable2.GetString2(-1499513626), StringTable2.GetString2(-1499939102));
        appearanceCollection[appearanceNamePath] = value;
        appearance = drawedAccessor.GetEngineDict()[StringTable2.GetString2(-1499709000)].GetCollection()[appearanceNamePath].GetOwnerStyle();
        appearance.GetCollection().Set(StringTable2.GetString2(-1500124588), new PdfNumberObject(GetEngineObject().GetObjectId()));
    }
    
    // The annotation rectangle is rotated by Characteristics.Rotate, and E and F move the rotated
    // lower-left corner to the origin; if a 100 by 20 box maps to x from -20 to 0, then E is 20
    // and BBox becomes 20 by 100.
    var matrix = Matrix.Rotation(Matrix.GetAngle(drawedAccessor.Characteristics.Rotate));

    var bbox = new Rectangle(0, 0, drawedAccessor.Rect.Width, drawedAccessor.Rect.Height, true);
            
    bbox = matrix.Transform(bbox);

    //fix field location after rotation
    matrix.E = -bbox.LLX;
    matrix.F = -bbox.LLY;

    // Apply the transform to the form XObject.
    value.Matrix = matrix;

    // Set the new bounding box of the form XObject.
    value.BBox = new Rectangle(0, 0, bbox.Width, bbox.Height, true);

    // Contents are cleared so that each render starts from an empty stream.
    ClearOperators(value.Contents);

    return value;
}

internal override void ClearOperators(OperatorCollection oc) 
{
    oc.Clear();
}

internal override void RenderAppearance(Annotation drawedAccessor)
{
    // Returns without drawing when _input is set or CanApplyAppearance() is false.
    if (_input)
        return;

    if (!CanApplyAppearance())
        return;

    var xForm = GetAppearanceStream(StringTable2.GetString2(-1499532291), drawedAccessor);
            
    // The try/finally pairs EndFontUsage with BeginFontUsage even if flattening throws.
    Document.BeginFontUsage();
    try
    {
        xForm.Contents.Add(FlattenNormalAppearance(new BorderAbsorber(StringTable2.GetString2(-1499532291)), drawedAccessor));
    }
    finally
    {
        Document.EndFontUsage();
    }
}

internal override System.Drawing.Color GetBackgroundColor()
{
    System.Drawing.Color retVal = System.Drawing.Color.Empty;
    // Returns Color.Empty when there are no Characteristics or the background alpha is 0, so a
    // fully transparent background counts as none.
    if (Characteristics != null && Characteristics.Background.A != 0)
    {
        retVal = Characteristics.Background;
    }
    return retVal;
}

/// <summary>
/// Retrieve state, that is used, if multi-state annotation is checked
/// </summary>
/// <returns></returns>
public string GetCheckedStateName()
{
    // Returns the text after the first '.' in the first state key that does not end with the
    // formatted suffix; a key with no '.' is returned whole, since IndexOf gives -1. The result is
    // empty when States is null or every key is skipped.
    if (States == null)
        return string.Empty;

    foreach (var state in States.Keys)
    {
        if (state.EndsWith(string.Format(StringTable2.GetString2(-1499676374), StringTable2.GetString2(-1500124546))))
            continue;

        var returnValue = state.Substring(state.IndexOf('.') + 1);

        return returnValue;
    }

    return string.Empty;
}

internal override ExportedField ExportFieldData(out FieldSerializationResult serializationInfo, ExportFieldsOptions options)
{
    var info = base.ExportFieldData(out serializationInfo, options);
    // Values are copied only when their entries exist, so absent entries stay unset in the export.
    if (GetEngineDict().ContainsKey(StringTable2.GetString2(-1499532251)))
        info.HighlightingMode = Highlighting;
    if (GetEngineDict().ContainsKey(StringTable2.GetString2(-1500236069)))
        info.DefaultAppearance = DefaultAppearance.Text;
        
    return info;
}


internal override FieldSerializationResult ImportFieldData(ExportedField serializableAnnotation, FieldValueMap fieldValues)
{
    var result = base.ImportFieldData(serializableAnnotation, fieldValues);
    // The pattern match skips a null HighlightingMode, leaving the current value.
    if (serializableAnnotation.HighlightingMode is HighlightingMode highlightingMode)
        Highlighting = highlightingMode;
    if (serializableAnnotation.DefaultAppearance != null)
    {
        // The imported text is written first, then reassigned through the DefaultAppearance
        // setter, which serializes it again, copies it to the array elements and calls Dirty.
        GetEngineDict().Set(StringTable2.GetString2(-1500236069), new AlternateTextObject(GetEngineDict(), serializableAnnotation.DefaultAppearance));
        DefaultAppearance = new DefaultAppearance(GetEngineDict());
    }

    return result;
}

/// <summary>
/// Export annotation data and all its children to JSON
/// </summary>
/// <param name="stream">Target stream</param>
/// <param name="options">Control how data is serialized to JSON</param>
/// <returns>Annotation and children full names and descriptiopns (if some serialization error happened)</returns>
public IEnumerable<FieldSerializationResult> ExportToJson(Stream stream, ExportFieldsToJsonOptions options = null)
{
    // A null stream throws, and null options fall back to the defaults.
    if (stream == null)
    {
        throw new ArgumentNullException(StringTable2.GetString2(-1500124568));
    }
    options = options ?? new ExportFieldsToJsonOptions();
    return FieldJsonExporter.Serialize(stream, this, options);
}

/// <summary>
/// Export annotation data and all its children to JSON
/// </summary>
/// <param name="fileName">Target file path</param>
/// <param name="options">Control how data is serialized to JSON</param>
/// <returns>Annotation and children full names and descriptiopns (if some serialization error happened)</returns>
public IEnumerable<FieldSerializationResult> ExportToJson(string fileName, ExportFieldsToJsonOptions options = null)
{
    // File.Create creates or overwrites the file, and the stream is disposed when the method
    // returns.
    using (var stream = System.IO.File.Create(fileName))
    {
        options = options ?? new ExportFieldsToJsonOptions();
        return FieldJsonExporter.Serialize(stream, this, options);
    }
}
}
}
