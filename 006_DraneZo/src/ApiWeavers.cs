/*
 * Connects native document, style, form and error objects to a script engine, and also holds
 * pixel-format converters and a Huffman bit reader. Each binding class registers named properties,
 * constants and methods on a PropertyBuilder, with every name looked up from StringTable by
 * numeric key. Getters turn native values into BindingValue through ToLuaValue, or wrap DomNode2
 * results with ValueConverter.Wrap and Engine. Setters coerce the script value with
 * Convert.ChangeType before assigning it. The type registration classes set mappedType in a static
 * constructor and pass names to CreateInvalidIndication, while the converters walk rows by stride
 * and rewrite pixel bytes.
 */
using System;

/// <summary>
/// Script binding for element attributes.
/// </summary>
internal sealed class AttributeMapping : BindingBase<ElementAttribute>
{
    #region Properties

    /// <summary>
    /// Gets the element name of this binding.
    /// </summary>
    public override string AttributeElementName
    {
        get { return StringTable.GetString(-74614741); }
    }

    /// <summary>
    /// Gets the element namespace of this binding.
    /// </summary>
    public override string AttributeElementNamespace
    {
        // Uses the same StringTable key as SelectMapping's namespace, so both bindings report the
        // same namespace string.
        get { return StringTable.GetString(-74625644); }
    }

    #endregion

    #region Methods
    #region Protected Methods

    /// <summary>
    /// Setups this binding.
    /// </summary>
    /// <param name="behavior"> The behavior. </param>
    protected override void RegisterAttributeMappings(BindingContext<ElementAttribute>.PropertyBuilder behavior)
    {
        // All four properties are read-write string pairs. The keys for Name and Value recur in
        // SelectMapping, and the Value key also appears among ElementMapping's invalid
        // indications.
        behavior.AddProperty(StringTable.GetString(-74890262), ValueKind.ReadWrite, Get_Name, Set_Name);
        behavior.AddProperty(StringTable.GetString(-74876735), ValueKind.ReadWrite, Get_Type, Set_Type);
        behavior.AddProperty(StringTable.GetString(-74890011), ValueKind.ReadWrite, Get_Value, Set_Value);
        behavior.AddProperty(StringTable.GetString(-74614702), ValueKind.ReadWrite, Get_ValueType, Set_ValueType);
    }

    private BindingValue Get_Name(ElementAttribute value)
    {
        // Passes the native string straight to ToLuaValue with no null check, so a null Name
        // reaches the engine as whatever ToLuaValue makes of null.
        return ToLuaValue(value.Name);
    }

    private void Set_Name(ElementAttribute obj, BindingValue value)
    {
        // Convert.ChangeType to string turns any IConvertible into its text, so a script number 5
        // is stored as "5". A null native value yields null, and an object that is not
        // IConvertible throws InvalidCastException.
        obj.Name = (string)Convert.ChangeType(value.ToNativeValue(), typeof(string));
    }

    private BindingValue Get_Type(ElementAttribute value)
    {
        return ToLuaValue(value.Type);
    }

    private void Set_Type(ElementAttribute obj, BindingValue value)
    {
        obj.Type = (string)Convert.ChangeType(value.ToNativeValue(), typeof(string));
    }

    private BindingValue Get_Value(ElementAttribute value)
    {
        return ToLuaValue(value.Value);
    }

    private void Set_Value(ElementAttribute obj, BindingValue value)
    {
        obj.Value = (string)Convert.ChangeType(value.ToNativeValue(), typeof(string));
    }

    private BindingValue Get_ValueType(ElementAttribute value)
    {
        return ToLuaValue(value.ValueType);
    }

    private void Set_ValueType(ElementAttribute obj, BindingValue value)
    {
        obj.ValueType = (string)Convert.ChangeType(value.ToNativeValue(), typeof(string));
    }
    #endregion
    #endregion
}

/// <summary>
/// Script binding for style colors.
/// </summary>
internal sealed class StyleColorMapping : BindingBase<StyleColor>
{
    #region Properties

    /// <summary>
    /// Gets the element name of this binding.
    /// </summary>
    public override string StyleColorElementName
    {
        get { return StringTable.GetString(-74614870); }
    }

    /// <summary>
    /// Gets the element namespace of this binding.
    /// </summary>
    public override string StyleColorElementNamespace
    {
        get { return StringTable.GetString(-74799295); }
    }

    #endregion

    #region Methods
    #region Protected Methods

