/// <summary>
/// Converts raw pixel rows between formats and exposes HTML DOM and XPath objects to a script
/// engine. The three converters walk the source row by row, using the stride field esqg for input
/// and destinationStride for output. One turns 16-bit 5-5-5 pixels into one grey byte, one expands
/// each grey byte into four inverted CMYK bytes, and one turns three-component colour samples,
/// interleaved or split across three planes, into palette indices packed several to a byte. The
/// mapping classes store a target type in a static field and register member names through crpy or
/// crpx, and XPathExpressionMapping also dispatches calls by name. The binding classes register
/// named properties and methods with a builder; their getters wrap results through cxub or
/// ValueConverter and pass null through, while their setters and handlers unwrap script values by
/// position.
/// </summary>
internal sealed class Rgb555GrayscaleConverter : PixelConverterBase
{
    public Rgb555GrayscaleConverter()
    {
    }

    /// <summary>
    /// Each source pixel takes two bytes, so byteOffset advances by 2 per column while the
    /// destination gets one byte per pixel. Source rows start esqg bytes apart, so any padding at
    /// the end of a source row is skipped.
    /// </summary>
    protected override void ConvertPixels(byte[] source, int sourceOffset, int x, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        for (int row = 0; row < height; row++)
        {
            int byteOffset, column, pixel;
            int rowStart = sourceOffset + esqg * row;
            int destIndex = row * destinationStride + destinationOffset;
            byteOffset = 0;
            for (column = 0; column < width; column++)
            {
                // The low byte comes first: bytes 0x1F then 0x7C give pixel 0x7C1F. Bit 15 falls
                // outside all three masks below.
                pixel = source[rowStart + byteOffset] | (source[rowStart + byteOffset + 1] << 8);
                // The factor is 255/31, which scales a 5-bit field of 0..31 onto 0..255. Adding
                // 0.5 before the truncating cast rounds to nearest, so 31 gives 255.5 → 255 and 16
                // gives 132.1 → 132.
                byte red = (byte)(8.225806451612904 * ((pixel & 0x7c00) >> 10) + 0.5);
                byte green = (byte)(8.225806451612904 * ((pixel & 0x3e0) >> 5) + 0.5);
                byte blue = (byte)(8.225806451612904 * (pixel & 0x1f) + 0.5);
                // The three weights sum to 1, so the weighted sum stays within the byte range. For
                // pixel 0x7C1F, red and blue are 255 and green is 0, giving 0.2126×255 +
                // 0.0722×255 ≈ 72.6, which the cast stores as 72.
                destination[destIndex++] = (byte)(0.2126 * red + 0.7152 * green + 0.0722 * blue);
                byteOffset += 2;
            }
        }
    }
}
internal sealed class GrayToCmykConverter : PixelConverterBase
{
    public GrayToCmykConverter()
    {
    }

    /// <summary>
    /// Reads one grey byte per pixel at rowStart + column and writes four bytes per pixel in C, M,
    /// Y, K order. Each destination row therefore needs at least 4 × width bytes starting at its
    /// row offset.
    /// </summary>
    protected override void ConvertPixels(byte[] source, int sourceOffset, int x, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        {
            int destIndex;
            double black;
            int row = 0;
            for (; row < height; row++)
            {
                double yellow, cyan, magenta;
                int column;
                int rowStart = sourceOffset + esqg * row;
                destIndex = row * destinationStride + destinationOffset;
                for (column = 0; column < width; column++)
                {
                    int sourceIndex = column + rowStart;
                    byte gray = source[sourceIndex];
                    // All three channels start from the same inverted grey fraction, so black
                    // below equals that fraction.
                    yellow = 1.0 - gray / 255.0;
                    cyan = 1.0 - gray / 255.0;
                    magenta = 1.0 - gray / 255.0;
                    // The Min with 1.0 keeps black at or below 1. The fractions here never exceed
                    // 1, since gray / 255.0 is at least 0.
                    black = System.Math.Min(System.Math.Min(System.Math.Min(1.0, cyan), magenta), yellow);
                    // Only gray 0 meets this tolerance, since gray 1 already gives black 1 − 1/255
                    // ≈ 0.996. That case sets C, M and Y to 0 instead of dividing by 1 − black,
                    // which would be zero, so gray 0 is written as 255, 255, 255, 0.
                    if (System.Math.Abs(black - 1.0) < 0.001)
                    {
                        double zero = 0.0;
                        yellow = zero;
                        magenta = zero;
                        cyan = zero;
                    }
                    else
                    {
                        // Here cyan equals black, so this is always 0 / (1 - black) = 0. Only K
                        // carries the grey value. For example, gray 128 gives C = M = Y = 0 and K
                        // = 1 - 128/255, which is about 0.5.
                        cyan = (cyan - black) / (1.0 - black);
                        magenta = (magenta - black) / (1.0 - black);
                        yellow = (yellow - black) / (1.0 - black);
                    }

                    // Clamping to 0..255 before the byte cast keeps out-of-range doubles from
                    // wrapping. Each byte is stored inverted, 255 meaning no ink, as the CMYK
                    // readers expect: gray 128 is written as 255, 255, 255 and 128.
                    destination[destIndex++] = (byte)System.Math.Max(0.0, System.Math.Min(255.0, 255.0 * (1.0 - cyan)));
                    destination[destIndex++] = (byte)System.Math.Max(0.0, System.Math.Min(255.0, 255.0 * (1.0 - magenta)));
                    destination[destIndex++] = (byte)System.Math.Max(0.0, System.Math.Min(255.0, 255.0 * (1.0 - yellow)));
                    destination[destIndex++] = (byte)System.Math.Max(0.0, System.Math.Min(255.0, 255.0 * (1.0 - black)));
                }
            }
        }
    }
}
internal sealed partial class DeclaredTypeMapping : TypeRegistrationBase
{
    public DeclaredTypeMapping()
    {
    }

    /// <summary>
    /// Runs once before the type is first used, so dmfl holds the type before TargetType can return
    /// it.
    /// </summary>
    static DeclaredTypeMapping()
    {
        dmfl = typeof(ElementType);
    }

