/// <summary>
/// Holds logging helpers and plain data types. LogExtensions adds extension methods on ILogSink2,
/// and each method makes exactly one call to the sink. Each picks a LogEvents constant, looks up
/// its text in StringTable by integer key, and passes any remaining data as an argument array. The
/// string overload of LogError is the exception: it passes the caller's message as the text.
/// BoundingBox stores a rectangle as an origin plus signed extents and derives its edges from them.
/// ScalingOptions and FormFieldInfo are mutable property bags that store whatever is assigned,
/// including null, without validation.
/// </summary>
internal static class LogExtensions
{
    /// <summary>
    /// NoInlining stops the JIT from inlining this helper, so it stays a distinct frame in stack
    /// traces and caller lookups. Every method in this class carries the same attribute.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void LogDebug(this global::ILogSink2 sink, string message)
    {
        // Goes to gdvm with event copp and the table text keyed 1487330970. The message is wrapped
        // as the single element of the argument array rather than used as the text itself.
        sink.gdvm(global::LogEvents.copp, global::StringTable.axlb(1487330970), new object[] { message });
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void LogDebugException(this global::ILogSink2 sink, global::System.Exception exception)
    {
        // Exception variants go to gdvn instead of gdvm. Here the exception travels inside the
        // argument array, not as a separate parameter; compare LogCriticalException.
        sink.gdvn(global::LogEvents.copq, global::StringTable.axlb(1487331020), new object[] { exception });
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void LogWarning(this global::ILogSink2 sink, string message)
    {
        // Same shape as LogDebug; only the event (copr) and the table key (1487330850) differ.
        sink.gdvm(global::LogEvents.copr, global::StringTable.axlb(1487330850), new object[] { message });
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void LogWarningException(this global::ILogSink2 sink, global::System.Exception exception)
    {
        // Warning counterpart of LogDebugException: it calls gdvn with event cops and wraps the
        // exception as the single argument.
        sink.gdvn(global::LogEvents.cops, global::StringTable.axlb(1487330834), new object[] { exception });
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void LogTrace(this global::ILogSink2 sink)
    {
        // Takes no payload. Array.Empty<object>() hands the sink a shared zero-length array, so
        // nothing is allocated per call.
        sink.gdvm(global::LogEvents.copt, global::StringTable.axlb(1487330909), global::System.Array.Empty<object>());
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void LogNotice(this global::ILogSink2 sink)
    {
        // Like LogTrace, this sends fixed table text with no arguments, but under event copu.
        sink.gdvm(global::LogEvents.copu, global::StringTable.axlb(1487329725), global::System.Array.Empty<object>());
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void LogError(this global::ILogSink2 sink, global::System.Exception exception)
    {
        // Both LogError overloads use event copv. This one wraps the exception as the argument and
        // takes its text from table key 1487329768.
        sink.gdvn(global::LogEvents.copv, global::StringTable.axlb(1487329768), new object[] { exception });
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void LogError(this global::ILogSink2 sink, string message)
    {
        // Unlike every other method here, the caller's string becomes the text argument itself and
        // no StringTable lookup happens. The argument array is empty, and a null message is
        // forwarded unchanged because nothing is checked.
        sink.gdvn(global::LogEvents.copv, message, global::System.Array.Empty<object>());
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void LogCriticalException(this global::ILogSink2 sink, global::System.Exception exception)
    {
        // Uses a four-argument gdvn overload. The exception is passed as its own parameter ahead
        // of the table text, and the argument array is empty. LogFatalException below wraps the
        // exception in the array instead.
        sink.gdvn(global::LogEvents.copw, exception, global::StringTable.axlb(1487329737), global::System.Array.Empty<object>());
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void LogFatalException(this global::ILogSink2 sink, global::System.Exception exception)
    {
        // Event copx; the exception is the single array element, as in LogDebugException.
        sink.gdvn(global::LogEvents.copx, global::StringTable.axlb(1487329570), new object[] { exception });
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void LogTelemetry(this global::ILogSink2 sink)
    {
        // Telemetry calls go to gdvl, the third sink entry point used in this class.
        sink.gdvl(global::LogEvents.copz, global::StringTable.axlb(1487329549), global::System.Array.Empty<object>());
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void LogTelemetryEvent(this global::ILogSink2 sink)
    {
        // Shares event copz with LogTelemetry; only the table key differs (1487329634 versus
        // 1487329549), so the two are told apart by their text, not by their event.
        sink.gdvl(global::LogEvents.copz, global::StringTable.axlb(1487329634), global::System.Array.Empty<object>());
    }
}
/// <summary>
/// Read-only from outside. The four fields are set once by the constructor, and only derived types
/// can change them through protected access. Width and Height may be negative; the edge properties
/// normalize for that.
/// </summary>
internal class BoundingBox : global::CssObject, global::IBox
{
    /// <summary>
    /// Origin given to the constructor. Once an extent is negative, this is not necessarily the
    /// left or top edge.
    /// </summary>
    protected double startX;
    protected double startY;
    /// <summary>
    /// Signed extent. A negative value means the box reaches toward smaller X from startX.
    /// </summary>
    protected double spanWidth;
    protected double spanHeight;
    /// <summary>
    /// Stores the arguments exactly as given, with no range check, so NaN or negative sizes pass
    /// through.
    /// </summary>
    public BoundingBox(double x, double y, double width, double height)
    {
        this.startX = x;
        this.startY = y;
        this.spanWidth = width;
        this.spanHeight = height;
    }
    /// <summary>
    /// X, Y, Width and Height return the raw stored values; use Left, Top, Right and Bottom when a
    /// normalized edge is needed.
    /// </summary>
    public double X
    {
        get
        {
            return this.startX;
        }
    }
    public double Y
    {
        get
        {
            return this.startY;
        }
    }
    public double Width
    {
        get
        {
            return this.spanWidth;
        }
    }
    public double Height
    {
        get
        {
            return this.spanHeight;
        }
    }
    /// <summary>
    /// Smaller of the two X ends. Example: x = 10 and width = -4 give 10 + (-4) = 6, so Left = 6
    /// and Right = 10, while X still reports 10.
    /// </summary>
    public double Left
    {
        get
        {
            return global::System.Math.Min(this.startX + this.spanWidth, this.startX);
        }
    }
    /// <summary>
    /// Same rule vertically. With y = 5 and height = 3, Top = 5 and Bottom = 8; with height = -3,
    /// Top = 2 and Bottom = 5.
    /// </summary>
    public double Top
    {
        get
        {
            return global::System.Math.Min(this.startY + this.spanHeight, this.startY);
        }
    }
    /// <summary>
    /// Larger X end; with a non-negative width this is simply X + Width.
    /// </summary>
    public double Right
    {
        get
        {
            return global::System.Math.Max(this.startX + this.spanWidth, this.startX);
        }
    }
    /// <summary>
    /// Larger Y end, mirroring Top. For finite values, Bottom minus Top equals the absolute height.
    /// </summary>
    public double Bottom
    {
        get
        {
            return global::System.Math.Max(this.startY + this.spanHeight, this.startY);
        }
    }
    /// <summary>
    /// Overrides the CssObject member to report IBox rather than the concrete BoundingBox type.
    /// Derived classes inherit this unless they override it again.
    /// </summary>
    public override global::System.Type GetContractType()
    {
        return typeof(global::IBox);
    }
}
/// <summary>
/// Every setting is nullable, so an unset value can be told apart from a default such as false or
/// the first enum member. Nothing here fills in defaults.
/// </summary>
internal sealed class ScalingOptions
{
    private global::System.Nullable<global::DraneZo.Forms.ScalingReason> reason;
    private global::System.Nullable<global::DraneZo.Forms.ScalingMode> mode;
    /// <summary>
    /// No length is enforced for the coefficients. The setter stores the caller's array reference,
    /// so later changes to that array show through this object.
    /// </summary>
    private double[] coefficients;
    private global::System.Nullable<bool> spreadOnBorder;
    public global::System.Nullable<global::DraneZo.Forms.ScalingReason> Reason
    {
        get
        {
            return this.reason;
        }
        set
        {
            this.reason = value;
        }
    }
    public global::System.Nullable<global::DraneZo.Forms.ScalingMode> Mode
    {
        get
        {
            return this.mode;
        }
        set
        {
            this.mode = value;
        }
    }
    public double[] Coefficients
    {
        get
        {
            return this.coefficients;
        }
        set
        {
            this.coefficients = value;
        }
    }
    public global::System.Nullable<bool> SpreadOnBorder
    {
        get
        {
            return this.spreadOnBorder;
        }
        set
        {
            this.spreadOnBorder = value;
        }
    }
}
/// <summary>
/// Mutable holder for one form field's data. Several values, such as Rectangle, Color and Modified,
/// are kept as raw strings that this class never parses or validates.
/// </summary>
internal sealed class FormFieldInfo
{
    private global::System.Nullable<global::FieldKind2> fieldType;
    private global::AcroFormInfo acroFormData;
    /// <summary>
    /// Plain int, so an unset page index reads as 0, whereas the nullable members read as null.
    /// </summary>
    private int pageIndex;
    private string rectangle;
    private string contents;
    /// <summary>
    /// Non-nullable and false by default; OnPage beside it is the nullable flag.
    /// </summary>
    private bool pageRef;
    private global::System.Nullable<bool> onPage;
    private string name;
    private string modified;
    /// <summary>
    /// Flags and FieldFlags are separate nullable uint bit sets; this class never combines or
    /// checks them.
    /// </summary>
    private global::System.Nullable<uint> flags;
    private global::AppearanceStream appearance;
    private string activeState;
    /// <summary>
    /// Border and BorderDash, like Options and Indexes, are stored by reference, with no copying or
    /// length checks.
    /// </summary>
    private int[] border;
    private int[] borderDash;
    private string color;
    private global::System.Nullable<global::DraneZo.Annotations.HighlightingMode> highlightingMode;
    private global::FieldCharacteristics characteristics;
    private global::BorderStyleInfo2 borderStyle;
    private string partialName;
    private string alternateName;
    private string mappingName;
    private global::System.Nullable<uint> fieldFlags;
    private string value;
    private string defaultValue;
    private string defaultAppearance;
    private global::System.Nullable<global::DraneZo.Annotations.Justification> justification;
    private string defaultStyle;
    private string richTextValue;
    private global::BarcodeInfo barcodeData;
    private string[] options;
    /// <summary>
    /// MaxLen and TopIndex are nullable ints with no range enforced, so a negative value is kept as
    /// given.
    /// </summary>
    private global::System.Nullable<int> maxLen;
    private string dateFormat;
    private string allowedChars;
    private global::System.Nullable<int> topIndex;
    private int[] indexes;
    /// <summary>
    /// Holds nested FormFieldInfo objects, so fields can form a tree. The list starts null and must
    /// be assigned before items are added, and nothing stops a field from listing itself or an
    /// ancestor.
    /// </summary>
    private global::System.Collections.Generic.List<global::FormFieldInfo> childFields;
    /// <summary>
    /// Reached only through GetRadioButtonField and SetRadioButtonField rather than a property; it
    /// stays null until the setter is called.
    /// </summary>
    private global::DraneZo.Forms.RadioButtonField radioButtonField;
    internal global::DraneZo.Forms.RadioButtonField GetRadioButtonField()
    {
        return this.radioButtonField;
    }
    internal void SetRadioButtonField(global::DraneZo.Forms.RadioButtonField field)
    {
        this.radioButtonField = field;
    }
    public global::System.Nullable<global::FieldKind2> FieldType
    {
        get
        {
            return this.fieldType;
        }
        set
        {
            this.fieldType = value;
        }
    }
    public global::AcroFormInfo AcroFormData
    {
        get
        {
            return this.acroFormData;
        }
        set
        {
            this.acroFormData = value;
        }
    }
    public int PageIndex
    {
        get
        {
            return this.pageIndex;
        }
        set
        {
            this.pageIndex = value;
        }
    }
    public string Rectangle
    {
        get
        {
            return this.rectangle;
        }
        set
        {
            this.rectangle = value;
        }
    }
    public string Contents
    {
        get
        {
            return this.contents;
        }
        set
        {
            this.contents = value;
        }
    }
    public bool PageRef
    {
        get
        {
            return this.pageRef;
        }
        set
        {
            this.pageRef = value;
        }
    }
    public global::System.Nullable<bool> OnPage
    {
        get
        {
            return this.onPage;
        }
        set
        {
            this.onPage = value;
        }
    }
    public string Name
    {
        get
        {
            return this.name;
        }
        set
        {
            this.name = value;
        }
    }
    public string Modified
    {
        get
        {
            return this.modified;
        }
        set
        {
            this.modified = value;
        }
    }
    public global::System.Nullable<uint> Flags
    {
        get
        {
            return this.flags;
        }
        set
        {
            this.flags = value;
        }
    }
    public global::AppearanceStream Appearance
    {
        get
        {
            return this.appearance;
        }
        set
        {
            this.appearance = value;
        }
    }
    public string ActiveState
    {
        get
        {
            return this.activeState;
        }
        set
        {
            this.activeState = value;
        }
    }
    public int[] Border
    {
        get
        {
            return this.border;
        }
        set
        {
            this.border = value;
        }
    }
    public int[] BorderDash
    {
        get
        {
            return this.borderDash;
        }
        set
        {
            this.borderDash = value;
        }
    }
    public string Color
    {
        get
        {
            return this.color;
        }
        set
        {
            this.color = value;
        }
    }
    public global::System.Nullable<global::DraneZo.Annotations.HighlightingMode> HighlightingMode
    {
        get
        {
            return this.highlightingMode;
        }
        set
        {
            this.highlightingMode = value;
        }
    }
    public global::FieldCharacteristics Characteristics
    {
        get
        {
            return this.characteristics;
        }
        set
        {
            this.characteristics = value;
        }
    }
    public global::BorderStyleInfo2 BorderStyle
    {
        get
        {
            return this.borderStyle;
        }
        set
        {
            this.borderStyle = value;
        }
    }
    public string PartialName
    {
        get
        {
            return this.partialName;
        }
        set
        {
            this.partialName = value;
        }
    }
    public string AlternateName
    {
        get
        {
            return this.alternateName;
        }
        set
        {
            this.alternateName = value;
        }
    }
    public string MappingName
    {
        get
        {
            return this.mappingName;
        }
        set
        {
            this.mappingName = value;
        }
    }
    public global::System.Nullable<uint> FieldFlags
    {
        get
        {
            return this.fieldFlags;
        }
        set
        {
            this.fieldFlags = value;
        }
    }
    public string Value
    {
        get
        {
            return this.value;
        }
        set
        {
            this.value = value;
        }
    }
    public string DefaultValue
    {
        get
        {
            return this.defaultValue;
        }
        set
        {
            this.defaultValue = value;
        }
    }
    public string DefaultAppearance
    {
        get
        {
            return this.defaultAppearance;
        }
        set
        {
            this.defaultAppearance = value;
        }
    }
    public global::System.Nullable<global::DraneZo.Annotations.Justification> Justification
    {
        get
        {
            return this.justification;
        }
        set
        {
            this.justification = value;
        }
    }
    public string DefaultStyle
    {
        get
        {
            return this.defaultStyle;
        }
        set
        {
            this.defaultStyle = value;
        }
    }
    public string RichTextValue
    {
        get
        {
            return this.richTextValue;
        }
        set
        {
            this.richTextValue = value;
        }
    }
    public global::BarcodeInfo BarcodeData
    {
        get
        {
            return this.barcodeData;
        }
        set
        {
            this.barcodeData = value;
        }
    }
    public string[] Options
    {
        get
        {
            return this.options;
        }
        set
        {
            this.options = value;
        }
    }
    public global::System.Nullable<int> MaxLen
    {
        get
        {
            return this.maxLen;
        }
        set
        {
            this.maxLen = value;
        }
    }
    public string DateFormat
    {
        get
        {
            return this.dateFormat;
        }
        set
        {
            this.dateFormat = value;
        }
    }
    public string AllowedChars
    {
        get
        {
            return this.allowedChars;
        }
        set
        {
            this.allowedChars = value;
        }
    }
    public global::System.Nullable<int> TopIndex
    {
        get
        {
            return this.topIndex;
        }
        set
        {
            this.topIndex = value;
        }
    }
    public int[] Indexes
    {
        get
        {
            return this.indexes;
        }
        set
        {
            this.indexes = value;
        }
    }
    public global::System.Collections.Generic.List<global::FormFieldInfo> ChildFields
    {
        get
        {
            return this.childFields;
        }
        set
        {
            this.childFields = value;
        }
    }
}
