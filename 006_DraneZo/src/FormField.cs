/*
 * Mutable record for one form field: every value sits behind a plain get/set property, or, for the
 * radio button field, an internal getter and setter pair, with no validation, parsing or change
 * notification. Nullable value types let callers tell an unset value from a default one, and
 * ChildFields lets fields nest into a tree. Nothing here reads one member to compute another, so
 * callers must keep related values, such as the two flag sets, consistent themselves.
 */
using System.Collections.Generic;

internal sealed class FormField
{
    /// <summary>
    /// Null means no field type has been set; the nullable enum keeps that apart from the enum's
    /// default member.
    /// </summary>
    private FieldKind2? _fieldType;
    private AcroForm _acroFormData;
    private int _pageIndex;
    /// <summary>
    /// Kept as a string exactly as assigned; nothing here parses it into coordinates.
    /// </summary>
    private string _rectangle;
    private string _contents;
    private bool _pageRef;
    /// <summary>
    /// Three states: true, false, or null when no value was assigned.
    /// </summary>
    private bool? _onPage;
    private string _name;
    private string _modified;
    /// <summary>
    /// Separate from _fieldFlags below; setting one never changes the other, and null in either
    /// means that flag set was not given.
    /// </summary>
    private uint? _flags;
    private Appearance2 _appearance;
    private string _activeState;
    /// <summary>
    /// Arrays are stored by reference, so later changes a caller makes to the array show through
    /// the property.
    /// </summary>
    private int[] _border;
    private int[] _borderDash;
    private string _color;
    private DraneZo.Annotations.HighlightingMode? _highlightingMode;
    private ButtonAppearance _characteristics;
    private BorderStyleType _borderStyle;
    private string _partialName;
    private string _alternateName;
    private string _mappingName;
    private uint? _fieldFlags;
    private string _value;
    private string _defaultValue;
    private string _defaultAppearance;
    private DraneZo.Annotations.Justification? _justification;
    private string _defaultStyle;
    private string _richTextValue;
    private Barcode _barcodeData;
    private string[] _options;
    /// <summary>
    /// Null means no maximum length was set; no range is checked.
    /// </summary>
    private int? _maxLen;
    private string _dateFormat;
    private string _allowedChars;
    private int? _topIndex;
    private int[] _indexes;
    /// <summary>
    /// Null until assigned; each child is itself a FormField, so nesting can go to any depth.
    /// </summary>
    private List<FormField> _childFields;
    private DraneZo.Forms.RadioButtonField _radioButtonField;

    public FieldKind2? FieldType
    {
        get => this._fieldType;
        set => this._fieldType = value;
    }

    public AcroForm AcroFormData
    {
        get => this._acroFormData;
        set => this._acroFormData = value;
    }

    /// <summary>
    /// Defaults to 0 and accepts any int, including negative values, since the setter checks
    /// nothing.
    /// </summary>
    public int PageIndex
    {
        get => this._pageIndex;
        set => this._pageIndex = value;
    }

    public string Rectangle
    {
        get => this._rectangle;
        set => this._rectangle = value;
    }

    public string Contents
    {
        get => this._contents;
        set => this._contents = value;
    }

    public bool PageRef
    {
        get => this._pageRef;
        set => this._pageRef = value;
    }

    public bool? OnPage
    {
        get => this._onPage;
        set => this._onPage = value;
    }

    public string Name
    {
        get => this._name;
        set => this._name = value;
    }

    public string Modified
    {
        get => this._modified;
        set => this._modified = value;
    }

    public uint? Flags
    {
        get => this._flags;
        set => this._flags = value;
    }

    public Appearance2 Appearance
    {
        get => this._appearance;
        set => this._appearance = value;
    }

    public string ActiveState
    {
        get => this._activeState;
        set => this._activeState = value;
    }

    public int[] Border
    {
        get => this._border;
        set => this._border = value;
    }

    public int[] BorderDash
    {
        get => this._borderDash;
        set => this._borderDash = value;
    }

    public string Color
    {
        get => this._color;
        set => this._color = value;
    }

    public DraneZo.Annotations.HighlightingMode? HighlightingMode
    {
        get => this._highlightingMode;
        set => this._highlightingMode = value;
    }

    public ButtonAppearance Characteristics
    {
        get => this._characteristics;
        set => this._characteristics = value;
    }

    public BorderStyleType BorderStyle
    {
        get => this._borderStyle;
        set => this._borderStyle = value;
    }

    public string PartialName
    {
        get => this._partialName;
        set => this._partialName = value;
    }

    public string AlternateName
    {
        get => this._alternateName;
        set => this._alternateName = value;
    }

    public string MappingName
    {
        get => this._mappingName;
        set => this._mappingName = value;
    }

    public uint? FieldFlags
    {
        get => this._fieldFlags;
        set => this._fieldFlags = value;
    }

    public string Value
    {
        get => this._value;
        set => this._value = value;
    }

    public string DefaultValue
    {
        get => this._defaultValue;
        set => this._defaultValue = value;
    }

    public string DefaultAppearance
    {
        get => this._defaultAppearance;
        set => this._defaultAppearance = value;
    }

    public DraneZo.Annotations.Justification? Justification
    {
        get => this._justification;
        set => this._justification = value;
    }

    public string DefaultStyle
    {
        get => this._defaultStyle;
        set => this._defaultStyle = value;
    }

    public string RichTextValue
    {
        get => this._richTextValue;
        set => this._richTextValue = value;
    }

    public Barcode BarcodeData
    {
        get => this._barcodeData;
        set => this._barcodeData = value;
    }

    public string[] Options
    {
        get => this._options;
        set => this._options = value;
    }

    public int? MaxLen
    {
        get => this._maxLen;
        set => this._maxLen = value;
    }

    public string DateFormat
    {
        get => this._dateFormat;
        set => this._dateFormat = value;
    }

    public string AllowedChars
    {
        get => this._allowedChars;
        set => this._allowedChars = value;
    }

    public int? TopIndex
    {
        get => this._topIndex;
        set => this._topIndex = value;
    }

    public int[] Indexes
    {
        get => this._indexes;
        set => this._indexes = value;
    }

    /// <summary>
    /// The getter returns the stored list itself, so callers adding children change this field's
    /// tree directly.
    /// </summary>
    public List<FormField> ChildFields
    {
        get => this._childFields;
        set => this._childFields = value;
    }

    /// <summary>
    /// Exposed through methods rather than a property, and only code in this assembly can reach it.
    /// </summary>
    internal DraneZo.Forms.RadioButtonField GetRadioButtonField()
    {
        return this._radioButtonField;
    }

    internal void SetRadioButtonField(DraneZo.Forms.RadioButtonField value)
    {
        this._radioButtonField = value;
    }
}