    /// <summary>
    /// Registers eight names, all as ReadWrite. The last two keys are also registered by
    /// ExtendedTypeMapping and NamedTypeMapping.
    /// </summary>
    public override void RegisterMembers()
    {
        crpy(StringTable.zlf(-881744504), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-880980147), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881838777), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-880840479), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881076787), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881744487), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-880829839), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881743377), RegistrationKind.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type TargetType()
    {
        return dmfl;
    }

    /// <summary>
    /// Reports HostObjectBridge.objectType as the container, the same value ExtendedTypeMapping and
    /// NamedTypeMapping return.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type ContainerType()
    {
        return HostObjectBridge.objectType;
    }
}
internal sealed partial class ExtendedTypeMapping : TypeRegistrationBase
{
    public ExtendedTypeMapping()
    {
    }

    /// <summary>
    /// Sets dmkc once, before TargetType can be called on any instance.
    /// </summary>
    static ExtendedTypeMapping()
    {
        dmkc = typeof(FormElementType);
    }

    /// <summary>
    /// Four ReadWrite names; the last two are the keys shared with DeclaredTypeMapping and
    /// NamedTypeMapping.
    /// </summary>
    public override void RegisterMembers()
    {
        crpy(StringTable.zlf(-880903082), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881743363), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-880829839), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881743377), RegistrationKind.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type TargetType()
    {
        return dmkc;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type ContainerType()
    {
        return HostObjectBridge.objectType;
    }
}
/// <summary>
/// Exposes DomElement to script. ObjectName and InterfaceName each return one fixed StringTable
/// key, and RegisterProperties lists the element's properties and methods.
/// </summary>
internal sealed class ElementBinding2 : ElementBinding<DomElement>
{
    public ElementBinding2(BindingContext context) : base(context)
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string ObjectName()
    {
        return StringTable.zlf(-880885407);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string InterfaceName()
    {
        return StringTable.zlf(-881248172);
    }

    /// <summary>
    /// Properties go through cxuh with a name, a MemberKind, a getter and a setter, and the setter
    /// is null for each ReadOnly entry. Methods go through cxug, with a Func when the script gets a
    /// value back and an Action when it does not. Each entry is keyed by a StringTable.zlf value,
    /// and that key is the only link between a script name and its handler.
    /// </summary>
    protected override void RegisterProperties(AttributeRegistry<DomElement>.Builder builder)
    {
        builder.cxuh(StringTable.zlf(-880885377), MemberKind.ReadOnly, new System.Func<DomElement, ScriptValue2>(GetAttributes), (System.Action<DomElement, ScriptValue2>)null);
        builder.cxuh(StringTable.zlf(-881248061), MemberKind.ReadOnly, new System.Func<DomElement, ScriptValue2>(GetLocalName), (System.Action<DomElement, ScriptValue2>)null);
        builder.cxuh(StringTable.zlf(-881248045), MemberKind.ReadOnly, new System.Func<DomElement, ScriptValue2>(GetNamespaceUri), (System.Action<DomElement, ScriptValue2>)null);
        builder.cxuh(StringTable.zlf(-881248092), MemberKind.ReadOnly, new System.Func<DomElement, ScriptValue2>(GetPrefix), (System.Action<DomElement, ScriptValue2>)null);
        builder.cxuh(StringTable.zlf(-881248030), MemberKind.ReadOnly, new System.Func<DomElement, ScriptValue2>(GetNodeName), (System.Action<DomElement, ScriptValue2>)null);
        builder.cxuh(StringTable.zlf(-881248077), MemberKind.ReadOnly, new System.Func<DomElement, ScriptValue2>(GetNodeType), (System.Action<DomElement, ScriptValue2>)null);
        builder.cxuh(StringTable.zlf(-880885426), MemberKind.ReadOnly, new System.Func<DomElement, ScriptValue2>(GetTagName), (System.Action<DomElement, ScriptValue2>)null);
        builder.cxuh(StringTable.zlf(-881153122), MemberKind.ReadWrite, new System.Func<DomElement, ScriptValue2>(GetId), new System.Action<DomElement, ScriptValue2>(SetId));
        builder.cxuh(StringTable.zlf(-880885412), MemberKind.ReadWrite, new System.Func<DomElement, ScriptValue2>(GetClassName), new System.Action<DomElement, ScriptValue2>(SetClassName));
        builder.cxuh(StringTable.zlf(-881248254), MemberKind.ReadOnly, new System.Func<DomElement, ScriptValue2>(GetSchemaTypeInfo), (System.Action<DomElement, ScriptValue2>)null);
        // Convert.ChangeType to string returns null for a null input and otherwise calls the
        // value's IConvertible conversion. Booleans and numbers are therefore stored as their
        // text; true, for instance, becomes "True".
        builder.cxuh(StringTable.zlf(-880885460), MemberKind.ReadWrite, new System.Func<DomElement, ScriptValue2>(GetInnerHtml), new System.Action<DomElement, ScriptValue2>((DomElement element, ScriptValue2 value) =>
        {
            element.InnerHTML = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
            return;
        } ));
        // OuterHTML has an inline getter and a named setter, SetOuterHtml, the reverse of the
        // InnerHTML entry above.
        builder.cxuh(StringTable.zlf(-880885444), MemberKind.ReadWrite, new System.Func<DomElement, ScriptValue2>((DomElement element) =>
        {
            return cxub(element.OuterHTML);
        } ), new System.Action<DomElement, ScriptValue2>(SetOuterHtml));
        builder.cxuh(StringTable.zlf(-880885492), MemberKind.ReadOnly, new System.Func<DomElement, ScriptValue2>(GetShadowRoot), (System.Action<DomElement, ScriptValue2>)null);
        builder.cxuh(StringTable.zlf(-880884163), MemberKind.ReadOnly, new System.Func<DomElement, ScriptValue2>(GetChildren), (System.Action<DomElement, ScriptValue2>)null);
        builder.cxuh(StringTable.zlf(-880884214), MemberKind.ReadOnly, new System.Func<DomElement, ScriptValue2>(GetFirstElementChild), (System.Action<DomElement, ScriptValue2>)null);
        builder.cxuh(StringTable.zlf(-880884206), MemberKind.ReadOnly, new System.Func<DomElement, ScriptValue2>(GetLastElementChild), (System.Action<DomElement, ScriptValue2>)null);
        builder.cxuh(StringTable.zlf(-880883973), MemberKind.ReadOnly, new System.Func<DomElement, ScriptValue2>(GetPreviousElementSibling), (System.Action<DomElement, ScriptValue2>)null);
        builder.cxuh(StringTable.zlf(-880884026), MemberKind.ReadOnly, new System.Func<DomElement, ScriptValue2>(GetNextElementSibling), (System.Action<DomElement, ScriptValue2>)null);
        // ChildElementCount is boxed so cxub receives an object, as in the other numeric getters.
        builder.cxuh(StringTable.zlf(-880884063), MemberKind.ReadOnly, new System.Func<DomElement, ScriptValue2>((DomElement element) =>
        {
            return cxub((object)element.ChildElementCount);
        } ), (System.Action<DomElement, ScriptValue2>)null);
        builder.cxug(StringTable.zlf(-880885473), new System.Func<DomElement, ScriptValue2[], ScriptValue2>(InvokeGetAttribute));
        builder.cxug(StringTable.zlf(-880885280), new System.Func<DomElement, ScriptValue2[], ScriptValue2>(InvokeGetAttributeNS));
        builder.cxug(StringTable.zlf(-880885257), new System.Action<DomElement, ScriptValue2[]>(InvokeSetAttribute));
        builder.cxug(StringTable.zlf(-880885288), new System.Action<DomElement, ScriptValue2[]>(InvokeSetAttributeNS));
        builder.cxug(StringTable.zlf(-880885329), new System.Action<DomElement, ScriptValue2[]>(InvokeRemoveAttribute));
        builder.cxug(StringTable.zlf(-880885323), new System.Action<DomElement, ScriptValue2[]>(InvokeRemoveAttributeNS));
        // Reads one argument. The (string) cast accepts a string or null and throws
        // InvalidCastException for any other value from zoz(). An empty argument array throws
        // IndexOutOfRangeException.
        builder.cxug(StringTable.zlf(-880885347), new System.Func<DomElement, ScriptValue2[], ScriptValue2>((DomElement element, ScriptValue2[] arguments) =>
        {
            string name = (string)arguments[0].zoz();
            bool result = element.criu(name);
            return cxub((object)result);
        } ));
        builder.cxug(StringTable.zlf(-880885138), new System.Func<DomElement, ScriptValue2[], ScriptValue2>((DomElement element, ScriptValue2[] arguments) =>
        {
            string namespaceUri = (string)arguments[0].zoz();
            string localName = (string)arguments[1].zoz();
            bool result = element.criv(namespaceUri, localName);
            return cxub((object)result);
        } ));
        builder.cxug(StringTable.zlf(-880885131), new System.Func<DomElement, ScriptValue2[], ScriptValue2>(InvokeGetAttributeNode));
        builder.cxug(StringTable.zlf(-880885158), new System.Func<DomElement, ScriptValue2[], ScriptValue2>(InvokeSetAttributeNode));
        builder.cxug(StringTable.zlf(-880885213), new System.Func<DomElement, ScriptValue2[], ScriptValue2>(InvokeSetAttributeNodeNS));
        builder.cxug(StringTable.zlf(-880885235), new System.Func<DomElement, ScriptValue2[], ScriptValue2>(InvokeGetAttributeNodeNS));
        builder.cxug(StringTable.zlf(-880885228), new System.Func<DomElement, ScriptValue2[], ScriptValue2>(InvokeRemoveAttributeNode));
        // A null from crjb goes back to the script as null and is never handed to ValueConverter.
        builder.cxug(StringTable.zlf(-880883780), new System.Func<DomElement, ScriptValue2[], ScriptValue2>((DomElement element, ScriptValue2[] arguments) =>
        {
            string name = (string)arguments[0].zoz();
            ElementReference result = element.crjb(name);
            if (result == null)
            {
                return null;
            }

            return ValueConverter.dygb(result, ckio()).dyfz();
        } ));
        builder.cxug(StringTable.zlf(-880883815), new System.Func<DomElement, ScriptValue2[], ScriptValue2>(InvokeGetElementsByTagNameNS));
        builder.cxug(StringTable.zlf(-880884993), new System.Action<DomElement, ScriptValue2[]>(InvokeSetIdAttribute));
        // Takes three arguments. The two strings are taken by direct cast and the flag through
        // Convert.ChangeType, so the string "true" and the number 1 both become true. A null flag
        // throws InvalidCastException, because null cannot become a bool.
        builder.cxug(StringTable.zlf(-880885054), new System.Action<DomElement, ScriptValue2[]>((DomElement element, ScriptValue2[] arguments) =>
        {
            string namespaceUri = (string)arguments[0].zoz();
            string localName = (string)arguments[1].zoz();
            bool isId = (bool)System.Convert.ChangeType(arguments[2].zoz(), typeof(bool));
            element.crje(namespaceUri, localName, isId);
            return;
        } ));
        builder.cxug(StringTable.zlf(-880885077), new System.Action<DomElement, ScriptValue2[]>(InvokeSetIdAttributeNode));
        builder.cxug(StringTable.zlf(-880885070), new System.Func<DomElement, ScriptValue2[], ScriptValue2>(InvokeAttachShadow));
        builder.cxug(StringTable.zlf(-880885660), new System.Func<DomElement, ScriptValue2[], ScriptValue2>(InvokeClosest));
        builder.cxug(StringTable.zlf(-880885599), new System.Func<DomElement, ScriptValue2[], ScriptValue2>((DomElement element, ScriptValue2[] arguments) =>
        {
            string selectors = (string)arguments[0].zoz();
            ElementReference result = element.cqrl(selectors);
            if (result == null)
            {
                return null;
            }

            return ValueConverter.dygb(result, ckio()).dyfz();
        } ));
        builder.cxug(StringTable.zlf(-880885579), new System.Func<DomElement, ScriptValue2[], ScriptValue2>(InvokeQuerySelectorAll));
        // The arguments array is never read, so a call with any number of script arguments reaches
        // acfm.
        builder.cxug(StringTable.zlf(-880885113), new System.Action<DomElement, ScriptValue2[]>((DomElement element, ScriptValue2[] arguments) =>
        {
            element.acfm();
            return;
        } ));
    }

    /// <summary>
    /// Every getter that yields an ElementReference follows this shape. Null comes back as null;
    /// anything else goes to ValueConverter.dygb together with ckio(), and the dyfz() result is
    /// returned.
    /// </summary>
    private ScriptValue2 GetAttributes(DomElement element)
    {
        ElementReference result = element.Attributes;
        if (result == null)
        {
            return null;
        }

        return ValueConverter.dygb(result, ckio()).dyfz();
    }

    /// <summary>
    /// String getters pass the property straight to cxub, including when it is null.
    /// </summary>
    private ScriptValue2 GetLocalName(DomElement element)
    {
        return cxub(element.LocalName);
    }

    private ScriptValue2 GetNamespaceUri(DomElement element)
    {
        return cxub(element.NamespaceURI);
    }

    private ScriptValue2 GetPrefix(DomElement element)
    {
        return cxub(element.Prefix);
    }

    private ScriptValue2 GetNodeName(DomElement element)
    {
        return cxub(element.NodeName);
    }

    private ScriptValue2 GetNodeType(DomElement element)
    {
        return cxub((object)element.NodeType);
    }

    private ScriptValue2 GetTagName(DomElement element)
    {
        return cxub(element.TagName);
    }

    private ScriptValue2 GetId(DomElement element)
    {
        return cxub(element.Id);
    }

    /// <summary>
    /// Uses Convert.ChangeType rather than a cast, unlike the method handlers. If apuz() yields the
    /// double 12, Id becomes "12".
    /// </summary>
    private void SetId(DomElement element, ScriptValue2 value)
    {
        element.Id = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetClassName(DomElement element)
    {
        return cxub(element.ClassName);
    }

    private void SetClassName(DomElement element, ScriptValue2 value)
    {
        element.ClassName = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetSchemaTypeInfo(DomElement element)
    {
        ElementReference result = element.SchemaTypeInfo;
        if (result == null)
        {
            return null;
        }

        return ValueConverter.dygb(result, ckio()).dyfz();
    }

    private ScriptValue2 GetInnerHtml(DomElement element)
    {
        return cxub(element.InnerHTML);
    }

    private void SetOuterHtml(DomElement element, ScriptValue2 value)
    {
        element.OuterHTML = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetShadowRoot(DomElement element)
    {
        ElementReference result = element.ShadowRoot;
        if (result == null)
        {
            return null;
        }

        return ValueConverter.dygb(result, ckio()).dyfz();
    }

    private ScriptValue2 GetChildren(DomElement element)
    {
        ElementReference result = element.Children;
        if (result == null)
        {
            return null;
        }

        return ValueConverter.dygb(result, ckio()).dyfz();
    }

    private ScriptValue2 GetFirstElementChild(DomElement element)
    {
        ElementReference result = element.FirstElementChild;
        if (result == null)
        {
            return null;
        }

        return ValueConverter.dygb(result, ckio()).dyfz();
    }

    private ScriptValue2 GetLastElementChild(DomElement element)
    {
        ElementReference result = element.LastElementChild;
        if (result == null)
        {
            return null;
        }

        return ValueConverter.dygb(result, ckio()).dyfz();
    }

    private ScriptValue2 GetPreviousElementSibling(DomElement element)
    {
        ElementReference result = element.PreviousElementSibling;
        if (result == null)
        {
            return null;
        }

        return ValueConverter.dygb(result, ckio()).dyfz();
    }

    private ScriptValue2 GetNextElementSibling(DomElement element)
    {
        ElementReference result = element.NextElementSibling;
        if (result == null)
        {
            return null;
        }

        return ValueConverter.dygb(result, ckio()).dyfz();
    }

    /// <summary>
    /// This handler casts zoz() directly to string, so a non-string argument throws
    /// InvalidCastException here instead of being converted as the setters do.
    /// </summary>
    private ScriptValue2 InvokeGetAttribute(DomElement element, ScriptValue2[] arguments)
    {
        string name = (string)arguments[0].zoz();
        string result = element.crio(name);
        return cxub(result);
    }

    private ScriptValue2 InvokeGetAttributeNS(DomElement element, ScriptValue2[] arguments)
    {
        string namespaceUri = (string)arguments[0].zoz();
        string localName = (string)arguments[1].zoz();
        string result = element.crip(namespaceUri, localName);
        return cxub(result);
    }

    private void InvokeSetAttribute(DomElement element, ScriptValue2[] arguments)
    {
        string name = (string)arguments[0].zoz();
        string value = (string)arguments[1].zoz();
        element.criq(name, value);
    }

    /// <summary>
    /// Reads the arguments in the order namespace, qualified name, value, so at least three are
    /// required.
    /// </summary>
    private void InvokeSetAttributeNS(DomElement element, ScriptValue2[] arguments)
    {
        string namespaceUri = (string)arguments[0].zoz();
        string qualifiedName = (string)arguments[1].zoz();
        string value = (string)arguments[2].zoz();
        element.crir(namespaceUri, qualifiedName, value);
    }

    private void InvokeRemoveAttribute(DomElement element, ScriptValue2[] arguments)
    {
        string name = (string)arguments[0].zoz();
        element.cris(name);
    }

    private void InvokeRemoveAttributeNS(DomElement element, ScriptValue2[] arguments)
    {
        string namespaceUri = (string)arguments[0].zoz();
        string localName = (string)arguments[1].zoz();
        element.crit(namespaceUri, localName);
    }

    private ScriptValue2 InvokeGetAttributeNode(DomElement element, ScriptValue2[] arguments)
    {
        string name = (string)arguments[0].zoz();
        ElementReference result = element.criw(name);
        if (result == null)
        {
            return null;
        }

        return ValueConverter.dygb(result, ckio()).dyfz();
    }

    /// <summary>
    /// After zoz() the first argument must already be a QualifiedName, or the cast throws
    /// InvalidCastException. crix's result is then wrapped like the reference getters.
    /// </summary>
    private ScriptValue2 InvokeSetAttributeNode(DomElement element, ScriptValue2[] arguments)
    {
        QualifiedName attribute = (QualifiedName)arguments[0].zoz();
        ElementReference result = element.crix(attribute);
        if (result == null)
        {
            return null;
        }

        return ValueConverter.dygb(result, ckio()).dyfz();
    }

    private ScriptValue2 InvokeSetAttributeNodeNS(DomElement element, ScriptValue2[] arguments)
    {
        QualifiedName attribute = (QualifiedName)arguments[0].zoz();
        ElementReference result = element.criy(attribute);
        if (result == null)
        {
            return null;
        }

        return ValueConverter.dygb(result, ckio()).dyfz();
    }

    private ScriptValue2 InvokeGetAttributeNodeNS(DomElement element, ScriptValue2[] arguments)
    {
        string namespaceUri = (string)arguments[0].zoz();
        string localName = (string)arguments[1].zoz();
        ElementReference result = element.criz(namespaceUri, localName);
        if (result == null)
        {
            return null;
        }

        return ValueConverter.dygb(result, ckio()).dyfz();
    }

    private ScriptValue2 InvokeRemoveAttributeNode(DomElement element, ScriptValue2[] arguments)
    {
        QualifiedName attribute = (QualifiedName)arguments[0].zoz();
        ElementReference result = element.crja(attribute);
        if (result == null)
        {
            return null;
        }

        return ValueConverter.dygb(result, ckio()).dyfz();
    }

    private ScriptValue2 InvokeGetElementsByTagNameNS(DomElement element, ScriptValue2[] arguments)
    {
        string namespaceUri = (string)arguments[0].zoz();
        string localName = (string)arguments[1].zoz();
        ElementReference result = element.crjc(namespaceUri, localName);
        if (result == null)
        {
            return null;
        }

        return ValueConverter.dygb(result, ckio()).dyfz();
    }

    /// <summary>
    /// The flag goes through ChangeType, so a null second argument throws InvalidCastException.
    /// </summary>
    private void InvokeSetIdAttribute(DomElement element, ScriptValue2[] arguments)
    {
        string name = (string)arguments[0].zoz();
        bool isId = (bool)System.Convert.ChangeType(arguments[1].zoz(), typeof(bool));
        element.crjd(name, isId);
    }

    private void InvokeSetIdAttributeNode(DomElement element, ScriptValue2[] arguments)
    {
        QualifiedName attribute = (QualifiedName)arguments[0].zoz();
        bool isId = (bool)System.Convert.ChangeType(arguments[1].zoz(), typeof(bool));
        element.crjf(attribute, isId);
    }

    /// <summary>
    /// The mode is converted to int and then cast to the enum. That cast accepts any int, including
    /// one that matches no ShadowRootMode member. ChangeType rounds a fractional double to the
    /// nearest even integer, so 0.5 → 0 and 1.5 → 2.
    /// </summary>
    private ScriptValue2 InvokeAttachShadow(DomElement element, ScriptValue2[] arguments)
    {
        Aspose.Html.Dom.ShadowRootMode mode = (Aspose.Html.Dom.ShadowRootMode)(int)System.Convert.ChangeType(arguments[0].zoz(), typeof(int));
        ElementReference result = element.crjg(mode);
        if (result == null)
        {
            return null;
        }

        return ValueConverter.dygb(result, ckio()).dyfz();
    }

    private ScriptValue2 InvokeClosest(DomElement element, ScriptValue2[] arguments)
    {
        string selectors = (string)arguments[0].zoz();
        ElementReference result = element.crjh(selectors);
        if (result == null)
        {
            return null;
        }

        return ValueConverter.dygb(result, ckio()).dyfz();
    }

    private ScriptValue2 InvokeQuerySelectorAll(DomElement element, ScriptValue2[] arguments)
    {
        string selectors = (string)arguments[0].zoz();
        ElementReference result = element.cqrm(selectors);
        if (result == null)
        {
            return null;
        }

        return ValueConverter.dygb(result, ckio()).dyfz();
    }
}
/// <summary>
/// Exposes LegendElement to script: one read-only reference property and two writable string
/// properties.
/// </summary>
internal sealed class LegendElementBinding : ElementBinding<LegendElement>
{
    public LegendElementBinding(BindingContext context) : base(context)
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string ObjectName()
    {
        return StringTable.zlf(-880881395);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string InterfaceName()
    {
        return StringTable.zlf(-880878109);
    }

    /// <summary>
    /// The AccessKey setter is an inline lambda and the Align setter is a named method. Both store
    /// the string that Convert.ChangeType produces.
    /// </summary>
    protected override void RegisterProperties(AttributeRegistry<LegendElement>.Builder builder)
    {
        builder.cxuh(StringTable.zlf(-880877740), MemberKind.ReadOnly, new System.Func<LegendElement, ScriptValue2>(GetForm), (System.Action<LegendElement, ScriptValue2>)null);
        builder.cxuh(StringTable.zlf(-880878115), MemberKind.ReadWrite, new System.Func<LegendElement, ScriptValue2>(GetAccessKey), new System.Action<LegendElement, ScriptValue2>((LegendElement element, ScriptValue2 value) =>
        {
            element.AccessKey = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
            return;
        } ));
        builder.cxuh(StringTable.zlf(-880877989), MemberKind.ReadWrite, new System.Func<LegendElement, ScriptValue2>(GetAlign), new System.Action<LegendElement, ScriptValue2>(SetAlign));
    }

    /// <summary>
    /// A null Form comes back to the script as null; otherwise it is wrapped through ValueConverter
    /// like the element getters.
    /// </summary>
    private ScriptValue2 GetForm(LegendElement element)
    {
        ElementReference result = element.Form;
        if (result == null)
        {
            return null;
        }

        return ValueConverter.dygb(result, ckio()).dyfz();
    }

    private ScriptValue2 GetAccessKey(LegendElement element)
    {
        return cxub(element.AccessKey);
    }

    private ScriptValue2 GetAlign(LegendElement element)
    {
        return cxub(element.Align);
    }

    private void SetAlign(LegendElement element, ScriptValue2 value)
    {
        element.Align = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
    }
}
internal sealed partial class NamedTypeMapping : TypeRegistrationBase
{
    public NamedTypeMapping()
    {
    }

    /// <summary>
    /// Sets dmrd once, before TargetType can return it.
    /// </summary>
    static NamedTypeMapping()
    {
        dmrd = typeof(NamedType);
    }

    /// <summary>
    /// Registers only the two ReadWrite keys that the other two mappings also register.
    /// </summary>
    public override void RegisterMembers()
    {
        crpy(StringTable.zlf(-880829839), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881743377), RegistrationKind.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type TargetType()
    {
        return dmrd;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type ContainerType()
    {
        return HostObjectBridge.objectType;
    }
}
internal sealed partial class XPathExpressionMapping : InvokeBinderBase
{
    public XPathExpressionMapping()
    {
    }

    /// <summary>
    /// Sets dnfa once, before TargetType can return it.
    /// </summary>
    static XPathExpressionMapping()
    {
        dnfa = typeof(XPathExpression);
    }

    /// <summary>
    /// Thirteen names are registered through crpx, and each of them is matched by exactly one
    /// branch of ResolveMethod.
    /// </summary>
    public override void RegisterMembers()
    {
        crpx(StringTable.zlf(-881567742));
        crpx(StringTable.zlf(-881567728));
        crpx(StringTable.zlf(-881567515));
        crpx(StringTable.zlf(-881148870));
        crpx(StringTable.zlf(-881155730));
        crpx(StringTable.zlf(-881567497));
        crpx(StringTable.zlf(-881567527));
        crpx(StringTable.zlf(-881567575));
        crpx(StringTable.zlf(-881567578));
        crpx(StringTable.zlf(-881567561));
        crpx(StringTable.zlf(-881155504));
        crpx(StringTable.zlf(-881148683));
        crpx(StringTable.zlf(-881148712));
        // This single crpy entry is ReadOnly, unlike the ReadWrite entries of the other mappings.
        crpy(StringTable.zlf(-881745210), RegistrationKind.ReadOnly);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type TargetType()
    {
        return dnfa;
    }

    /// <summary>
    /// Dispatches on the called name through a chain of string comparisons. The target is unwrapped
    /// through zoz() and cast to XPathExpression, so a target of any other type throws
    /// InvalidCastException.
    /// </summary>
    protected override ScriptValue ResolveMethod(string name, ScriptValue target, ScriptValue[] arguments)
    {
        XPathExpression expression = (XPathExpression)target.zoz();
        // Two names share this branch. When biwn() is false, dhov() is returned before
        // arguments[0] is read, so in that state the call needs no argument. Otherwise the first
        // argument, unwrapped by apuz(), must be an XPathNode.
        if (name == StringTable.zlf(-881567742) || name == StringTable.zlf(-881155730))
        {
            if (!expression.biwn())
            {
                return dhov();
            }

            return dhpc(expression.biws((XPathNode)arguments[0].apuz()));
        }

        // This pair calls biwh() with no guard and reads no arguments.
        if (name == StringTable.zlf(-881567728) || name == StringTable.zlf(-881567527))
        {
            return dhpc(expression.biwh());
        }

        // Same guard order as the first branch, with biwt in place of biws.
        if (name == StringTable.zlf(-881567515) || name == StringTable.zlf(-881567575))
        {
            if (!expression.biwn())
            {
                return dhov();
            }

            return dhpc(expression.biwt((XPathNode)arguments[0].apuz()));
        }

        // These seven names all return dhov() without touching the expression or the arguments.
        if (name == StringTable.zlf(-881567497)
            || name == StringTable.zlf(-881148870)
            || name == StringTable.zlf(-881567578)
            || name == StringTable.zlf(-881567561)
            || name == StringTable.zlf(-881155504)
            || name == StringTable.zlf(-881148683)
            || name == StringTable.zlf(-881148712))
        {
            return dhov();
        }

        // Wraps the bool from biwn() through dhpd, while the branches above wrap their results
        // through dhpc.
        if (name == StringTable.zlf(-881567588))
        {
            return dhpd(expression.biwn());
        }

        // Reached for any name not compared above, whether or not it was registered.
        throw new ScriptException(StringTable.zlf(-881566053));
    }
}
internal sealed partial class IndexedDitherConverter : ColorConverterBase
{
    public IndexedDitherConverter()
    {
    }

    /// <summary>
    /// startShift uses x to choose the bit position of the first pixel within its byte. With esql
    /// 2, esqj 1 and esqc 4, x = 0 gives (2 − 0 − 1) × 4 = 4, the high nibble. x = 1 gives (2 − 1 −
    /// 1) × 4 = 0, the low nibble.
    /// </summary>
    protected override void ConvertPixels(byte[] source, int sourceOffset, int x, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        int startShift = (esql - (x / esqj) % esql - 1) * esqc;
        DitherRows(source, sourceOffset, x, width, height, destination, destinationOffset, destinationStride, startShift);
    }

    /// <summary>
    /// Must run before either conversion path, because it builds the BitReader2 in dnyu and sets
    /// the bounds dnyv and dnyw that both paths read.
    /// </summary>
    protected override void Initialize()
    {
        base.Initialize();
        // When esqc is 8 or less, a null esqn throws ArgumentNullException with a message taken
        // from StringTable.
        if (esqc <= 8 && esqn == null)
        {
            throw new System.ArgumentNullException(StringTable.zlf(-881597416));
        }

        dnyu = new BitReader2(esqn);
        // Math.Pow returns the palette size as a double. For esqc 4 that is 16, so dnyv becomes
        // 15, the largest index a pixel may keep, and dnyw becomes 4, the shift at which each new
        // output byte starts.
        int paletteSize = (int)System.Math.Pow(2.0, (double)esqc);
        dnyv = paletteSize - 1;
        dnyw = 8 - esqc;
    }

    /// <summary>
    /// Each source pixel is three bytes read as luma, cb, cr, and source rows start esqg bytes
    /// apart. Indices are packed into output bytes high bits first. The partly filled byte lives in
    /// the field dnyt, which each flush writes out and resets to 0.
    /// </summary>
    protected void DitherRows(byte[] source, int sourceOffset, int x, int width, int height, byte[] destination, int destinationOffset, int destinationStride, int startShift)
    {
        {
            int sourceIndex;
            int row = 0;
            for (; row < height; row++)
            {
                int rowStart = sourceOffset + esqg * row;
                int shift, column, tableBase;
                byte[] table;
                byte luma;
                int paletteIndex;
                int destIndex = row * destinationStride + destinationOffset;
                shift = startShift;
                // The table and its base offset are fetched once per row. Each channel indexes the
                // table at tableBase + luma plus a chroma term taken from the ColorConverterBase
                // arrays.
                tableBase = LookupTables.bllm();
                table = LookupTables.bllo();
                sourceIndex = rowStart;
                for (column = 0; column < width; column++)
                {
                    luma = source[sourceIndex++];
                    byte cb = source[sourceIndex++];
                    byte cr = source[sourceIndex++];
                    int red = table[tableBase + luma + ColorConverterBase.evep[cr]];
                    int green = table[tableBase + luma + BitOperations.cwld(ColorConverterBase.even[cb] + ColorConverterBase.eveo[cr], 16)];
                    int blue = table[tableBase + luma + ColorConverterBase.evem[cb]];
                    // Alpha is forced to 0xFF, so efll always receives an opaque ARGB value. The
                    // unchecked cast is needed because 0xff000000 exceeds int.MaxValue.
                    int argb = unchecked((int)0xff000000) | (red << 16) | (green << 8) | blue;
                    paletteIndex = dnyu.efll(argb);
                    // An index above dnyv does not fit in esqc bits and would overlap the slot of
                    // the pixel packed before it, so esqq is used instead.
                    if (paletteIndex > dnyv)
                    {
                        paletteIndex = esqq;
                    }

                    // With esqc 4 and startShift 4, indices 3 and 10 add 0x30 and then 0x0A. dnyt
                    // becomes 0x3A when the shift drops to −4 and the byte is flushed.
                    byte bits = (byte)(paletteIndex << shift);
                    dnyt |= bits;
                    shift -= esqc;
                    // A row's last pixel also forces a flush, so each row ends on a byte boundary.
                    // With esqc 4 and width 3, a row writes 2 bytes, and the second holds one
                    // pixel in its high nibble with zeros below it.
                    if (shift < 0 || column + 1 == width)
                    {
                        // shift returns to dnyw, not to startShift, so only the first byte of a
                        // row can begin part-way through.
                        shift = dnyw;
                        destination[destIndex++] = dnyt;
                        dnyt = 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Planar counterpart of DitherRows. Luma, cb and cr come from planes[0], planes[1] and
    /// planes[2] at the same index. The row count comes from region.ehnj(), and the columns run
    /// from region.ehnl() up to region.ehnp().
    /// </summary>
    protected override void ConvertPlanarPixels(ImageRegion region, byte[][] planes, int sourceOffset, int x, int width, int height, byte[] destination, int destinationOffset, int destinationStride, int sourceStride)
    {
        int sourceIndex, shift;
        byte packed;
        int column;
        byte[] table;
        int row, lumaBase, paletteIndex, destIndex;
        byte cb, cr;
        int startShift = (esql - (x / esqj) % esql - 1) * esqc;
        int rowSkip = sourceStride - region.ehnh();
        // sourceIndex begins ehnl() elements past sourceOffset, matching the first column the
        // inner loop visits.
        sourceIndex = sourceOffset + region.ehnl();
        int tableBase = LookupTables.bllm();
        table = LookupTables.bllo();
        byte[] lumaPlane = planes[0];
        byte[] cbPlane = planes[1];
        byte[] crPlane = planes[2];
        destIndex = 0;
        int maxIndex = dnyv;
        int fallbackIndex = esqq;
        int bitsPerPixel = esqc;
        // Fields are copied into locals before the loops. The packed byte starts from dnyt and is
        // kept in the local packed from here on.
        packed = dnyt;
        int resetShift = dnyw;
        for (row = 0; row < region.ehnj(); row++)
        {
            destIndex = row * destinationStride + destinationOffset;
            shift = startShift;
            for (column = region.ehnl(); column < region.ehnp(); column++)
            {
                byte luma = lumaPlane[sourceIndex];
                cb = cbPlane[sourceIndex];
                cr = crPlane[sourceIndex];
                lumaBase = tableBase + luma;
                byte red = table[lumaBase + ColorConverterBase.evep[cr]];
                // Green adds the two chroma terms and shifts the sum right by 16 before adding it
                // to lumaBase, while red and blue each use a single term.
                byte green = table[lumaBase + ((ColorConverterBase.even[cb] + ColorConverterBase.eveo[cr]) >> 16)];
                byte blue = table[lumaBase + ColorConverterBase.evem[cb]];
                int argb = unchecked((int)0xff000000) | (red << 16) | (green << 8) | blue;
                paletteIndex = dnyu.efll(argb);
                if (paletteIndex > maxIndex)
                {
                    paletteIndex = fallbackIndex;
                }

                byte bits = (byte)(paletteIndex << shift);
                packed |= bits;
                shift -= bitsPerPixel;
                // Same flush rule as DitherRows, but tested against the absolute end column
                // ehnp(), because column here starts at ehnl(), not at 0.
                if (shift < 0 || column + 1 == region.ehnp())
                {
                    shift = resetShift;
                    destination[destIndex++] = packed;
                    packed = 0;
                }

                sourceIndex++;
            }

            // sourceIndex has already advanced once per visited column, and this adds sourceStride
            // − ehnh(). With ehnl 2, ehnp 6, ehnh 4 and sourceStride 10, a row that starts at
            // index 2 ends at 6, and the next row starts at 12.
            sourceIndex += rowSkip;
        }
    }
}
/// <summary>
/// Exposes XPathResult to script: ten numeric constants, read-only properties and two methods. It
/// overrides ObjectName but not InterfaceName.
/// </summary>
internal sealed class XPathResultBinding : ElementBinding<XPathResult>
{
    public XPathResultBinding(BindingContext context) : base(context)
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string ObjectName()
    {
        return StringTable.zlf(-880896749);
    }

    /// <summary>
    /// cxuj registers the constants 0 through 9, each cast to ushort and then to double before ejdp
    /// wraps it, so the script sees plain numbers.
    /// </summary>
    protected override void RegisterProperties(AttributeRegistry<XPathResult>.Builder builder)
    {
        builder.cxuj(StringTable.zlf(-880896539), ejdp((double)(ushort)0));
        builder.cxuj(StringTable.zlf(-880896526), ejdp((double)(ushort)1));
        builder.cxuj(StringTable.zlf(-880896572), ejdp((double)(ushort)2));
        builder.cxuj(StringTable.zlf(-880896554), ejdp((double)(ushort)3));
        builder.cxuj(StringTable.zlf(-880896581), ejdp((double)(ushort)4));
        builder.cxuj(StringTable.zlf(-880896612), ejdp((double)(ushort)5));
        builder.cxuj(StringTable.zlf(-880896385), ejdp((double)(ushort)6));
        builder.cxuj(StringTable.zlf(-880896432), ejdp((double)(ushort)7));
        builder.cxuj(StringTable.zlf(-880896461), ejdp((double)(ushort)8));
        builder.cxuj(StringTable.zlf(-880896495), ejdp((double)(ushort)9));
        builder.cxuh(StringTable.zlf(-880896257), MemberKind.ReadOnly, new System.Func<XPathResult, ScriptValue2>(GetResultType), (System.Action<XPathResult, ScriptValue2>)null);
        builder.cxuh(StringTable.zlf(-880896306), MemberKind.ReadOnly, new System.Func<XPathResult, ScriptValue2>((XPathResult result) =>
        {
            return cxub((object)result.NumberValue);
        } ), (System.Action<XPathResult, ScriptValue2>)null);
        builder.cxuh(StringTable.zlf(-880896304), MemberKind.ReadOnly, new System.Func<XPathResult, ScriptValue2>(GetStringValue), (System.Action<XPathResult, ScriptValue2>)null);
        builder.cxuh(StringTable.zlf(-880896350), MemberKind.ReadOnly, new System.Func<XPathResult, ScriptValue2>(GetBooleanValue), (System.Action<XPathResult, ScriptValue2>)null);
        builder.cxuh(StringTable.zlf(-880896329), MemberKind.ReadOnly, new System.Func<XPathResult, ScriptValue2>(GetSingleNodeValue), (System.Action<XPathResult, ScriptValue2>)null);
        builder.cxuh(StringTable.zlf(-880896355), MemberKind.ReadOnly, new System.Func<XPathResult, ScriptValue2>(GetInvalidIteratorState), (System.Action<XPathResult, ScriptValue2>)null);
        builder.cxuh(StringTable.zlf(-880896154), MemberKind.ReadOnly, new System.Func<XPathResult, ScriptValue2>(GetSnapshotLength), (System.Action<XPathResult, ScriptValue2>)null);
        // Takes no arguments. bqxn() supplies the node, and a null node comes back to the script
        // as null.
        builder.cxug(StringTable.zlf(-880896179), new System.Func<XPathResult, ScriptValue2[], ScriptValue2>((XPathResult result, ScriptValue2[] arguments) =>
        {
            ElementReference node = result.bqxn();
            if (node == null)
            {
                return null;
            }

            return ValueConverter.dygb(node, ckio()).dyfz();
        } ));
        builder.cxug(StringTable.zlf(-880896161), new System.Func<XPathResult, ScriptValue2[], ScriptValue2>(InvokeSnapshotItem));
    }

    /// <summary>
    /// ResultType is cast to ushort before boxing, so the script gets a number, as with the
    /// constants above, rather than a boxed enum.
    /// </summary>
    private ScriptValue2 GetResultType(XPathResult result)
    {
        return cxub((object)(ushort)result.ResultType);
    }

    private ScriptValue2 GetStringValue(XPathResult result)
    {
        return cxub(result.StringValue);
    }

    private ScriptValue2 GetBooleanValue(XPathResult result)
    {
        return cxub((object)result.BooleanValue);
    }

    private ScriptValue2 GetSingleNodeValue(XPathResult result)
    {
        ElementReference node = result.SingleNodeValue;
        if (node == null)
        {
            return null;
        }

        return ValueConverter.dygb(node, ckio()).dyfz();
    }

    private ScriptValue2 GetInvalidIteratorState(XPathResult result)
    {
        return cxub((object)result.InvalidIteratorState);
    }

    private ScriptValue2 GetSnapshotLength(XPathResult result)
    {
        return cxub((object)result.SnapshotLength);
    }

    /// <summary>
    /// The index goes through Convert.ChangeType, so a double such as 2.5 becomes 2 by rounding to
    /// even, and null throws InvalidCastException. A null node from bqxo comes back as null.
    /// </summary>
    private ScriptValue2 InvokeSnapshotItem(XPathResult result, ScriptValue2[] arguments)
    {
        int index = (int)System.Convert.ChangeType(arguments[0].zoz(), typeof(int));
        ElementReference node = result.bqxo(index);
        if (node == null)
        {
            return null;
        }

        return ValueConverter.dygb(node, ckio()).dyfz();
    }
}