    /// <summary>
    /// Setups this binding.
    /// </summary>
    /// <param name="behavior"> The behavior. </param>
    protected override void RegisterStyleColorMappings(BindingContext<StyleColor>.PropertyBuilder behavior)
    {
        // The four constants are fixed numbers 0 to 3 set at registration time, not read from any
        // StyleColor instance.
        behavior.AddConstant(StringTable.GetString(-74614875), ToLuaNumber(0d));
        behavior.AddConstant(StringTable.GetString(-74614847), ToLuaNumber(1d));
        behavior.AddConstant(StringTable.GetString(-74614814), ToLuaNumber(2d));
        behavior.AddConstant(StringTable.GetString(-74615036), ToLuaNumber(3d));
        // Read-only properties pass null as the setter, so only the getter delegate is registered.
        behavior.AddProperty(StringTable.GetString(-74615003), ValueKind.ReadOnly, Get_ColorType, null);
        behavior.AddProperty(StringTable.GetString(-74614955), ValueKind.ReadOnly, Get_RgbStr, null);
        behavior.AddProperty(StringTable.GetString(-74614972), ValueKind.ReadOnly, Get_IccStr, null);
        behavior.AddProperty(StringTable.GetString(-74799560), ValueKind.ReadWrite, Get_CSSText, Set_CSSText);
        // Registered methods receive the raw argument array and return nothing to the script.
        behavior.AddMethod(StringTable.GetString(-74614921), Method_XyzStr);
        behavior.AddMethod(StringTable.GetString(-74614939), Method_RgbVal);
        behavior.AddMethod(StringTable.GetString(-74615165), Method_IccVal);
    }

    private BindingValue Get_ColorType(StyleColor obj)
    {
        // The object cast fixes the compile-time type used to choose the ToLuaValue overload, so
        // the ColorType value is boxed before conversion.
        return ToLuaValue((object)obj.ColorType);
    }

    private BindingValue Get_RgbStr(StyleColor obj)
    {
        DomNode2 rgbColor = obj.RgbColor;

        // Returns null when no RGB node exists, rather than asking ValueConverter to wrap a null
        // node.
        if (rgbColor == null)
            return null;

        return ValueConverter.Wrap(rgbColor, Engine).ToBindingValue();
    }

    private BindingValue Get_IccStr(StyleColor obj)
    {
        DomNode2 iccColor = obj.IccColor;

        if (iccColor == null)
            return null;

        return ValueConverter.Wrap(iccColor, Engine).ToBindingValue();
    }

    private BindingValue Get_CSSText(StyleColor obj)
    {
        return ToLuaValue(obj.CSSText);
    }

    private void Set_CSSText(StyleColor obj, BindingValue value)
    {
        obj.CSSText = (string)Convert.ChangeType(value.ToNativeValue(), typeof(string));
    }

    private void Method_XyzStr(StyleColor obj, BindingValue[] args)
    {
        // The direct cast needs the native value to be a string or null; a number throws
        // InvalidCastException. The caller must pass at least one argument, or indexing args[0]
        // throws.
        string k = (string)args[0].ToNative();
        obj.XyzStr(k);
    }

    private void Method_RgbVal(StyleColor obj, BindingValue[] args)
    {
        string k = (string)args[0].ToNative();
        // Needs at least two arguments, and both are cast directly to string the same way as in
        // Method_XyzStr.
        string csspv = (string)args[1].ToNative();
        obj.RgbVal(k, csspv);
    }

    private void Method_IccVal(StyleColor obj, BindingValue[] args)
    {
        // Unlike the string arguments, the first argument goes through ChangeType. A script value
        // of 3.7 becomes 4, while 70000 or -1 throws OverflowException.
        ushort num = (ushort)Convert.ChangeType(args[0].ToNative(), typeof (ushort));
        string k = (string)args[1].ToNative();
        string namesInProfile = (string)args[2].ToNative();
        obj.IccVal(num, k, namesInProfile);
    }
    #endregion
    #endregion
}

/// <summary>
/// Type registration for target objects.
/// </summary>
internal sealed partial class FieldMapping : TypeRegistrationBase
{
    /// <summary>
    /// The static constructor runs before the first use of FieldMapping, so FieldDeclaringType
    /// never returns mappedType before this assignment.
    /// </summary>
    static FieldMapping()
    {
        mappedType = typeof(TargetObject);
    }

    #region Properties

    /// <summary>
    /// Gets an extended type.
    /// </summary>
    public override Type FieldDeclaringType
    {
        get { return mappedType; }
    }
    #endregion

