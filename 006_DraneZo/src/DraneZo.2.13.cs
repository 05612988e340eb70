/// <summary>
/// Exposes graphics elements and host objects to a scripting layer by declaring which named members
/// scripts may read, write or call on each type. Each ElementBinding subclass returns an element
/// name and namespace from StringTable and, in DefineMappings, registers getter and optional setter
/// delegates with the builder. Getters wrap plain values with ToScriptValue or pass element
/// references through ValueConverter, and setters coerce the incoming script value with
/// Convert.ChangeType before storing it. ExpressionSignatures and DisplayFunctionMapping register
/// method names for a host type kept in a static field, and DisplayFunctionMapping also dispatches
/// calls by comparing the method name with table strings. GrayscaleConverter2 is separate: it turns
/// rows of three-byte pixels into one luminance byte per pixel.
/// </summary>
internal sealed class LineMapper : ElementBinding<SmoothCurveSegment> {
    /// <summary>
    /// The context goes to the base class, and the reference getters in the other bindings read it
    /// back through GetContext.
    /// </summary>
    public LineMapper(BindingContext context) : base(context) {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName() {
        return StringTable.Get(-880899724);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string NamespaceUri() {
        // This is the same namespace table entry that SegmentMapper and PointMapper return, so
        // these three bindings share one namespace.
        return StringTable.Get(-880900055);
    }
    /// <summary>
    /// Registers four read-write coordinates. Each getter wraps the float through ToScriptValue,
    /// and each setter converts the script value back, so scripts can both read and assign them.
    /// </summary>
    protected override void DefineMappings(AttributeRegistry<SmoothCurveSegment>.Builder builder) {
        // The name used for GetX/SetX is the same table entry used for X by ImageMapper,
        // SegmentMapper and PointMapper.
        builder.DefineProperty(StringTable.Get(-881148683), MemberKind.ReadWrite, new System.Func<SmoothCurveSegment, ScriptValue2>(this.GetX), new System.Action<SmoothCurveSegment, ScriptValue2>(this.SetX));
        builder.DefineProperty(StringTable.Get(-881148712), MemberKind.ReadWrite, new System.Func<SmoothCurveSegment, ScriptValue2>(this.GetY), new System.Action<SmoothCurveSegment, ScriptValue2>(this.SetY));
        // X2 and Y2 use the same table entries as ShapeMapper's X2 and Y2, which are read-only
        // there.
        builder.DefineProperty(StringTable.Get(-881143517), MemberKind.ReadWrite, new System.Func<SmoothCurveSegment, ScriptValue2>(this.GetX2), new System.Action<SmoothCurveSegment, ScriptValue2>(this.SetX2));
        builder.DefineProperty(StringTable.Get(-880873177), MemberKind.ReadWrite, new System.Func<SmoothCurveSegment, ScriptValue2>(this.GetY2), new System.Action<SmoothCurveSegment, ScriptValue2>(this.SetY2));
    }
    private ScriptValue2 GetX(SmoothCurveSegment element) {
        return ToScriptValue(element.X);
    }
    private void SetX(SmoothCurveSegment element, ScriptValue2 value) {
        // ChangeType accepts any IConvertible value, so a script number 2.5 and the string "2.5"
        // both yield 2.5f, with strings parsed in the current culture. A null value, a
        // non-convertible object or an unparsable string throws before anything is assigned.
        element.X = (float)System.Convert.ChangeType(value.GetValue(), typeof(float));
    }
    private ScriptValue2 GetY(SmoothCurveSegment element) {
        return ToScriptValue(element.Y);
    }
    private void SetY(SmoothCurveSegment element, ScriptValue2 value) {
        // Same conversion rules as SetX; a failed conversion leaves Y unchanged.
        element.Y = (float)System.Convert.ChangeType(value.GetValue(), typeof(float));
    }
    private ScriptValue2 GetX2(SmoothCurveSegment element) {
        return ToScriptValue(element.X2);
    }
    private void SetX2(SmoothCurveSegment element, ScriptValue2 value) {
        element.X2 = (float)System.Convert.ChangeType(value.GetValue(), typeof(float));
    }
    private ScriptValue2 GetY2(SmoothCurveSegment element) {
        return ToScriptValue(element.Y2);
    }
    private void SetY2(SmoothCurveSegment element, ScriptValue2 value) {
        element.Y2 = (float)System.Convert.ChangeType(value.GetValue(), typeof(float));
    }
}

internal sealed partial class ExpressionSignatures : TypeRegistrationBase {
    public ExpressionSignatures() {
    }
    /// <summary>
    /// The static constructor runs before the type is first used, so TargetType returns
    /// typeof(ExpressionHost) from its first call.
    /// </summary>
    static ExpressionSignatures() {
        ExpressionSignatures.targetType = typeof(ExpressionHost);
    }
    public override void DefineSignatures() {
        // Both names are registered with RegistrationKind.Method, so each is offered to scripts as
        // a callable rather than as a property.
        this.RegisterName(StringTable.Get(-880977799), RegistrationKind.Method);
        this.RegisterName(StringTable.Get(-881736985), RegistrationKind.Method);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type TargetType() {
        return ExpressionSignatures.targetType;
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type ReferenceType() {
        // Both signature classes report HostObjectBridge.objectType as their reference type, while
        // TargetType differs per class.
        return HostObjectBridge.objectType;
    }
}

internal sealed partial class DisplayFunctionMapping : ClassDescriptor {
    public DisplayFunctionMapping() {
    }
    static DisplayFunctionMapping() {
        // As in ExpressionSignatures, the host type is fixed here before TargetType can be read.
        DisplayFunctionMapping.targetType = typeof(DisplayFunctionHost);
    }
    public override void DefineSignatures() {
        // Four names are registered as methods. InvokeMethod below matches calls against its own
        // set of table entries, and some of those entries are aliases for the same host operation.
        this.RegisterName(StringTable.Get(-881566189), RegistrationKind.Method);
        this.RegisterName(StringTable.Get(-880829839), RegistrationKind.Method);
        this.RegisterName(StringTable.Get(-881743377), RegistrationKind.Method);
        this.RegisterName(StringTable.Get(-881143530), RegistrationKind.Method);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type TargetType() {
        return DisplayFunctionMapping.targetType;
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type ReferenceType() {
        return HostObjectBridge.objectType;
    }
    /// <summary>
    /// Dispatch is a chain of string comparisons. Getter names return at once with the wrapped host
    /// value. Setter names update the host, then fall through to base.InvokeMethod, whose result is
    /// returned. Any other name throws a ScriptException.
    /// </summary>
    protected override ScriptValue InvokeMethod(string name, ScriptValue target, ScriptValue[] args) {
        // The cast comes before any name check, so a target that holds another object type raises
        // InvalidCastException even when the method name is unknown.
        DisplayFunctionHost host = (DisplayFunctionHost)target.GetObject();
        // Two different names both read the number, so either name reaches GetNumber.
        if (name == StringTable.Get(-881565981) || name == StringTable.Get(-880989996))
        {
            return this.CreateNumber(host.GetNumber());
        }
        if (name == StringTable.Get(-881565989))
        {
            return this.CreateString(host.GetFirstString());
        }
        if (name == StringTable.Get(-881566041))
        {
            return this.CreateString(host.GetSecondString());
        }
        // Setters read only args[0]. A call with no arguments raises IndexOutOfRangeException, and
        // any extra arguments are ignored.
        if (name == StringTable.Get(-881565961) || name == StringTable.Get(-880990044))
        {
            // The numeric setter coerces with ToNumber and the string setters with ToString, so
            // each argument is converted to the kind the host expects rather than cast.
            host.SetNumber(args[0].ToNumber());
        }
        else if (name == StringTable.Get(-881566039))
        {
            host.SetFirstString(args[0].ToString());
        }
        else if (name == StringTable.Get(-881566071))
        {
            host.SetSecondString(args[0].ToString());
        }
        else
        {
            // This is reached only when no getter or setter name matched, so base.InvokeMethod is
            // never called for unknown names.
            throw new ScriptException(StringTable.Get(-881566053));
        }
        // Only setter branches arrive here, and by then the host has already been changed.
        return base.InvokeMethod(name, target, args);
    }
}

internal sealed class AnchorMapper : ElementBinding<AnchorElement> {
    public AnchorMapper(BindingContext context) : base(context) {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName() {
        return StringTable.Get(-880874714);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string NamespaceUri() {
        return StringTable.Get(-880874744);
    }
    protected override void DefineMappings(AttributeRegistry<AnchorElement>.Builder builder) {
        // Both properties are read-only, so the setter is null and scripts cannot assign them.
        builder.DefineProperty(StringTable.Get(-880878384), MemberKind.ReadOnly, new System.Func<AnchorElement, ScriptValue2>(this.GetTarget), null);
        builder.DefineProperty(StringTable.Get(-881073038), MemberKind.ReadOnly, new System.Func<AnchorElement, ScriptValue2>(this.GetHref), null);
    }
    /// <summary>
    /// A missing reference yields null rather than a wrapped value. Otherwise ValueConverter builds
    /// the script value in this binding's context; every reference getter in ShapeMapper,
    /// ImageMapper and ColorValueMapper follows the same pattern.
    /// </summary>
    private ScriptValue2 GetTarget(AnchorElement element) {
        ElementReference target = element.Target;
        if (target == null)
        {
            return null;
        }
        return ValueConverter.Create(target, this.GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetHref(AnchorElement element) {
        ElementReference href = element.Href;
        if (href == null)
        {
            return null;
        }
        return ValueConverter.Create(href, this.GetContext()).ToScriptValue();
    }
}

/// <summary>
/// Unlike the float-backed mappers, the four coordinates here are ElementReference values, so each
/// is exposed read-only through the null check and conversion.
/// </summary>
internal sealed class ShapeMapper : ElementBinding<LineShape> {
    public ShapeMapper(BindingContext context) : base(context) {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName() {
        return StringTable.Get(-880873138);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string NamespaceUri() {
        return StringTable.Get(-880875708);
    }
    protected override void DefineMappings(AttributeRegistry<LineShape>.Builder builder) {
        // X1 and Y1 use the same table entries as SegmentMapper's X1 and Y1, which are writable
        // there.
        builder.DefineProperty(StringTable.Get(-880873131), MemberKind.ReadOnly, new System.Func<LineShape, ScriptValue2>(this.GetX1), null);
        builder.DefineProperty(StringTable.Get(-880873172), MemberKind.ReadOnly, new System.Func<LineShape, ScriptValue2>(this.GetY1), null);
        builder.DefineProperty(StringTable.Get(-881143517), MemberKind.ReadOnly, new System.Func<LineShape, ScriptValue2>(this.GetX2), null);
        builder.DefineProperty(StringTable.Get(-880873177), MemberKind.ReadOnly, new System.Func<LineShape, ScriptValue2>(this.GetY2), null);
    }
    private ScriptValue2 GetX1(LineShape element) {
        ElementReference x = element.X1;
        if (x == null)
        {
            return null;
        }
        return ValueConverter.Create(x, this.GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetY1(LineShape element) {
        ElementReference y = element.Y1;
        if (y == null)
        {
            return null;
        }
        return ValueConverter.Create(y, this.GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetX2(LineShape element) {
        ElementReference x = element.X2;
        if (x == null)
        {
            return null;
        }
        return ValueConverter.Create(x, this.GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetY2(LineShape element) {
        ElementReference y = element.Y2;
        if (y == null)
        {
            return null;
        }
        return ValueConverter.Create(y, this.GetContext()).ToScriptValue();
    }
}

/// <summary>
/// Shares its namespace entry with AnchorMapper, including the same Href name entry, and exposes
/// five read-only reference properties.
/// </summary>
internal sealed class ImageMapper : ElementBinding<ImageElement> {
    public ImageMapper(BindingContext context) : base(context) {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName() {
        return StringTable.Get(-880894026);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string NamespaceUri() {
        return StringTable.Get(-880874744);
    }
    protected override void DefineMappings(AttributeRegistry<ImageElement>.Builder builder) {
        // X and Y reuse the same name entries as the float mappers, but here they go through the
        // reference getters and return null when unset.
        builder.DefineProperty(StringTable.Get(-881148683), MemberKind.ReadOnly, new System.Func<ImageElement, ScriptValue2>(this.GetX), null);
        builder.DefineProperty(StringTable.Get(-881148712), MemberKind.ReadOnly, new System.Func<ImageElement, ScriptValue2>(this.GetY), null);
        builder.DefineProperty(StringTable.Get(-881162750), MemberKind.ReadOnly, new System.Func<ImageElement, ScriptValue2>(this.GetWidth), null);
        builder.DefineProperty(StringTable.Get(-881163022), MemberKind.ReadOnly, new System.Func<ImageElement, ScriptValue2>(this.GetHeight), null);
        builder.DefineProperty(StringTable.Get(-881073038), MemberKind.ReadOnly, new System.Func<ImageElement, ScriptValue2>(this.GetHref), null);
    }
    private ScriptValue2 GetX(ImageElement element) {
        ElementReference x = element.X;
        if (x == null)
        {
            return null;
        }
        return ValueConverter.Create(x, this.GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetY(ImageElement element) {
        ElementReference y = element.Y;
        if (y == null)
        {
            return null;
        }
        return ValueConverter.Create(y, this.GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetWidth(ImageElement element) {
        ElementReference width = element.Width;
        if (width == null)
        {
            return null;
        }
        return ValueConverter.Create(width, this.GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetHeight(ImageElement element) {
        ElementReference height = element.Height;
        if (height == null)
        {
            return null;
        }
        return ValueConverter.Create(height, this.GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetHref(ImageElement element) {
        ElementReference href = element.Href;
        if (href == null)
        {
            return null;
        }
        return ValueConverter.Create(href, this.GetContext()).ToScriptValue();
    }
}

/// <summary>
/// Follows the read-write float pattern of LineMapper, with X1/Y1 in place of X2/Y2.
/// </summary>
internal sealed class SegmentMapper : ElementBinding<QuadraticSegment> {
    public SegmentMapper(BindingContext context) : base(context) {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName() {
        return StringTable.Get(-880899798);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string NamespaceUri() {
        return StringTable.Get(-880900055);
    }
    protected override void DefineMappings(AttributeRegistry<QuadraticSegment>.Builder builder) {
        builder.DefineProperty(StringTable.Get(-881148683), MemberKind.ReadWrite, new System.Func<QuadraticSegment, ScriptValue2>(this.GetX), new System.Action<QuadraticSegment, ScriptValue2>(this.SetX));
        builder.DefineProperty(StringTable.Get(-881148712), MemberKind.ReadWrite, new System.Func<QuadraticSegment, ScriptValue2>(this.GetY), new System.Action<QuadraticSegment, ScriptValue2>(this.SetY));
        builder.DefineProperty(StringTable.Get(-880873131), MemberKind.ReadWrite, new System.Func<QuadraticSegment, ScriptValue2>(this.GetX1), new System.Action<QuadraticSegment, ScriptValue2>(this.SetX1));
        builder.DefineProperty(StringTable.Get(-880873172), MemberKind.ReadWrite, new System.Func<QuadraticSegment, ScriptValue2>(this.GetY1), new System.Action<QuadraticSegment, ScriptValue2>(this.SetY1));
    }
    private ScriptValue2 GetX(QuadraticSegment element) {
        return ToScriptValue(element.X);
    }
    private void SetX(QuadraticSegment element, ScriptValue2 value) {
        // Same ChangeType rules as LineMapper.SetX; a value that cannot be converted throws and
        // leaves the field as it was.
        element.X = (float)System.Convert.ChangeType(value.GetValue(), typeof(float));
    }
    private ScriptValue2 GetY(QuadraticSegment element) {
        return ToScriptValue(element.Y);
    }
    private void SetY(QuadraticSegment element, ScriptValue2 value) {
        element.Y = (float)System.Convert.ChangeType(value.GetValue(), typeof(float));
    }
    private ScriptValue2 GetX1(QuadraticSegment element) {
        return ToScriptValue(element.X1);
    }
    private void SetX1(QuadraticSegment element, ScriptValue2 value) {
        element.X1 = (float)System.Convert.ChangeType(value.GetValue(), typeof(float));
    }
    private ScriptValue2 GetY1(QuadraticSegment element) {
        return ToScriptValue(element.Y1);
    }
    private void SetY1(QuadraticSegment element, ScriptValue2 value) {
        element.Y1 = (float)System.Convert.ChangeType(value.GetValue(), typeof(float));
    }
}

/// <summary>
/// Converts packed three-byte pixels into single-byte luminance values using the Rec. 709 weights.
/// </summary>
internal sealed class GrayscaleConverter2 : PixelConverterBase {
    public GrayscaleConverter2() {
    }
    /// <summary>
    /// Writes width bytes per row for height rows. Nothing is read or written when either count is
    /// zero.
    /// </summary>
    protected override void ConvertPixelRows(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
        for (int row = 0; row < height; row++)
        {
            // Source rows advance by the base-class stride, so padding after the width*3 pixel
            // bytes is skipped. For example, with stride 12 and width 3, the last 3 bytes of each
            // row are never read.
            int rowStart = sourceOffset + this.stride * row;
            // Destination rows start at row*destinationStride + destinationOffset, so the output
            // can use its own padding independent of the source.
            int target = row * destinationStride + destinationOffset;
            int position = rowStart;
            for (int column = 0; column < width; column++)
            {
                // Bytes are read in blue, green, red order with no alpha byte. The source must use
                // exactly that three-byte layout, or each pixel after the first is misaligned.
                byte blue = source[position++];
                byte green = source[position++];
                byte red = source[position++];
                // The weighted sum is truncated by the byte cast. For example, red 100, green 50
                // and blue 200 give 21.26 + 35.76 + 14.44 = 71.46, stored as 71. The weights sum
                // to 1, so results stay within 0 to 255.
                destination[target++] = (byte)(0.2126 * red + 0.7152 * green + 0.0722 * blue);
            }
        }
    }
}

/// <summary>
/// Binds a point whose X and Y are read-write floats, using the same name entries and conversions
/// as the X and Y of LineMapper and SegmentMapper.
/// </summary>
internal sealed class PointMapper : ElementBinding<ScriptPoint> {
    public PointMapper(BindingContext context) : base(context) {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName() {
        return StringTable.Get(-880899658);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string NamespaceUri() {
        return StringTable.Get(-880900055);
    }
    protected override void DefineMappings(AttributeRegistry<ScriptPoint>.Builder builder) {
        builder.DefineProperty(StringTable.Get(-881148683), MemberKind.ReadWrite, new System.Func<ScriptPoint, ScriptValue2>(this.GetX), new System.Action<ScriptPoint, ScriptValue2>(this.SetX));
        builder.DefineProperty(StringTable.Get(-881148712), MemberKind.ReadWrite, new System.Func<ScriptPoint, ScriptValue2>(this.GetY), new System.Action<ScriptPoint, ScriptValue2>(this.SetY));
    }
    private ScriptValue2 GetX(ScriptPoint element) {
        return ToScriptValue(element.X);
    }
    private void SetX(ScriptPoint element, ScriptValue2 value) {
        // Same ChangeType rules as the other float setters: null or unparsable input throws and X
        // stays unchanged.
        element.X = (float)System.Convert.ChangeType(value.GetValue(), typeof(float));
    }
    private ScriptValue2 GetY(ScriptPoint element) {
        return ToScriptValue(element.Y);
    }
    private void SetY(ScriptPoint element, ScriptValue2 value) {
        element.Y = (float)System.Convert.ChangeType(value.GetValue(), typeof(float));
    }
}

internal sealed class ColorValueMapper : ElementBinding<ColorElement> {
    public ColorValueMapper(BindingContext context) : base(context) {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName() {
        return StringTable.Get(-880875579);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string NamespaceUri() {
        return StringTable.Get(-881250242);
    }
    /// <summary>
    /// Constants are registered before properties and methods. Each one is the plain number 0, 1, 2
    /// or 3, created once here and not read from the element.
    /// </summary>
    protected override void DefineMappings(AttributeRegistry<ColorElement>.Builder builder) {
        builder.DefineConstant(StringTable.Get(-880875566), this.CreateNumber(0.0));
        builder.DefineConstant(StringTable.Get(-880875586), this.CreateNumber(1.0));
        builder.DefineConstant(StringTable.Get(-880875619), this.CreateNumber(2.0));
        builder.DefineConstant(StringTable.Get(-880877453), this.CreateNumber(3.0));
        // ColorType goes through ToScriptValue with no null check, unlike the two reference
        // getters that follow it.
        builder.DefineProperty(StringTable.Get(-880877486), MemberKind.ReadOnly, new System.Func<ColorElement, ScriptValue2>(this.GetColorType), null);
        builder.DefineProperty(StringTable.Get(-880877534), MemberKind.ReadOnly, new System.Func<ColorElement, ScriptValue2>(this.GetRgbColor), null);
        builder.DefineProperty(StringTable.Get(-880877517), MemberKind.ReadOnly, new System.Func<ColorElement, ScriptValue2>(this.GetIccColor), null);
        // CssText is the only writable property on this binding.
        builder.DefineProperty(StringTable.Get(-881249929), MemberKind.ReadWrite, new System.Func<ColorElement, ScriptValue2>(this.GetCssText), new System.Action<ColorElement, ScriptValue2>(this.SetCssText));
        builder.DefineMethod(StringTable.Get(-880877568), new System.Action<ColorElement, ScriptValue2[]>(this.InvokeSetRgbColor));
        builder.DefineMethod(StringTable.Get(-880877550), new System.Action<ColorElement, ScriptValue2[]>(this.InvokeSetRgbColorIccColor));
        builder.DefineMethod(StringTable.Get(-880877316), new System.Action<ColorElement, ScriptValue2[]>(this.InvokeSetColor));
    }
    private ScriptValue2 GetColorType(ColorElement element) {
        return ToScriptValue(element.ColorType);
    }
    private ScriptValue2 GetRgbColor(ColorElement element) {
        ElementReference rgbColor = element.RgbColor;
        if (rgbColor == null)
        {
            return null;
        }
        return ValueConverter.Create(rgbColor, this.GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetIccColor(ColorElement element) {
        ElementReference iccColor = element.IccColor;
        if (iccColor == null)
        {
            return null;
        }
        return ValueConverter.Create(iccColor, this.GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetCssText(ColorElement element) {
        return ToScriptValue(element.CSSText);
    }
    private void SetCssText(ColorElement element, ScriptValue2 value) {
        // ChangeType to string returns null for a null value and otherwise uses the value's
        // IConvertible conversion, so the number 5 becomes "5". Objects that are not IConvertible
        // throw.
        element.CSSText = (string)System.Convert.ChangeType(value.GetValue(), typeof(string));
    }
    /// <summary>
    /// Expects at least one argument that already holds a string. The direct cast throws
    /// InvalidCastException for a number and passes null through unchanged.
    /// </summary>
    private void InvokeSetRgbColor(ColorElement element, ScriptValue2[] args) {
        string rgbColor = (string)args[0].GetObject();
        element.SetRgbColor(rgbColor);
    }
    /// <summary>
    /// Reads two string arguments by position; a call with fewer than two raises
    /// IndexOutOfRangeException before the element is touched.
    /// </summary>
    private void InvokeSetRgbColorIccColor(ColorElement element, ScriptValue2[] args) {
        string rgbColor = (string)args[0].GetObject();
        string iccColor = (string)args[1].GetObject();
        element.SetRgbColorIccColor(rgbColor, iccColor);
    }
    private void InvokeSetColor(ColorElement element, ScriptValue2[] args) {
        // The type code is converted rather than cast. A script number 2.0 becomes 2, and
        // fractions are rounded to even, so 2.5 becomes 2 and 3.5 becomes 4. Values that are
        // negative or above 65535 after rounding throw OverflowException.
        ushort colorType = (ushort)System.Convert.ChangeType(args[0].GetObject(), typeof(ushort));
        string rgbColor = (string)args[1].GetObject();
        string colorName = (string)args[2].GetObject();
        // This passes all three arguments in order; the two strings are cast directly as in
        // InvokeSetRgbColor, so non-string arguments throw before SetColor runs.
        element.SetColor(colorType, rgbColor, colorName);
    }
}
