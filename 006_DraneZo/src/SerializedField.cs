/*
 * Two plain data holders. SerializedField stores a form field's settings in get/set properties and
 * can hold nested child fields, so fields form a tree. BarcodeSequence fills a fixed-size array of
 * doubles in insertion order and keeps an average, an index and a label beside it. Neither class
 * checks or derives any of these values, so callers must supply consistent data themselves.
 */
using System;
using System.Collections.Generic;
using DraneZo.Annotations;
using DraneZo.Forms;

/// <summary>
/// Every property reads and writes its backing field directly with no validation, so null, empty or
/// out-of-range values are kept as given. Nullable members such as FieldType, OnPage and MaxLen
/// stay null until assigned, which lets a reader tell an unset value from a zero or false one.
/// </summary>
internal sealed class SerializedField
{
    private FieldKind2? fieldType;
    private AcroFormDefaults acroFormData;
    private int pageIndex;
    private string rectangle;
    private string contents;
    /// <summary>
    /// PageRef is a plain bool and starts as false, while OnPage below is nullable and starts as
    /// null.
    /// </summary>
    private bool pageRef;
    private bool? onPage;
    private string name;
    private string modified;
    /// <summary>
    /// Flags and FieldFlags are separate nullable values, and setting one never changes the other.
    /// </summary>
    private uint? flags;
    private VariantSet appearance;
    private string activeState;
    private int[] border;
    private int[] borderDash;
    private string color;
    private DraneZo.Annotations.HighlightingMode? highlightingMode;
    private ButtonAppearance characteristics;
    private LineBorder borderStyle;
    private string partialName;
    private string alternateName;
    private string mappingName;
    private uint? fieldFlags;
    private string value;
    private string defaultValue;
    private string defaultAppearance;
    private DraneZo.Annotations.Justification? justification;
    private string defaultStyle;
    private string richTextValue;
    private BarcodeOptions barcodeData;
    private string[] options;
    private int? maxLen;
    private string dateFormat;
    private string allowedChars;
    private int? topIndex;
    private int[] indexes;
    /// <summary>
    /// Holds nested SerializedField instances. It is null until assigned, and nothing prevents a
    /// field from containing itself or sharing a child list with another field.
    /// </summary>
    private List<SerializedField> childFields;
    /// <summary>
    /// This field has no property and is reached only through GetRadioButtonField and
    /// SetRadioButtonField.
    /// </summary>
    private RadioButtonField radioButtonField;

    public FieldKind2? FieldType
    {
        get => this.fieldType;
        set => this.fieldType = value;
    }

    public AcroFormDefaults AcroFormData
    {
        get => this.acroFormData;
        set => this.acroFormData = value;
    }

    public int PageIndex
    {
        get => this.pageIndex;
        set => this.pageIndex = value;
    }

    public string Rectangle
    {
        get => this.rectangle;
        set => this.rectangle = value;
    }

    public string Contents
    {
        get => this.contents;
        set => this.contents = value;
    }

    public bool PageRef
    {
        get => this.pageRef;
        set => this.pageRef = value;
    }

    public bool? OnPage
    {
        get => this.onPage;
        set => this.onPage = value;
    }

    public string Name
    {
        get => this.name;
        set => this.name = value;
    }

    public string Modified
    {
        get => this.modified;
        set => this.modified = value;
    }

    public uint? Flags
    {
        get => this.flags;
        set => this.flags = value;
    }

    public VariantSet Appearance
    {
        get => this.appearance;
        set => this.appearance = value;
    }

    public string ActiveState
    {
        get => this.activeState;
        set => this.activeState = value;
    }

    public int[] Border
    {
        get => this.border;
        set => this.border = value;
    }

    public int[] BorderDash
    {
        get => this.borderDash;
        set => this.borderDash = value;
    }

    public string Color
    {
        get => this.color;
        set => this.color = value;
    }

    public DraneZo.Annotations.HighlightingMode? HighlightingMode
    {
        get => this.highlightingMode;
        set => this.highlightingMode = value;
    }

    public ButtonAppearance Characteristics
    {
        get => this.characteristics;
        set => this.characteristics = value;
    }

    public LineBorder BorderStyle
    {
        get => this.borderStyle;
        set => this.borderStyle = value;
    }