    #region Methods
    #region Private Methods

    /// <summary>
    /// Registers the members that are not available.
    /// </summary>
    public override void RegisterFieldTypes()
    {
        // Both keys are also passed to CreateInvalidIndication in RecordMapping, ElementMapping
        // and ScriptMapping.
        CreateInvalidIndication(StringTable.GetString(-74710698), RegistrationKind.ReadWrite);
        CreateInvalidIndication(StringTable.GetString(-75355184), RegistrationKind.ReadWrite);
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Gets a type of specified object wrapper type.
    /// </summary>
    /// <value> The native type. </value>
    protected override Type FieldAssembly
    {
        // Reports the wrapper type from FunctionRegistry rather than TargetObject itself;
        // TargetObject is returned by FieldDeclaringType.
        get { return FunctionRegistry.ObjectWrapperType; }
    }
    #endregion
    #endregion
}

/// <summary>
/// Packs 32-bit pixels into 16-bit RGB555 pixels.
/// </summary>
internal sealed class PackedRgb555Converter : PixelConverter
{
    /// <summary>
    /// For each row, the source start comes from SourceStride and the target from
    /// destinationStride. Each pixel reads four source bytes and writes two destination bytes.
    /// </summary>
    protected override void PackRgb555Pixels(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        for (int row = 0; row < height; row++)
        {
            int rowStart = sourceOffset + SourceStride * row;
            int target = row * destinationStride + destinationOffset;

            for (int column = 0; column < width; column++)
            {
                // Only the first three bytes of each four-byte source pixel are read; the fourth
                // is skipped.
                int index = column * 4 + rowStart;
                byte red = source[index++];
                byte green = source[index++];
                byte blue = source[index];
                // The divisor equals 255/31, scaling each 0–255 channel to 0–31, and adding 0.5
                // rounds the result. For example 128 gives 15.56 + 0.5, which truncates to 16, and
                // 255 gives 31. Blue fills bits 0–4, green bits 5–9 and red bits 10–14.
                int packed = 31 & (int)(blue / 8.225806451612904 + 0.5)
                    | (31 & (int)(green / 8.225806451612904 + 0.5)) << 5
                    | (31 & (int)(red / 8.225806451612904 + 0.5)) << 10;
                // The low byte is written first. Pure red 255 packs to 31 << 10 = 31744, which
                // writes 0 and then 124.
                destination[target++] = (byte)(packed & 255);
                // 65280 selects bits 8–15. Bit 15 is always clear, because the largest packed
                // value is 32767.
                destination[target++] = (byte)((packed & 65280) >> 8);
            }
        }
    }
}

/// <summary>
/// Script binding for error details.
/// </summary>
internal sealed class ExceptionMapping : BindingBase<ErrorDetails>
{
    #region Properties

    /// <summary>
    /// Gets the element name of this binding.
    /// </summary>
    public override string ErrorElementName
    {
        get { return StringTable.GetString(-74626979); }
    }

    /// <summary>
    /// Gets the element namespace of this binding.
    /// </summary>
    public override string ErrorElementNamespace
    {
        get { return StringTable.GetString(-74627006); }
    }

    #endregion

    #region Methods
    #region Protected Methods

    /// <summary>
    /// Setups this binding.
    /// </summary>
    /// <param name="behavior"> The behavior. </param>
    protected override void RegisterErrorMappings(BindingContext<ErrorDetails>.PropertyBuilder behavior)
    {
        // All five error properties are read-only, and toJson is the only registered method.
        behavior.AddProperty(StringTable.GetString(-74626946), ValueKind.ReadOnly, Get_Message, null);
        behavior.AddProperty(StringTable.GetString(-74626968), ValueKind.ReadOnly, Get_FileName, null);
        behavior.AddProperty(StringTable.GetString(-74626149), ValueKind.ReadOnly, Get_LineNo, null);
        behavior.AddProperty(StringTable.GetString(-74626156), ValueKind.ReadOnly, Get_ColNo, null);
        behavior.AddProperty(StringTable.GetString(-74626176), ValueKind.ReadOnly, Get_Error, null);
        behavior.AddMethod(StringTable.GetString(-74626116), Method_toJson);
    }

    private BindingValue Get_Message(ErrorDetails value)
    {
        return ToLuaValue(value.Message);
    }

    private BindingValue Get_FileName(ErrorDetails value)
    {
        return ToLuaValue(value.FileName);
    }

