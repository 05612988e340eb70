/*
 * Groups several cooperating pieces: two pixel converters, a palette lookup-table builder and a
 * percentage length resolver. It also holds several type registrations and binding classes.
 * TableElementBinding exposes table properties and the create, delete, insert and remove
 * operations to script, wrapping any returned element through ValueConverter with the binding's
 * context. DocumentObjectBinding routes named calls on a DocumentObject through one ordered chain
 * of string comparisons and throws ScriptException for unknown names. The converters and the
 * lookup builder work on raw byte arrays and read row stride, bits per pixel and pixels per byte
 * from their base classes.
 */
using System;

/// <summary>
/// Keeps the bytes at even positions of the whole source array and writes them contiguously to the
/// destination from index zero. For example, a 5-byte source yields a[0], a[2] and a[4] in f[0..2].
/// The destination must therefore hold at least half the source length, rounded up.
/// </summary>
internal sealed class DecimateBytes : PixelConverterBase
{
    public DecimateBytes()
    {
    }
    protected override void ConvertToGrayscale(byte[] a, int b, int c, int d, int e, byte[] f, int g, int h)
    {
        int i = 0;
        // The loop is bounded only by a.Length, not by the width, height or offset arguments.
        for (int j = 0; j < a.Length; j += 2)
        {
            f[i++] = a[j];
        }
    }
}

internal sealed class GrayscaleConverter : PixelConverterBase
{
    public GrayscaleConverter()
    {
    }
    /// <summary>
    /// Converts rows of 3-byte pixels to one luma byte each. b is the source start offset, d is
    /// pixels per row, e is the row count, g is the destination start offset and h is the
    /// destination row pitch.
    /// </summary>
    protected override void ConvertToGrayscale(byte[] a, int b, int c, int d, int e, byte[] f, int g, int h)
    {
        for (int i = 0; i < e; i++)
        {
            // Source rows are located with the base-class Stride, so any padding after d*3 bytes
            // is skipped. The destination row start is i*h+g; for example, row 2 with h=640 and
            // g=0 starts at 1280.
            int q = b + Stride * i;
            int j = i * h + g;
            int k = q;
            for (int l = 0; l < d; l++)
            {
                byte m = a[k++];//blue
                byte n = a[k++];//green
                byte p = a[k++];//red
                // These are the Rec. 709 luma weights. The cast truncates rather than rounds, so a
                // pure red pixel (R=255, G=0, B=0) gives 0.2126*255 = 54.213, stored as 54.
                f[j++] = (byte)(0.2126 * p + 0.7152 * n + 0.0722 * m);
            }
        }
    }
}
/// <summary>
/// Registers ImageElement with seven names, each marked RegistrationKind.NotSupported. The type is
/// resolved once in the static constructor.
/// </summary>
internal sealed class ImageTypeRegistration : TypeRegistrationBase
{
    private static readonly Type targetType;

    public ImageTypeRegistration()
    {
    }
    static ImageTypeRegistration()
    {
        targetType = typeof(ImageElement);
    }
    public override void RegisterEntries()
    {
        RegisterProperty(StringTable.GetString(-881739577), RegistrationKind.NotSupported);
        RegisterProperty(StringTable.GetString(-880850834), RegistrationKind.NotSupported);
        RegisterProperty(StringTable.GetString(-880808959), RegistrationKind.NotSupported);
        RegisterProperty(StringTable.GetString(-880850718), RegistrationKind.NotSupported);
        RegisterProperty(StringTable.GetString(-881739607), RegistrationKind.NotSupported);
        RegisterProperty(StringTable.GetString(-880829839), RegistrationKind.NotSupported);
        RegisterProperty(StringTable.GetString(-881743377), RegistrationKind.NotSupported);
    }
    public override Type TargetType
    {
        get
        {
            return targetType;
        }
    }
    protected override Type BaseType
    {
        get
        {
            return HostObjectBridge.objectType;
        }
    }
}
/// <summary>
/// Binds a table element with five read-only element references, nine read-write string attributes
/// and eight script methods. Some getters and setters are inline lambdas and others are named
/// methods; they follow the same conversion steps either way.
/// </summary>
internal sealed class TableElementBinding : ElementBinding<TableElement>
{
    public TableElementBinding(BindingContext a)
        : base(a)
    {
    }

