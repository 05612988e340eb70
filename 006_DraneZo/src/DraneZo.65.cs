/*
 * Holds several unrelated internal types. StrokeStyle is a document element: it keeps links to
 * other elements as references that go through Document.Store, keeps its plain values in fields,
 * reads both from XML, walks its linked paints and geometry for visitors, and copies itself in
 * three steps (attach, then links, then scalars). CmykImageDecoder turns decoded image bytes into
 * plain CMYK, blending any alpha channel over the image background. Float64Array and
 * Uint8ClampedArray map element indexes onto byte positions in a shared buffer.
 * DependencyCollector records its dependency whenever dependencies are enumerated, and
 * TypedArrayMembers routes script member calls on ArrayBufferView targets by name.
 */
#pragma warning disable 1591

internal sealed partial class StrokeStyle : IElement, IStylable, IPathOwner, IVisitable, IDeepCopyable

{
    internal StrokeStyle(Document2 a, PathShape b) : this(a) { SetGeometry(b); }
    /// <summary>
    /// Sets the same defaults that ReadXml restores when a read value is zero: opacity 1, miter
    /// limit 10, alpha 1.
    /// </summary>
    internal StrokeStyle(Document2 a) : base(a) 
    { opacity = 1; 
    miterLimit = 10; 
    alpha = 1; 
    } 
    /// <summary>
    /// Links are read through Store.ReadReference and plain values through AttributeReader. The
    /// base class reads last, after this class's own attributes.
    /// </summary>
    internal override void ReadXml(System.Xml.XmlElement a)
    { 
        Document.Store.ReadReference<PathShape>(this, a, ref geometry, StringPool.GetString(-969335707)); 
        Document.Store.ReadReference<Paint>(this, a, ref background, StringPool.GetString(-969241169)); 
        opacity = AttributeReader.ReadFloat(a, StringPool.GetString(-969355782), false); 
        // A zero from the reader becomes the default, so an opacity of exactly 0 cannot come from
        // XML; it reads back as 1. Miter limit (10) and alpha (1) below follow the same rule.
        opacity = opacity == 0f ? 1f : opacity; 
        Document.Store.ReadReference<Paint>(this, a, ref stroke, StringPool.GetString(-969180517)); 
        Document.Store.ReadReference<Paint>(this, a, ref fill, StringPool.GetString(-969186509)); 
        dashPattern = AttributeReader.ReadFloats(a, StringPool.GetString(-969240608)); 
        shadow = AttributeReader.ReadValue<Shadow>(a, StringPool.GetString(-969240620), false); 
        flatness = AttributeReader.ReadFloat(a, StringPool.GetString(-969241537), false); 
        startMarker = AttributeReader.ReadValue<Marker>(a, StringPool.GetString(-969241562), false); 
        endMarker = AttributeReader.ReadValue<Marker>(a, StringPool.GetString(-969241585), false); 
        texture = AttributeReader.ReadValue<Texture>(a, StringPool.GetString(-969241509), false); 
        miterLimit = AttributeReader.ReadFloat(a, StringPool.GetString(-969241482), false); 
        miterLimit = miterLimit == 0 ? 10f : miterLimit; 
        alpha = AttributeReader.ReadFloat(a, StringPool.GetString(-969241523), false); 
        alpha = alpha == 0f ? 1f : alpha; 
        base.ReadXml(a); 
    }
    /// <summary>
    /// If Enter returns false, the children, the base visit and Leave are all skipped for this
    /// element.
    /// </summary>
    internal override void Accept(ElementVisitor a)
    { 
        if (a.Enter(this)) 
        { 
            VisitChildren(a); 
            base.VisitBase(a); 
            a.Leave(this); 
        }
    }
    /// <summary>
    /// Order is stroke, fill, background, geometry, then base children. Null links are skipped.
    /// </summary>
    internal override void VisitChildren(ElementVisitor a)
    { 
        if (stroke != null) 
        { 
            stroke.AcceptVisitor(a); 
        }
         if (fill != null) 
        { 
            fill.AcceptVisitor(a); 
        }
         if (background != null) 
        { 
            background.AcceptVisitor(a); 
        }
         if (geometry != null) 
        { 
            geometry.AcceptVisitor(a); 
        }
         base.VisitChildren(a); 
    }
    internal override void CopyFromEmpty(IElement a, bool b = true)
    { 
    }
    /// <summary>
    /// The getters are called only so that fill, background and stroke each pass through
    /// Store.Resolve before base resolution runs. Their return values are discarded.
    /// </summary>
    internal override void ResolveReferences(bool a = true)
    { 
        GetFill(); 
        GetBackground(); 
        GetStroke(); 
        base.ResolveReferences(a); 
    }
    public Paint GetBackground()
    { 
        return Document.Store.Resolve<Paint>(background); 
    }
    public void SetBackground(Paint a)
    { 
        Document.Store.SetReference<Paint>(this, ref background, StringPool.GetString(-969241169), a); 
    }
    public PathShape GetGeometry()
    { 
        return Document.Store.Resolve<PathShape>(geometry); 
    }
    public void SetGeometry(PathShape a)
    { 
        Document.Store.SetReference<PathShape>(this, ref geometry, StringPool.GetString(-969335707), a); 
    }
    [System.Runtime.CompilerServices.SpecialName]
    public Mask GetMask()
    { 
        return Document.Store.Resolve<Mask>(mask); 
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void SetMask(Mask a)
    { 
        Document.Store.SetReference<Mask>(this, ref mask, StringPool.GetString(-969345351), a); 
    }
    [System.Runtime.CompilerServices.SpecialName]
    public PathShape GetOutline()
    { 
        return Document.Store.Resolve<PathShape>(outline); 
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void SetOutline(PathShape a)
    { 
        Document.Store.SetReference<PathShape>(this, ref outline, StringPool.GetString(-969345449), a); 
    }
    public float GetOpacity()
    { 
        return opacity; 
    }
    public void SetOpacity(float a)
    { 
        opacity = a; 
    }
    public Paint GetStroke()
    { 
        return Document.Store.Resolve<Paint>(stroke); 
    }
    public void SetStroke(Paint a)
    { 
        Document.Store.SetReference<Paint>(this, ref stroke, StringPool.GetString(-969180517), a); 
    }
    public Paint GetFill()
    { 
        return Document.Store.Resolve<Paint>(fill); 
    }
    public void SetFill(Paint a)
    { 
        Document.Store.SetReference<Paint>(this, ref fill, StringPool.GetString(-969186509), a); 
    }
    public float[] GetDashPattern()
    { 
        return dashPattern; 
    }
    public void SetDashPattern(float[] a)
    { 
        dashPattern = a; 
    }
    public Shadow GetShadow()
    { 
        return shadow; 
    }
    public void SetShadow(Shadow a)
    { 
        shadow = a; 
    }
    public float GetFlatness()
    { 
        return flatness; 
    }
    public void SetFlatness(float a)
    { 
        flatness = a; 
    }
    public Marker GetEndMarker()
    { 
        return endMarker; 
    }
    public void SetEndMarker(Marker a)
    { 
        endMarker = a; 
    }
    public Marker GetStartMarker()
    { 
        return startMarker; 
    }
    public void SetStartMarker(Marker a)
    { 
        startMarker = a; 
    }
    public Texture GetTexture()
    { 
        return texture; 
    }
    public void SetTexture(Texture a)
    { 
        texture = a; 
    }
    public float GetMiterLimit()
    { 
        return miterLimit; 
    }
    public void SetMiterLimit(float a)
    { 
        miterLimit = a; 
    }
    public float GetAlpha()
    { 
        return alpha; 
    }
    public void SetAlpha(float a)
    { 
        alpha = a; 
    }
    public Group GetOwner()
    { 
        return owner; 
    }
    /// <summary>
    /// UpdateOwner runs while the owner field still holds the previous group, so it can see both
    /// the old and the new owner.
    /// </summary>
    public void SetOwner(Group a)
    { 
        UpdateOwner(a); 
        owner = a; 
    }
    /// <summary>
    /// Deep copy into this element's own document, with no parent; -1 means no insert position.
    /// </summary>
    public StrokeStyle Clone()
    { 
        return (StrokeStyle)Copy(true, Document, null, -1); 
    }
    /// <summary>
    /// a selects deep or shallow copying, b is the target document, c an optional parent and d the
    /// insert index. The new element is attached to c before any content is copied. Scalars are
    /// always copied last, whichever link mode was used.
    /// </summary>
    internal override IElement CreateCopy(bool a, Document2 b, IElement c, int d)
    { 
        var result = new StrokeStyle(b); 
        if (c != null)
        { 
            // -1 appends to the parent's children; any other value inserts at that index.
            if (d == -1) 
            { 
                c.AddChild(result); 
            }
            else
             { 
                c.InsertChild(d, result); 
            }
        }
         if (a) 
        { 
            result.DeepCopyFrom(this); 
        }
        else
         { 
            result.ShallowCopyFrom(this); 
        }
         result.CopyScalarsFrom(this); 
        return result; 
    }
    /// <summary>
    /// The copy refers to the same linked elements as the source, and shares the same dash array
    /// instance rather than a cloned one.
    /// </summary>
    internal override void ShallowCopyFrom(IElement a)
    { 
        var b = (StrokeStyle)a; 
        SetBackground(b.GetBackground()); 
        SetGeometry(b.GetGeometry()); 
        SetMask(b.GetMask()); 
        SetOutline(b.GetOutline()); 
        SetStroke(b.GetStroke()); 
        SetFill(b.GetFill()); 
        dashPattern = b.dashPattern; 
    }
    /// <summary>
    /// Each non-null link is deep-copied into this element's Document with no parent. Null links in
    /// the source leave this element's links as they were.
    /// </summary>
    internal override void DeepCopyFrom(IElement a)
    { 
        var b = (StrokeStyle)a; 
        if (b.GetBackground() != null) 
        { 
            SetBackground((Paint)b.GetBackground().Copy(true, Document, null, -1)); 
        }
         if (b.GetGeometry() != null) 
        { 
            SetGeometry((PathShape)b.GetGeometry().Copy(true, Document, null, -1)); 
        }
         if (b.GetMask() != null) 
        { 
            SetMask((Mask)b.GetMask().Copy(true, Document, null, -1)); 
        }
         if (b.GetOutline() != null) 
        { 
            SetOutline((PathShape)b.GetOutline().Copy(true, Document, null, -1)); 
        }
         if (b.GetStroke() != null) 
        { 
            SetStroke((Paint)b.GetStroke().Copy(true, Document, null, -1)); 
        }
         if (b.GetFill() != null) 
        { 
            SetFill((Paint)b.GetFill().Copy(true, Document, null, -1)); 
        }
         if (b.dashPattern != null) 
        { 
            dashPattern = (float[])b.dashPattern.Clone(); 
        }
    }
    /// <summary>
    /// Fields are assigned directly, then the base class copies its own scalars.
    /// </summary>
    internal override void CopyScalarsFrom(IElement a)
    { 
        var b = (StrokeStyle)a; 
        opacity = b.opacity; 
        shadow = b.shadow; 
        flatness = b.flatness; 
        endMarker = b.endMarker; 
        startMarker = b.startMarker; 
        texture = b.texture; 
        miterLimit = b.miterLimit; 
        alpha = b.alpha; 
        base.CopyScalarsFrom(a); 
    }
}

internal sealed partial class CmykImageDecoder : StreamDecoder

{
    /// <summary>
    /// Without a profile the decoder assumes four components, and DecodeBytes passes the data
    /// through as plain CMYK.
    /// </summary>
    public CmykImageDecoder(ImageInfo a, int b, int c, int d, ColorProfile e) : base(a, b, c, d, e != null ? e.GetColorSpace().GetComponentCount() : 4) { profile = e; backgroundCmyk = ToCmyk(a.GetBackgroundColor()); }
    /// <summary>
    /// Plain CMYK, or no profile, hands over the caller's array itself with no copy. CMYK with
    /// alpha allocates four output bytes for each five input bytes, e.g. 10 input bytes become 8
    /// bytes for 2 pixels.
    /// </summary>
    protected override void DecodeBytes(byte[] a, int b, int c)
    { 
        if (profile == null || profile.GetColorSpace() == ColorSpace.DeviceCmyk()) 
        { 
            decodedData = a; 
        }
        else if (profile.GetColorSpace() == ColorSpace.DeviceCmykAlpha()) 
        { 
            decodedData = new byte[a.Length / 5 * 4]; 
            BlendWithBackground(a, decodedData, backgroundCmyk); 
        }
         decodedLength = decodedData.Length; 
    }
    /// <summary>
    /// Reads 5-byte groups (C, M, Y, K, alpha) and writes 4 bytes per group. The loop test i + 4
    /// &lt; a.Length stops before an incomplete trailing group, so leftover bytes are ignored.
    /// </summary>
    private static void BlendWithBackground(byte[] a, byte[] b, byte[] c)
    { 
        int d = 0; 
        for (int i = 0; i + 4 < a.Length; i += 5)
        { 
            byte alpha = a[i + 4]; 
            // Fully transparent pixels take the background CMYK unchanged.
            if (alpha == 0)
            { b[d++] = c[0]; 
                b[d++] = c[1]; 
                b[d++] = c[2]; 
                b[d++] = c[3]; 
                continue; 
            }
             // Fully opaque pixels keep their source bytes unchanged.
             if (alpha == 255)
            { b[d++] = a[i]; 
                b[d++] = a[i + 1]; 
                b[d++] = a[i + 2]; 
                b[d++] = a[i + 3]; 
                continue; 
            }
             // Linear mix of source and background weighted by alpha/255. For example, alpha 128,
             // source 200 and background 0 give 200 × 0.502 ≈ 100.4, truncated to 100 by the byte
             // cast.
             double s = (double)alpha / 255; 
            double al = (255 - alpha) / 255d; 
            b[d++] = (byte)(a[i] * s + c[0] * al); 
            b[d++] = (byte)(a[i + 1] * s + c[1] * al); 
            b[d++] = (byte)(a[i + 2] * s + c[2] * al); 
            b[d++] = (byte)(a[i + 3] * s + c[3] * al); 
        }
    }
    /// <summary>
    /// Converts RGB to CMYK by taking K as the smallest of the three inverted channels and scaling
    /// the rest by 1 − K. For example, red (255, 0, 0) gives C 0, M 1, Y 1, K 0, which becomes
    /// bytes (0, 255, 255, 0).
    /// </summary>
    private byte[] ToCmyk(ColorValues a)
    { 
        double cyan = 1 - a.GetRed() / 255d; 
        double magenta = 1 - a.GetGreen() / 255d; 
        double yellow = 1 - a.GetBlue() / 255d; 
        double k = System.Math.Min(System.Math.Min(cyan, magenta), yellow); 
        // When K is about 1 (black), 1 − K is near zero, so the division is avoided and C, M and Y
        // are set to 0. Black (0, 0, 0) becomes (0, 0, 0, 255).
        if (System.Math.Abs(k - 1) < 0.001)
        { 
            cyan = 0; 
            magenta = 0; 
            yellow = 0; 
        }
        else
         { 
            cyan = (cyan - k) / (1 - k); 
            magenta = (magenta - k) / (1 - k); 
            yellow = (yellow - k) / (1 - k); 
        }
         // Each channel is scaled to 0–255 and clamped before the byte cast, which truncates any
         // fraction.
         return new[] {(byte)System.Math.Max(0, System.Math.Min(255, 255 * cyan)), (byte)System.Math.Max(0, System.Math.Min(255, 255 * magenta)), (byte)System.Math.Max(0, System.Math.Min(255, 255 * yellow)), (byte)System.Math.Max(0, System.Math.Min(255, 255 * k))}; 
    }
}

[JsName("Float64Array")]
[Exposed]
internal sealed partial class Float64Array : TypedArrayBase<double>
{ 
    /// <summary>
    /// Eight bytes per element, used by the indexer to turn an index into a byte position.
    /// </summary>
    static Float64Array() { bytesPerElement = 8; }
    public override double this[int offset]
    {
        // Byte position is the view's byte offset plus index × 8. For example, byte offset 16 and
        // index 3 read from byte 40.
        get { return MemoryBuffer.ReadDouble(GetBuffer(), this.GetByteOffset() + offset * Float64Array.bytesPerElement); }
        set { MemoryBuffer.Write(this.GetBuffer(), GetByteOffset() + offset * bytesPerElement, value); }
    }
}

internal sealed partial class DependencyCollector : ComponentBase
{ 
    internal DependencyCollector(ResolverContext a, Dependency b) : base(a) { dependency = b; }
    /// <summary>
    /// Every call adds this collector's dependency to the DependencyService list before deferring
    /// to the base enumeration. The registry is cast to ModuleRegistry, which throws if it is any
    /// other type.
    /// </summary>
    internal override System.Collections.Generic.IEnumerable<DependencyEntry> EnumerateDependencies(Scope a, ResolverContext b)
    { 
        ((ModuleRegistry)GetContext().GetRegistry()).GetService<DependencyService>().GetDependencies().Add(dependency); 
        return base.EnumerateDependencies(a, b); 
    }
}

[Exposed]
[JsName("Uint8ClampedArray")]
internal sealed partial class Uint8ClampedArray : TypedArrayBase<byte>
{ 
    /// <summary>
    /// One byte per element, so an index maps to byte offset plus index.
    /// </summary>
    static Uint8ClampedArray() { bytesPerElement = 1; }
    public override byte this[int offset]
    {
        get { return MemoryBuffer.ReadByte(GetBuffer(), this.GetByteOffset() + offset * Uint8ClampedArray.bytesPerElement); }
        set { MemoryBuffer.Write(this.GetBuffer(), GetByteOffset() + offset * bytesPerElement, value); }
    }
}

internal sealed partial class TypedArrayMembers : MemberBinder
{ 
    /// <summary>
    /// Binds members for ArrayBufferView, and InvokeMember casts each target to that type.
    /// </summary>
    static TypedArrayMembers() { targetType = typeof(ArrayBufferView); }
    /// <summary>
    /// Registers four names, each as a property.
    /// </summary>
    public override void RegisterMembers()
    { 
        Register(StringPool.GetString(-969674827), MemberKind.Property); 
        Register(StringPool.GetString(-969284929), MemberKind.Property); 
        Register(StringPool.GetString(-969442374), MemberKind.Property); 
        Register(StringPool.GetString(-969094863), MemberKind.Property); 
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetTargetType()
    { 
        return targetType; 
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetFallbackType()
    { 
        return ObjectTypes.BaseObject; 
    }
    /// <summary>
    /// a is the member name, b holds the target and c the arguments. Getter branches return at once
    /// with the converted value. Setter branches read c[0], so an empty argument array throws, and
    /// then fall through to base.InvokeMember. A name that matches no branch throws
    /// UnsupportedOperationException.
    /// </summary>
    protected override Value InvokeMember(string a, Value b, Value[] c)
    { 
        var self = (ArrayBufferView)b.GetTarget(); 
        if (a == StringPool.GetString(-969674939))
        {
            return ToValue(self.GetBuffer());
        }
        else if (a == StringPool.GetString(-969674927))
        {
            self.SetBuffer(c[0].ToString());
        }
        else if (a == StringPool.GetString(-969674899))
        {
            return ToValue(self.GetByteLength());
        }
        else if (a == StringPool.GetString(-969674893))
        {
            self.SetByteLength(c[0].ToString());
        }
        else if (a == StringPool.GetString(-969675007))
        {
            return ToValue(self.GetByteOffset());
        }
        else if (a == StringPool.GetString(-969674989))
        {
            self.SetByteOffset(c[0].ToString());
        }
        else if (a == StringPool.GetString(-969211502))
        {
            return ToValue(self.GetBuffer());
        }
        else if (a == StringPool.GetString(-969211486))
        {
            self.SetBuffer(c[0].ToString());
        }
        else
        {
            throw new UnsupportedOperationException(StringPool.GetString(-969674963));
        }

        return base.InvokeMember(a, b, c); 
    }
}