    private BindingValue Get_LineNo(ErrorDetails value)
    {
        // The line and column numbers are boxed to object before conversion, as ColorType is in
        // StyleColorMapping.
        return ToLuaValue((object)value.LineNo);
    }

    private BindingValue Get_ColNo(ErrorDetails value)
    {
        return ToLuaValue((object)value.ColNo);
    }

    private BindingValue Get_Error(ErrorDetails value)
    {
        return ToLuaValue(value.Error);
    }

    protected override BindingValue CreateErrorDetails(BindingValue[] args)
    {
        ErrorDetails result = null;
        // Each call builds a new ErrorDetails around a new, empty ErrorData and hands it to the
        // engine wrapped.
        result = new ErrorDetails(new ErrorDetails.ErrorData());
        DomNode2 weaving = result;
        if (weaving == null)
            return null;
        return ValueConverter.Wrap(weaving, Engine).ToBindingValue();
    }

    private void Method_toJson(ErrorDetails obj, BindingValue[] args)
    {
    }
    #endregion
    #endregion
}

/// <summary>
/// Type registration for value records.
/// </summary>
internal sealed partial class RecordMapping : TypeRegistrationBase
{
    static RecordMapping()
    {
        // Same pattern as FieldMapping, with ValueRecord as the mapped type.
        mappedType = typeof(ValueRecord);
    }

    #region Properties

    /// <summary>
    /// Gets an extended type.
    /// </summary>
    public override Type RecordDeclaringType
    {
        get { return mappedType; }
    }
    #endregion

    #region Methods
    #region Private Methods

    /// <summary>
    /// Registers the members that are not available.
    /// </summary>
    public override void RegisterRecordMappings()
    {
        // Adds one key to the two shared with FieldMapping, ElementMapping and ScriptMapping.
        CreateInvalidIndication(StringTable.GetString(-75310290), RegistrationKind.ReadWrite);
        CreateInvalidIndication(StringTable.GetString(-74710698), RegistrationKind.ReadWrite);
        CreateInvalidIndication(StringTable.GetString(-75355184), RegistrationKind.ReadWrite);
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Gets a type of specified object wrapper type.
    /// </summary>
    /// <value> The native type. </value>
    protected override Type RecordAssembly
    {
        get { return FunctionRegistry.ObjectWrapperType; }
    }
    #endregion
    #endregion
}

/// <summary>
/// Type registration for element information.
/// </summary>
internal sealed partial class ElementMapping : TypeRegistrationBase
{
    static ElementMapping()
    {
        mappedType = typeof(ElementInfo);
    }

    #region Properties

    /// <summary>
    /// Gets an extended type.
    /// </summary>
    public override Type ElementDeclaringType
    {
        get { return mappedType; }
    }
    #endregion

    #region Methods
    #region Private Methods

    /// <summary>
    /// Registers the members that are not available.
    /// </summary>
    public override void RegisterElementMappings()
    {
        // Passes five keys: the two shared with the other registrations, the Value key used by the
        // bindings, and two keys used only here.
        CreateInvalidIndication(StringTable.GetString(-74987783), RegistrationKind.ReadWrite);
        CreateInvalidIndication(StringTable.GetString(-75309656), RegistrationKind.ReadWrite);
        CreateInvalidIndication(StringTable.GetString(-74710698), RegistrationKind.ReadWrite);
        CreateInvalidIndication(StringTable.GetString(-75355184), RegistrationKind.ReadWrite);
        CreateInvalidIndication(StringTable.GetString(-74890011), RegistrationKind.ReadWrite);
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Gets a type of specified object wrapper type.
    /// </summary>
    /// <value> The native type. </value>
    protected override Type ElementAssembly
    {
        get { return FunctionRegistry.ObjectWrapperType; }
    }

    /// <summary>
    /// Performs a named get or set operation on the element data.
    /// </summary>
    /// <param name="name"> name of the member </param>
    /// <param name="value"> the wrapped element </param>
    /// <param name="args"> optional arguments </param>
    /// <returns> script value </returns>
    protected override ScriptValue ApplyNamedOperation(string name, ScriptValue value, ScriptValue[] args)
    {
        // The direct cast requires the wrapped value to hold an ElementInfo; any other native type
        // throws InvalidCastException.
        ElementInfo obj = (ElementInfo)value.ToNative();

        // Either of two names reads the data. The reading path ignores args.
        if (name == StringTable.GetString(-74987799) || name == StringTable.GetString(-74531184))
            return ToScriptValue(obj.GetData());

        if (name == StringTable.GetString(-74988003) || name == StringTable.GetString(-74531200))
        {
            // Stores args[0].ToString(), the script value's own text form, not its native value.
            // At least one argument is required.
            obj.SetData(args[0].ToString());
            // A set returns an empty script value, so script code gets nothing back from the
            // assignment.
            return CreateEmptyValue();
        }

        // Any other name falls through to the base registration's handling.
        return base.ApplyNamedOperation(name, value, args);
    }
    #endregion
    #endregion
}

/// <summary>
/// Type registration for script elements.
/// </summary>
internal sealed partial class ScriptMapping : TypeRegistrationBase
{
    static ScriptMapping()
    {
        mappedType = typeof(ScriptElement);
    }