    public override string ElementName
    {
        get
        {
            return StringTable.GetString(-880874284);
        }
    }
    public override string NamespaceUri
    {
        get
        {
            return StringTable.GetString(-880878109);
        }
    }
    protected override void RegisterAttributes(AttributeRegistry<TableElement>.Builder a)
    {
        a.AddProperty(StringTable.GetString(-880874307), MemberKind.ReadOnly, new Func<TableElement, ScriptValue2>(GetCaption), null);
        a.AddProperty(StringTable.GetString(-880874357), MemberKind.ReadOnly, new Func<TableElement, ScriptValue2>(GetTHead), null);
        a.AddProperty(StringTable.GetString(-880874361), MemberKind.ReadOnly, new Func<TableElement, ScriptValue2>(GetTFoot), null);
        a.AddProperty(StringTable.GetString(-880879700), MemberKind.ReadOnly, new Func<TableElement, ScriptValue2>(GetRows), null);
        a.AddProperty(StringTable.GetString(-880874349), MemberKind.ReadOnly, new Func<TableElement, ScriptValue2>(GetTBodies), null);
        a.AddProperty(StringTable.GetString(-880877989), MemberKind.ReadWrite, new Func<TableElement, ScriptValue2>(GetAlign), new Action<TableElement, ScriptValue2>(SetAlign));
        // This setter, like the Frame setter below, is inlined. It behaves exactly like the named
        // string setters: ChangeType to string, then assign.
        a.AddProperty(StringTable.GetString(-880877726), MemberKind.ReadWrite, new Func<TableElement, ScriptValue2>(GetBgColor), new Action<TableElement, ScriptValue2>((TableElement c, ScriptValue2 b) =>
        {
            c.BgColor = (global::System.String)global::System.Convert.ChangeType(b.ToObject(), typeof(string));
        }
        ));
        a.AddProperty(StringTable.GetString(-881096357), MemberKind.ReadWrite, new Func<TableElement, ScriptValue2>(GetBorder), new Action<TableElement, ScriptValue2>(SetBorder));
        a.AddProperty(StringTable.GetString(-880874143), MemberKind.ReadWrite, new Func<TableElement, ScriptValue2>(GetCellPadding), new Action<TableElement, ScriptValue2>(SetCellPadding));
        a.AddProperty(StringTable.GetString(-880874125), MemberKind.ReadWrite, new Func<TableElement, ScriptValue2>(GetCellSpacing), new Action<TableElement, ScriptValue2>(SetCellSpacing));
        a.AddProperty(StringTable.GetString(-880874171), MemberKind.ReadWrite, new Func<TableElement, ScriptValue2>(GetFrame), new Action<TableElement, ScriptValue2>((TableElement d, ScriptValue2 b) =>
        {
            d.Frame = (global::System.String)global::System.Convert.ChangeType(b.ToObject(), typeof(string));
        }
        ));
        a.AddProperty(StringTable.GetString(-880874159), MemberKind.ReadWrite, new Func<TableElement, ScriptValue2>(GetRules), new Action<TableElement, ScriptValue2>(SetRules));
        a.AddProperty(StringTable.GetString(-880874195), MemberKind.ReadWrite, new Func<TableElement, ScriptValue2>((TableElement e) =>
        {
            return CreateValue(e.Summary);
        }
        ), new Action<TableElement, ScriptValue2>(SetSummary));
        a.AddProperty(StringTable.GetString(-881162750), MemberKind.ReadWrite, new Func<TableElement, ScriptValue2>(GetWidth), new Action<TableElement, ScriptValue2>(SetWidth));
        // The create methods ignore their argument array and return the wrapped new or existing
        // section, or null. The delete methods are Actions, so they hand no value back to script.
        a.AddMethod(StringTable.GetString(-880874181), new Func<TableElement, ScriptValue2[], ScriptValue2>(InvokeCreateTHead));
        a.AddMethod(StringTable.GetString(-880874227), new Action<TableElement, ScriptValue2[]>((TableElement f, ScriptValue2[] b) =>
        {
            f.DeleteTHead();
        }
        ));
        a.AddMethod(StringTable.GetString(-880874209), new Func<TableElement, ScriptValue2[], ScriptValue2>(InvokeCreateTFoot));
        a.AddMethod(StringTable.GetString(-880874015), new Action<TableElement, ScriptValue2[]>((TableElement g, ScriptValue2[] b) =>
        {
            g.DeleteTFoot();
        }
        ));
        a.AddMethod(StringTable.GetString(-880873997), new Func<TableElement, ScriptValue2[], ScriptValue2>(InvokeCreateCaption));
        a.AddMethod(StringTable.GetString(-880874041), new Action<TableElement, ScriptValue2[]>((TableElement h, ScriptValue2[] b) =>
        {
            h.DeleteCaption();
        }
        ));
        // Only b[0] is read, so an empty argument array throws IndexOutOfRangeException before
        // InsertRow runs. The index is taken from Unwrap rather than ToObject and coerced to int,
        // so 1.5 becomes 2.
        a.AddMethod(StringTable.GetString(-880874069), new Func<TableElement, ScriptValue2[], ScriptValue2>((TableElement i, ScriptValue2[] b) =>
        {
            int c = (int)global::System.Convert.ChangeType(b[0].Unwrap(), typeof(int));
            ElementReference d = i.InsertRow(c);
            if (d == null)
            {
                return null;
            }
            return ValueConverter.Wrap(d, GetContext()).ToScriptValue();
        }
        ));
        a.AddMethod(StringTable.GetString(-880874053), new Action<TableElement, ScriptValue2[]>(InvokeDeleteRow));
    }
    private ScriptValue2 GetCaption(TableElement a)
    {
        ElementReference b = a.Caption;
        if (b == null)
        {
            return null;
        }
        return ValueConverter.Wrap(b, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetTHead(TableElement a)
    {
        ElementReference b = a.THead;
        if (b == null)
        {
            return null;
        }
        return ValueConverter.Wrap(b, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetTFoot(TableElement a)
    {
        ElementReference b = a.TFoot;
        if (b == null)
        {
            return null;
        }
        return ValueConverter.Wrap(b, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetRows(TableElement a)
    {
        ElementReference b = a.Rows;
        if (b == null)
        {
            return null;
        }
        return ValueConverter.Wrap(b, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetTBodies(TableElement a)
    {
        ElementReference b = a.TBodies;
        if (b == null)
        {
            return null;
        }
        return ValueConverter.Wrap(b, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetAlign(TableElement a)
    {
        return CreateValue(a.Align);
    }
    private void SetAlign(TableElement a, ScriptValue2 b)
    {
        a.Align = (global::System.String)global::System.Convert.ChangeType(b.ToObject(), typeof(string));
    }
    private ScriptValue2 GetBgColor(TableElement a)
    {
        return CreateValue(a.BgColor);
    }
    private ScriptValue2 GetBorder(TableElement a)
    {
        return CreateValue(a.Border);
    }
    private void SetBorder(TableElement a, ScriptValue2 b)
    {
        a.Border = (global::System.String)global::System.Convert.ChangeType(b.ToObject(), typeof(string));
    }
    private ScriptValue2 GetCellPadding(TableElement a)
    {
        return CreateValue(a.CellPadding);
    }
    private void SetCellPadding(TableElement a, ScriptValue2 b)
    {
        a.CellPadding = (global::System.String)global::System.Convert.ChangeType(b.ToObject(), typeof(string));
    }
    private ScriptValue2 GetCellSpacing(TableElement a)
    {
        return CreateValue(a.CellSpacing);
    }
    private void SetCellSpacing(TableElement a, ScriptValue2 b)
    {
        a.CellSpacing = (global::System.String)global::System.Convert.ChangeType(b.ToObject(), typeof(string));
    }
    private ScriptValue2 GetFrame(TableElement a)
    {
        return CreateValue(a.Frame);
    }
    private ScriptValue2 GetRules(TableElement a)
    {
        return CreateValue(a.Rules);
    }
    private void SetRules(TableElement a, ScriptValue2 b)
    {
        a.Rules = (global::System.String)global::System.Convert.ChangeType(b.ToObject(), typeof(string));
    }
    private void SetSummary(TableElement a, ScriptValue2 b)
    {
        a.Summary = (global::System.String)global::System.Convert.ChangeType(b.ToObject(), typeof(string));
    }
    private ScriptValue2 GetWidth(TableElement a)
    {
        return CreateValue(a.Width);
    }
    private void SetWidth(TableElement a, ScriptValue2 b)
    {
        a.Width = (global::System.String)global::System.Convert.ChangeType(b.ToObject(), typeof(string));
    }
    private ScriptValue2 InvokeCreateTHead(TableElement a, ScriptValue2[] b)
    {
        ElementReference c = a.CreateTHead();
        if (c == null)
        {
            return null;
        }
        return ValueConverter.Wrap(c, GetContext()).ToScriptValue();
    }
    private ScriptValue2 InvokeCreateTFoot(TableElement a, ScriptValue2[] b)
    {
        ElementReference c = a.CreateTFoot();
        if (c == null)
        {
            return null;
        }
        return ValueConverter.Wrap(c, GetContext()).ToScriptValue();
    }
    private ScriptValue2 InvokeCreateCaption(TableElement a, ScriptValue2[] b)
    {
        ElementReference c = a.CreateCaption();
        if (c == null)
        {
            return null;
        }
        return ValueConverter.Wrap(c, GetContext()).ToScriptValue();
    }
    /// <summary>
    /// Uses the same int coercion as insertRow. This operation returns nothing, so there is no
    /// result to null-check or wrap.
    /// </summary>
    private void InvokeDeleteRow(TableElement a, ScriptValue2[] b)
    {
        int c = (int)global::System.Convert.ChangeType(b[0].Unwrap(), typeof(int));
        a.DeleteRow(c);
    }
}

/// <summary>
/// Registers TableSectionElement with three NotSupported names. Two of them are the ids shared by
/// every registration in this code.
/// </summary>
internal sealed class TableSectionTypeRegistration : TypeRegistrationBase
{
    private static readonly Type targetType;

    public TableSectionTypeRegistration()
    {
    }
    static TableSectionTypeRegistration()
    {
        targetType = typeof(TableSectionElement);
    }
    public override void RegisterEntries()
    {
        RegisterProperty(StringTable.GetString(-881136263), RegistrationKind.NotSupported);
        RegisterProperty(StringTable.GetString(-880829839), RegistrationKind.NotSupported);
        RegisterProperty(StringTable.GetString(-881743377), RegistrationKind.NotSupported);
    }
    public override Type TargetType
    {
        get
        {
            return targetType;
        }
    }
    protected override Type BaseType
    {
        get
        {
            return HostObjectBridge.objectType;
        }
    }
}

/// <summary>
/// Resolves a percentage against the container's length converted to pixels. For example, b=50 with
/// a 300-pixel container passes 150 to LengthFactory.Create.
/// </summary>
internal sealed class PercentageLengthConverter : LengthCalculatorBase
{
    public PercentageLengthConverter()
    {
    }
    protected override LengthValue ResolvePercentage(ElementGeometry a, double b)
    {
        return LengthFactory.Create(b / 100.0 * a.GetContainer().GetLength().ConvertTo(UnitSystem.Pixels));
    }
}

/// <summary>
/// Registers two methods and nine properties for DocumentObject; one property is marked
/// NotSupported and the rest are ReadOnly. InvokeMethod handles further names beyond the two
/// registered methods, testing each name in a fixed order so that the first match decides the
/// result.
/// </summary>
internal sealed class DocumentObjectBinding : InvokeBinderBase
{
    private static readonly Type targetType;

    public DocumentObjectBinding()
    {
    }
    static DocumentObjectBinding()
    {
        targetType = typeof(DocumentObject);
    }
    public override void RegisterMembers()
    {
        RegisterMethod(StringTable.GetString(-881567021));
        RegisterMethod(StringTable.GetString(-881567067));
        RegisterProperty(StringTable.GetString(-880913778), RegistrationKind.ReadOnly);
        RegisterProperty(StringTable.GetString(-881567050), RegistrationKind.ReadOnly);
        RegisterProperty(StringTable.GetString(-881567097), RegistrationKind.ReadOnly);
        RegisterProperty(StringTable.GetString(-881139986), RegistrationKind.ReadOnly);
        RegisterProperty(StringTable.GetString(-881142247), RegistrationKind.NotSupported);
        RegisterProperty(StringTable.GetString(-881567082), RegistrationKind.ReadOnly);
        RegisterProperty(StringTable.GetString(-881066387), RegistrationKind.ReadOnly);
        RegisterProperty(StringTable.GetString(-881566878), RegistrationKind.ReadOnly);
        RegisterProperty(StringTable.GetString(-880850757), RegistrationKind.ReadOnly);
    }
    public override Type TargetType
    {
        get
        {
            return targetType;
        }
    }
    protected override ScriptValue InvokeMethod(string a, ScriptValue b, ScriptValue[] c)
    {
        // The receiver is cast straight to DocumentObject, so a receiver wrapping any other type
        // throws InvalidCastException before any name is compared.
        DocumentObject d = (DocumentObject)b.Unwrap();
        if (a == StringTable.GetString(-881567021))
        {
            // The first argument is converted with ToString. A missing source is mapped to
            // Undefined instead of being wrapped, and a found source is wrapped using its runtime
            // type.
            ElementSource f = d.GetElementSource(c[0].ToString());
            if (f == null)
            {
                return Undefined();
            }
            return WrapObject(f, f.GetType());
        }
        if (a == StringTable.GetString(-881567067))
        {
            HtmlNodeHandle g = d.GetNodeHandle(c[0].ToString());
            return WrapObject(g, g.GetType());
        }
        // These three names are accepted but do nothing, returning Undefined.
        if (a == StringTable.GetString(-881566858))
        {
            return Undefined();
        }
        if (a == StringTable.GetString(-881566908))
        {
            return Undefined();
        }
        if (a == StringTable.GetString(-881566935))
        {
            return Undefined();
        }
        if (a == StringTable.GetString(-881566916))
        {
            return WrapString(d.GetContentText());
        }
        if (a == StringTable.GetString(-881566963))
        {
            return WrapNumber(d.GetNumber());
        }
        if (a == StringTable.GetString(-881566947))
        {
            // Writes the text of the first argument and then returns Undefined, so script receives
            // no value from this call.
            d.Write(c[0].ToString());
            return Undefined();
        }
        if (a == StringTable.GetString(-881566742))
        {
            return WrapObject(d.GetPrimaryObject(), d.GetPrimaryObject().GetType());
        }
        if (a == StringTable.GetString(-881566726))
        {
            return WrapObject(d.GetSecondaryObject(), d.GetSecondaryObject().GetType());
        }
        if (a == StringTable.GetString(-881566771))
        {
            return WrapString(d.GetStateText());
        }
        // Returns the receiver itself, unchanged.
        if (a == StringTable.GetString(-881566763))
        {
            return b;
        }
        // Reached only when no earlier comparison matched the name.
        throw new ScriptException(StringTable.GetString(-881566053));
    }
    protected override Type BaseType
    {
        get
        {
            return ObjectMethodBinder.binderType;
        }
    }
}

/// <summary>
/// Registers ObjectElement3 with just the two names shared across these registrations, both marked
/// NotSupported.
/// </summary>
internal sealed class ObjectTypeRegistration : TypeRegistrationBase
{
    private static readonly Type targetType;

    public ObjectTypeRegistration()
    {
    }
    static ObjectTypeRegistration()
    {
        targetType = typeof(ObjectElement3);
    }
    public override void RegisterEntries()
    {
        RegisterProperty(StringTable.GetString(-880829839), RegistrationKind.NotSupported);
        RegisterProperty(StringTable.GetString(-881743377), RegistrationKind.NotSupported);
    }
    public override Type TargetType
    {
        get
        {
            return targetType;
        }
    }
    protected override Type BaseType
    {
        get
        {
            return HostObjectBridge.objectType;
        }
    }
}

/// <summary>
/// Registers WindowObject with six names marked NotSupported. Its InvokeMethod override passes
/// every call straight to the base implementation.
/// </summary>
internal sealed class WindowTypeRegistration : TypeRegistrationBase
{
    private static readonly Type targetType;

    public WindowTypeRegistration()
    {
    }
    static WindowTypeRegistration()
    {
        targetType = typeof(WindowObject);
    }
    public override void RegisterEntries()
    {
        RegisterProperty(StringTable.GetString(-880849272), RegistrationKind.NotSupported);
        RegisterProperty(StringTable.GetString(-881743581), RegistrationKind.NotSupported);
        RegisterProperty(StringTable.GetString(-881838777), RegistrationKind.NotSupported);
        RegisterProperty(StringTable.GetString(-881743363), RegistrationKind.NotSupported);
        RegisterProperty(StringTable.GetString(-880829839), RegistrationKind.NotSupported);
        RegisterProperty(StringTable.GetString(-881743377), RegistrationKind.NotSupported);
    }
    public override Type TargetType
    {
        get
        {
            return targetType;
        }
    }
    protected override Type BaseType
    {
        get
        {
            return HostObjectBridge.objectType;
        }
    }
    protected override ScriptValue InvokeMethod(string a, ScriptValue b, ScriptValue[] c)
    {
        return base.InvokeMethod(a, b, c);
    }
}

/// <summary>
/// Binds a horizontal rule's width as a read-write int. Script values are coerced with the same
/// rounding rules as the applet's Hspace and Vspace.
/// </summary>
internal sealed class WidthAttributeBinding : ElementBinding<HorizontalRuleElement>
{
    public WidthAttributeBinding(BindingContext a)
        : base(a)
    {
    }

    public override string ElementName
    {
        get
        {
            return StringTable.GetString(-880880835);
        }
    }
    public override string NamespaceUri
    {
        get
        {
            return StringTable.GetString(-880878109);
        }
    }
    protected override void RegisterAttributes(AttributeRegistry<HorizontalRuleElement>.Builder a)
    {
        a.AddProperty(StringTable.GetString(-881162750), MemberKind.ReadWrite, new Func<HorizontalRuleElement, ScriptValue2>(GetWidth), new Action<HorizontalRuleElement, ScriptValue2>(SetWidth));
    }
    private ScriptValue2 GetWidth(HorizontalRuleElement a)
    {
        return CreateValue((object)a.Width);
    }
    private void SetWidth(HorizontalRuleElement a, ScriptValue2 b)
    {
        a.Width = (global::System.Int32)global::System.Convert.ChangeType(b.ToObject(), typeof(int));
    }
}
/// <summary>
/// Binds a line break's clear attribute as a read-write string.
/// </summary>
internal sealed class ClearAttributeBinding : ElementBinding<BreakElement>
{
    public ClearAttributeBinding(BindingContext a)
        : base(a)
    {
    }

    public override string ElementName
    {
        get
        {
            return StringTable.GetString(-880877876);
        }
    }
    public override string NamespaceUri
    {
        get
        {
            return StringTable.GetString(-880878109);
        }
    }
    protected override void RegisterAttributes(AttributeRegistry<BreakElement>.Builder a)
    {
        a.AddProperty(StringTable.GetString(-881155516), MemberKind.ReadWrite, new Func<BreakElement, ScriptValue2>(GetClear), new Action<BreakElement, ScriptValue2>(SetClear));
    }
    private ScriptValue2 GetClear(BreakElement a)
    {
        return CreateValue(a.Clear);
    }
    private void SetClear(BreakElement a, ScriptValue2 b)
    {
        a.Clear = (global::System.String)global::System.Convert.ChangeType(b.ToObject(), typeof(string));
    }
}

/// <summary>
/// Precomputes one row for each of the 256 possible packed byte values. Each row holds the expanded
/// colour bytes for every pixel index packed in that byte.
/// </summary>
internal sealed class ColorLookupTableBuilder : LookupTableBuilder
{
    public ColorLookupTableBuilder()
    {
    }
    protected override byte[][] BuildLookupTables(int[] a)
    {
        int b, c;
        byte[][] d = new byte[256][];
        int e;
        // Rows are sized BytesPerPixel*PixelsPerByte. The inner loop writes four bytes per pixel,
        // so each row is filled by PixelsPerByte iterations.
        int f = BytesPerPixel * PixelsPerByte;
        for (b = 0; b < 256; b++)
        {
            d[b] = new byte[f];
            c = 0;
            for (e = 0; e < PixelsPerByte; e++)
            {
                // Indices are taken from the most significant bits first. For example, with 2 bits
                // per pixel, 4 pixels per byte and a mask of 3, byte 156 (binary 10011100) yields
                // the indices 2, 1, 3 and 0, in that order.
                int g = (b >> (8 - (e + 1) * BitsPerPixel)) & IndexMask;
                int l = a[g];
                byte h = (byte)(l >> 24);
                byte i = (byte)((l >> 16) & 0xFF);
                byte j = (byte)((l >> 8) & 0xFF);
                byte k = (byte)((l) & 0xFF);
                // Each palette entry is written as bits 16-23, then bits 8-15, then bits 0-7, and
                // last its top byte (bits 24-31).
                d[b][c++] = i;
                d[b][c++] = j;
                d[b][c++] = k;
                d[b][c++] = h;
            }
        }
        return d;
    }
}
/// <summary>
/// Registers StyleSheet with the two shared names, both marked NotSupported, and uses the same base
/// type as the other TypeRegistrationBase subclasses here.
/// </summary>
internal sealed class StyleSheetTypeRegistration : TypeRegistrationBase
{
    private static readonly Type targetType;

    public StyleSheetTypeRegistration()
    {
    }
    static StyleSheetTypeRegistration()
    {
        targetType = typeof(StyleSheet);
    }
    public override void RegisterEntries()
    {
        RegisterProperty(StringTable.GetString(-880829839), RegistrationKind.NotSupported);
        RegisterProperty(StringTable.GetString(-881743377), RegistrationKind.NotSupported);
    }
    public override Type TargetType
    {
        get
        {
            return targetType;
        }
    }
    protected override Type BaseType
    {
        get
        {
            return HostObjectBridge.objectType;
        }
    }
}