    public string PartialName
    {
        get => this.partialName;
        set => this.partialName = value;
    }

    public string AlternateName
    {
        get => this.alternateName;
        set => this.alternateName = value;
    }

    public string MappingName
    {
        get => this.mappingName;
        set => this.mappingName = value;
    }

    public uint? FieldFlags
    {
        get => this.fieldFlags;
        set => this.fieldFlags = value;
    }

    public string Value
    {
        get => this.value;
        set => this.value = value;
    }

    public string DefaultValue
    {
        get => this.defaultValue;
        set => this.defaultValue = value;
    }

    public string DefaultAppearance
    {
        get => this.defaultAppearance;
        set => this.defaultAppearance = value;
    }

    public DraneZo.Annotations.Justification? Justification
    {
        get => this.justification;
        set => this.justification = value;
    }

    public string DefaultStyle
    {
        get => this.defaultStyle;
        set => this.defaultStyle = value;
    }

    public string RichTextValue
    {
        get => this.richTextValue;
        set => this.richTextValue = value;
    }

    public BarcodeOptions BarcodeData
    {
        get => this.barcodeData;
        set => this.barcodeData = value;
    }

    public string[] Options
    {
        get => this.options;
        set => this.options = value;
    }

    public int? MaxLen
    {
        get => this.maxLen;
        set => this.maxLen = value;
    }

    public string DateFormat
    {
        get => this.dateFormat;
        set => this.dateFormat = value;
    }

    public string AllowedChars
    {
        get => this.allowedChars;
        set => this.allowedChars = value;
    }

    public int? TopIndex
    {
        get => this.topIndex;
        set => this.topIndex = value;
    }

    public int[] Indexes
    {
        get => this.indexes;
        set => this.indexes = value;
    }

    public List<SerializedField> ChildFields
    {
        get => this.childFields;
        set => this.childFields = value;
    }

    /// <summary>
    /// Returns null until SetRadioButtonField has been called.
    /// </summary>
    internal RadioButtonField GetRadioButtonField() => this.radioButtonField;

    internal void SetRadioButtonField(RadioButtonField field)
    {
        this.radioButtonField = field;
    }
}

internal sealed class BarcodeSequence
{
    /// <summary>
    /// The array reference is readonly, but its elements can still be written, and GetValues hands
    /// out this same array.
    /// </summary>
    internal readonly double[] Values;
    /// <summary>
    /// Serves both as the number of values added so far and as the next slot Add writes. It is
    /// never compared with the array length.
    /// </summary>
    private int count;
    /// <summary>
    /// Stored only through SetAverage. Add and AddRange never recompute it, so it may not match the
    /// contents of Values.
    /// </summary>
    private double average;
    private int index;
    private string label;

    internal BarcodeSequence(int capacity)
    {
        // The array length stays at capacity for the object's lifetime. Slots past count keep the
        // default 0.0, so readers must track count separately to know which entries are real.
        this.Values = new double[capacity];
        this.count = 0;
    }

    internal double[] GetValues() => this.Values;

    internal double GetAverage() => this.average;

    internal void SetAverage(double value)
    {
        this.average = value;
    }

    internal int GetIndex() => this.index;

    internal void SetIndex(int value)
    {
        this.index = value;
    }

    internal string GetLabel() => this.label;

    internal void SetLabel(string value)
    {
        this.label = value;
    }

    /// <summary>
    /// Appends the given values one by one, in order, through Add. For example, with capacity 4 and
    /// one value already stored, AddRange({2.5, 3.0}) writes positions 1 and 2 and leaves count at
    /// 3. An empty array changes nothing, and a null array throws in the foreach.
    /// </summary>
    internal void AddRange(double[] values)
    {
        foreach (double value in values)
        {
            this.Add(value);
        }
    }

    /// <summary>
    /// Writes at the current count and then advances it. Starting from count 0, Add(7.0) stores
    /// Values[0] = 7.0 and sets count to 1. Once every slot is used, the next store throws
    /// IndexOutOfRangeException.
    /// </summary>
    internal void Add(double value)
    {
        // GetValues returns the Values array itself, so the write below lands in the stored data
        // rather than in a copy.
        double[] values = this.GetValues();
        int position = this.count;
        this.count = position + 1;
        values[position] = value;
    }
}