    #region Properties

    /// <summary>
    /// Gets an extended type.
    /// </summary>
    public override Type ScriptDeclaringType
    {
        get { return mappedType; }
    }
    #endregion

    #region Methods
    #region Private Methods

    /// <summary>
    /// Registers the members that are not available.
    /// </summary>
    public override void RegisterScriptMappings()
    {
        // Marks the Type key, which the other bindings register as a property, together with the
        // two keys shared by every registration.
        CreateInvalidIndication(StringTable.GetString(-74876735), RegistrationKind.ReadWrite);
        CreateInvalidIndication(StringTable.GetString(-74710698), RegistrationKind.ReadWrite);
        CreateInvalidIndication(StringTable.GetString(-75355184), RegistrationKind.ReadWrite);
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Gets a type of specified object wrapper type.
    /// </summary>
    /// <value> The native type. </value>
    protected override Type ScriptAssembly
    {
        get { return FunctionRegistry.ObjectWrapperType; }
    }
    #endregion
    #endregion
}

/// <summary>
/// Converts 16-bit RGB555 pixels into four-component pixels.
/// </summary>
internal sealed class Rgb555ToCmykConverter : PixelConverter
{
    /// <summary>
    /// Reads two bytes per source pixel, advanced through offset, and writes four bytes per pixel
    /// to the destination.
    /// </summary>
    protected override void ConvertRgb555ToCmykPixels(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        for (int row = 0; row < height; row++)
        {
            int rowStart = sourceOffset + SourceStride * row;
            int target = row * destinationStride + destinationOffset;
            int offset = 0;

            for (int column = 0; column < width; offset += 2, column++)
            {
                // Assembles the 16-bit pixel little-endian, low byte first.
                int pixel = source[rowStart + offset] | source[rowStart + offset + 1] << 8;
                // 31744, 992 and 31 select bits 10–14, 5–9 and 0–4. Multiplying by 255/31 and
                // adding 0.5 restores the 0–255 range, so 31 gives 255 and 16 gives 132.
                byte red = (byte)(8.225806451612904 * ((pixel & 31744) >> 10) + 0.5);
                byte green = (byte)(8.225806451612904 * ((pixel & 992) >> 5) + 0.5);
                byte blue = (byte)(8.225806451612904 * (pixel & 31) + 0.5);

                // All-zero input would make black 1 and divide by zero in the rescaling below.
                // This branch writes four zero bytes instead.
                if (blue == 0 && green == 0 && red == 0)
                {
                    destination[target++] = 0;
                    destination[target++] = 0;
                    destination[target++] = 0;
                    destination[target++] = 0;
                    continue;
                }

                // White gives black 0 and cyan, magenta and yellow 0, so this branch writes the
                // same four 255 bytes the general formula would.
                if (blue == 255 && green == 255 && red == 255)
                {
                    destination[target++] = 255;
                    destination[target++] = 255;
                    destination[target++] = 255;
                    destination[target++] = 255;
                }
                else
                {
                    double yellow = 1d - blue / 255d;
                    double magenta = 1d - green / 255d;
                    double cyan = 1d - red / 255d;
                    // Every component already lies in 0–1, so black is the smallest of cyan,
                    // magenta and yellow; the min with 1 changes nothing.
                    double black = Math.Min(Math.Min(Math.Min(1d, cyan), magenta), yellow);
                    cyan = (cyan - black) / (1d - black);
                    magenta = (magenta - black) / (1d - black);
                    yellow = (yellow - black) / (1d - black);
                    // Algebraically (1 - cyan')(1 - black) equals 1 - cyan, so the first three
                    // bytes return red, green and blue apart from truncation by the byte cast. The
                    // fourth byte is the largest channel. For example red 132 with green and blue
                    // 0 gives about 132, 0, 0, 132.
                    destination[target++] = (byte)Math.Max(0d, Math.Min(255d, 255d * (1d - cyan) * (1d - black)));
                    destination[target++] = (byte)Math.Max(0d, Math.Min(255d, 255d * (1d - magenta) * (1d - black)));
                    destination[target++] = (byte)Math.Max(0d, Math.Min(255d, 255d * (1d - yellow) * (1d - black)));
                    destination[target++] = (byte)Math.Max(0d, Math.Min(255d, 255d * (1d - black)));
                }
            }
        }
    }
}

/// <summary>
/// Converts gray pixels into four-component pixels.
/// </summary>
internal sealed class GrayToCmykConverter : PixelConverter
{
    protected override void ConvertGrayToCmykPixels(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        for (int row = 0; row < height; row++)
        {
            int rowStart = sourceOffset + SourceStride * row;
            int target = row * destinationStride + destinationOffset;

            for (int column = 0; column < width; column++)
            {
                // Gray input is one byte per pixel, and each pixel becomes four output bytes.
                byte gray = source[column + rowStart];
                // All three components start equal to 1 - gray/255, so black equals that value and
                // the others drop to 0 after subtraction. For example, gray 128 gives black 0.498,
                // which writes 128 in the fourth byte and 255 in the first three.
                double yellow = 1d - gray / 255d;
                double cyan = 1d - gray / 255d;
                double magenta = 1d - gray / 255d;
                double black = Math.Min(Math.Min(Math.Min(1d, cyan), magenta), yellow);

                // When gray is 0, black is 1 and the division below would divide by zero. The
                // tolerance of 0.001 catches that case.
                if (Math.Abs(black - 1d) < 0.001)
                {
                    yellow = 0d;
                    magenta = 0d;
                    cyan = 0d;
                }
                else
                {
                    cyan = (cyan - black) / (1d - black);
                    magenta = (magenta - black) / (1d - black);
                    yellow = (yellow - black) / (1d - black);
                }

                // Unlike the RGB555 converter, these bytes are not scaled by 1 - black. Cyan,
                // magenta and yellow end at 0 in both branches, so the first three bytes are 255
                // for every gray. Gray 0 writes 255, 255, 255, 0.
                destination[target++] = (byte)Math.Max(0d, Math.Min(255d, 255d * (1d - cyan)));
                destination[target++] = (byte)Math.Max(0d, Math.Min(255d, 255d * (1d - magenta)));
                destination[target++] = (byte)Math.Max(0d, Math.Min(255d, 255d * (1d - yellow)));
                destination[target++] = (byte)Math.Max(0d, Math.Min(255d, 255d * (1d - black)));
            }
        }
    }
}

/// <summary>
/// Reads Huffman-coded symbols from a block source.
/// </summary>
internal sealed class HuffmanDecoder : BitDecoder
{
    #region Constructors and Destructors
    /// <summary>
    /// Construct class
    /// </summary>
    /// <param name="hufmanTable"> hufman decoder table </param>
    /// <param name="initialLength"> initial bits length </param>
    public HuffmanDecoder(BlockSource hufmanTable, int initialLength) : base(initialLength, DecodeMode.Huffman)
    {
        // bitCount is set before the null check. A value of 8 means every bit of the low byte in
        // bitBuffer is already used, so the first read must fetch fresh bytes.
        bitCount = 8;
        if (hufmanTable == null)
        {
            // A null table is rejected here, so ReadHuffmanSymbol can call source.ReadBlock
            // without a null test.
            throw new ArgumentNullException(StringTable.GetString(-75469325));
        }
        source = hufmanTable;
    }
    #endregion

    #region Methods
    #region Protected Methods

    /// <summary>
    /// Maps an input index to the preceding index.
    /// </summary>
    /// <param name="inputIndex"> </param>
    /// <returns> </returns>
    protected override int GetPreviousIndex(int inputIndex)
    {
        // Subtracts one with no lower bound, so 5 maps to 4 and 0 maps to -1.
        return inputIndex - 1;
    }

    /// <summary>
    /// Gets a next token.
    /// </summary>
    /// <returns> new instance of the decoded token </returns>
    protected override BinaryHeader ReadHuffmanSymbol()
    {
        // bitCount counts the bits of the low buffered byte that are already used, plus the bits
        // now requested. Each byte shifted in lowers it by 8, so after a successful loop it is at
        // most 8.
        bitCount += GetCodeLength();
        BinaryHeader result = default(BinaryHeader);
        result.IsValid = true;
        while (bitCount > 8)
        {
            // Bytes are taken from the current block first; ReadBlock is called only once that
            // block is used up.
            if (bufferPosition < bufferLength)
            {
                bitBuffer = (bitBuffer << 8) | buffer[bufferPosition++];
                bitCount -= 8;
                continue;
            }

            ReadResult block = source.ReadBlock();

            // A nonzero Status stops the loop with IsValid false and the block's Error. Value is
            // still computed below from whatever bits are buffered.
            if (block.Status != 0)
            {
                result.IsValid = false;
                result.Error = block.Error;
                break;
            }

            // The new block replaces the buffer, and the loop goes on to consume it. A zero-length
            // block simply causes another read.
            buffer = block.Data;
            bufferLength = block.Length;
            bufferPosition = 0;
        }
        // The code is taken most-significant bit first. Starting from bitCount 8, a 9-bit code
        // raises it to 17, shifts in two bytes to leave 1, then shifts right by 7. The result is
        // all 8 bits of the first byte plus the top bit of the second, before the GetCodeMask mask
        // is applied.
        result.Value = (bitBuffer >> (8 - bitCount)) & GetCodeMask();
        return result;
    }
    #endregion
    #endregion
}

/// <summary>
/// Script binding for viewport elements.
/// </summary>
internal sealed class ViewportMapping2 : BindingBase<ViewportElement>
{
    #region Properties

    /// <summary>
    /// Gets the element name of this binding.
    /// </summary>
    public override string ViewportElementName
    {
        get { return StringTable.GetString(-74642447); }
    }

    /// <summary>
    /// Gets the element namespace of this binding.
    /// </summary>
    public override string ViewportElementNamespace
    {
        get { return StringTable.GetString(-74616705); }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Setups this binding.
    /// </summary>
    /// <param name="behavior"> The behavior. </param>
    protected override void RegisterViewportMappings(BindingContext<ViewportElement>.PropertyBuilder behavior)
    {
        // Both viewport properties are read-only and pass null through when the element has no
        // node.
        behavior.AddProperty(StringTable.GetString(-74639155), ValueKind.ReadOnly, Get_ViewBox, null);

        behavior.AddProperty(StringTable.GetString(-74620477), ValueKind.ReadOnly, Get_PreserveAspectRatio, null);
    }

    private BindingValue Get_ViewBox(ViewportElement value)
    {
        DomNode2 viewBox = value.ViewBox;
        if (viewBox == null)
            return null;

        return ValueConverter.Wrap(viewBox, Engine).ToBindingValue();
    }

    private BindingValue Get_PreserveAspectRatio(ViewportElement value)
    {
        DomNode2 preserveAspectRatio = value.PreserveAspectRatio;
        if (preserveAspectRatio == null)
            return null;

        return ValueConverter.Wrap(preserveAspectRatio, Engine).ToBindingValue();
    }
    #endregion
}

/// <summary>
/// Script binding for select elements.
/// </summary>
internal sealed class SelectMapping : BindingBase<SelectElement2>
{
    #region Properties

    /// <summary>
    /// Gets the element name of this binding.
    /// </summary>
    public override string SelectElementName
    {
        get { return StringTable.GetString(-74613842); }
    }

    /// <summary>
    /// Gets the element namespace of this binding.
    /// </summary>
    public override string SelectElementNamespace
    {
        get { return StringTable.GetString(-74625644); }
    }

    #endregion

    #region Methods
    #region Protected Methods

    /// <summary>
    /// Setups this binding.
    /// </summary>
    /// <param name="behavior"> The behavior. </param>
    protected override void RegisterSelectMappings(BindingContext<SelectElement2>.PropertyBuilder behavior)
    {
        // Type is read-only here, although AttributeMapping registers the same key as read-write.
        behavior.AddProperty(StringTable.GetString(-74876735), ValueKind.ReadOnly, Get_Type, null);
        behavior.AddProperty(StringTable.GetString(-74613802), ValueKind.ReadWrite, Get_SelectedIndex, Set_SelectedIndex);
        behavior.AddProperty(StringTable.GetString(-74890011), ValueKind.ReadWrite, Get_Value, Set_Value);
        behavior.AddProperty(StringTable.GetString(-74904665), ValueKind.ReadWrite, Get_Length, Set_Length);
        behavior.AddProperty(StringTable.GetString(-74625957), ValueKind.ReadOnly, Get_Form, null);
        behavior.AddProperty(StringTable.GetString(-74625054), ValueKind.ReadOnly, Get_Options, null);
        behavior.AddProperty(StringTable.GetString(-74625962), ValueKind.ReadWrite, Get_Disabled, Set_Disabled);
        behavior.AddProperty(StringTable.GetString(-74613766), ValueKind.ReadWrite, Get_Multiple, Set_Multiple);
        behavior.AddProperty(StringTable.GetString(-74890262), ValueKind.ReadWrite, Get_Name, Set_Name);
        behavior.AddProperty(StringTable.GetString(-74891450), ValueKind.ReadWrite, Get_Size, Set_Size);
        behavior.AddProperty(StringTable.GetString(-74625566), ValueKind.ReadWrite, Get_TabIndex, Set_TabIndex);
    }

    private BindingValue Get_Type(SelectElement2 value)
    {
        return ToLuaValue(value.Type);
    }

    private BindingValue Get_SelectedIndex(SelectElement2 value)
    {
        return ToLuaValue(value.SelectedIndex);
    }

    private void Set_SelectedIndex(SelectElement2 obj, BindingValue value)
    {
        // Convert.ChangeType to int rounds halves to even, so 2.5 becomes 2 and 3.5 becomes 4.
        // Text such as "abc" throws FormatException, and a null native value throws
        // InvalidCastException. Length, Size and TabIndex convert the same way.
        obj.SelectedIndex = (int)Convert.ChangeType(value.ToNativeValue(), typeof(int));
    }

    private BindingValue Get_Value(SelectElement2 value)
    {
        return ToLuaValue(value.Value);
    }

    private void Set_Value(SelectElement2 obj, BindingValue value)
    {
        obj.Value = (string)Convert.ChangeType(value.ToNativeValue(), typeof(string));
    }

    private BindingValue Get_Length(SelectElement2 value)
    {
        return ToLuaValue(value.Length);
    }

    private void Set_Length(SelectElement2 obj, BindingValue value)
    {
        obj.Length = (int)Convert.ChangeType(value.ToNativeValue(), typeof(int));
    }

    private BindingValue Get_Form(SelectElement2 obj)
    {
        DomNode2 form = obj.Form;

        if (form == null)
            return null;

        return ValueConverter.Wrap(form, Engine).ToBindingValue();
    }

    private BindingValue Get_Options(SelectElement2 obj)
    {
        // The as-cast means an Options object that is not a DomNode2 reaches the script as null,
        // just like a missing one.
        DomNode2 options = obj.Options as DomNode2;

        if (options == null)
            return null;

        return ValueConverter.Wrap(options, Engine).ToBindingValue();
    }

    private BindingValue Get_Disabled(SelectElement2 form)
    {
        return ToLuaValue(form.Disabled);
    }

    private void Set_Disabled(SelectElement2 obj, BindingValue value)
    {
        // For bool, the strings "true" and "False" parse in any case, 0 gives false and any other
        // number gives true. Text such as "yes" throws FormatException. Multiple uses the same
        // conversion.
        obj.Disabled = (bool)Convert.ChangeType(value.ToNativeValue(), typeof(bool));
    }

    private BindingValue Get_Multiple(SelectElement2 form)
    {
        return ToLuaValue(form.Multiple);
    }

    private void Set_Multiple(SelectElement2 obj, BindingValue value)
    {
        obj.Multiple = (bool)Convert.ChangeType(value.ToNativeValue(), typeof(bool));
    }

    private BindingValue Get_Name(SelectElement2 form)
    {
        return ToLuaValue(form.Name);
    }

    private void Set_Name(SelectElement2 obj, BindingValue value)
    {
        obj.Name = (string)Convert.ChangeType(value.ToNativeValue(), typeof(string));
    }

    private BindingValue Get_Size(SelectElement2 form)
    {
        return ToLuaValue(form.Size);
    }

    private void Set_Size(SelectElement2 obj, BindingValue value)
    {
        obj.Size = (int)Convert.ChangeType(value.ToNativeValue(), typeof(int));
    }

    private BindingValue Get_TabIndex(SelectElement2 form)
    {
        return ToLuaValue(form.TabIndex);
    }

    private void Set_TabIndex(SelectElement2 obj, BindingValue value)
    {
        obj.TabIndex = (int)Convert.ChangeType(value.ToNativeValue(), typeof(int));
    }
    #endregion
    #endregion
}
