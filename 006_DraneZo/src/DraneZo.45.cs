using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

internal struct CharacterStyle : IEquatable<CharacterStyle>
{
    private irh offsetX;
    private irh offsetY;
    private OverflowMode2 min;
    private OverflowMode2 max;
    private LayoutLength spacing;
    private qqt alignment;
    private ljm direction;
    private uhc weight;
    private jsl decoration;
    private ebz kind;
    private axx padding;
    private ujk mode;

    public CharacterStyle(ymi font, CssStyleDeclaration pdfStrokingColor)
    {
        this.offsetX = ymi.girx(pdfStrokingColor);
        this.offsetY = ymi.giry(pdfStrokingColor);
        this.min = ymi.gisl(pdfStrokingColor);
        this.max = ymi.gism(pdfStrokingColor);
        // The VerticalAlign rule is parsed against the font, with each color converted to a byte
        // through ymi.gitg.
        this.spacing = LayoutLength.efat(pdfStrokingColor.GetRule(PropertyName.VerticalAlign), font, color => (byte)ymi.gitg(color));
        // When efbh() holds, cases 3 and 2 replace the parsed spacing with a fixed fraction of
        // font.gidn.gieg(): 0.35 for the first and -0.21 for the second, so a metric of 10 gives
        // 3.5 or -2.1. Any other case keeps the parsed value.
        if (this.spacing.efbh())
        {
            if (this.spacing.efbh(3))
            {
                this.spacing = font.gidn.gieg() * (LayoutLength)0.35f;
            }
            else if (this.spacing.efbh(2))
            {
                this.spacing = font.gidn.gieg() * (LayoutLength)(-0.21f);
            }
        }
        this.weight = ymi.gitv(pdfStrokingColor.GetRule(PropertyName.FontWeight));
        this.alignment = ymi.giru(pdfStrokingColor);
        this.direction = ymi.gisr(pdfStrokingColor);
        this.decoration = ymi.gisc(pdfStrokingColor);
        this.kind = ymi.gist(pdfStrokingColor);
        this.padding = ymi.gisn(pdfStrokingColor.GetRule(PropertyName.Padding));
        this.mode = ymi.gisk(pdfStrokingColor);
    }

    internal irh OffsetX() => this.offsetX;

    internal void OffsetX(irh value) => this.offsetX = value;

    internal irh OffsetY() => this.offsetY;

    internal void OffsetY(irh value) => this.offsetY = value;

    internal ujk Mode() => this.mode;

    internal void Mode(ujk value) => this.mode = value;

    internal OverflowMode2 Min() => this.min;

    internal void Min(OverflowMode2 value) => this.min = value;

    internal OverflowMode2 Max() => this.max;

    internal void Max(OverflowMode2 value) => this.max = value;

    internal axx Padding() => this.padding;

    internal void Padding(axx value) => this.padding = value;

    internal LayoutLength Spacing() => this.spacing;

    internal void Spacing(LayoutLength value) => this.spacing = value;

    internal qqt Alignment() => this.alignment;

    internal void Alignment(qqt value) => this.alignment = value;

    internal ljm Direction() => this.direction;

    internal void Direction(ljm value)
    {
        this.direction = value;
    }

    internal uhc Weight() => this.weight;

    internal void Weight(uhc value) => this.weight = value;

    internal jsl Decoration() => this.decoration;

    internal void Decoration(jsl value)
    {
        this.decoration = value;
    }

    internal ebz Kind() => this.kind;

    internal void Kind(ebz value) => this.kind = value;

    public override int GetHashCode()
    {
        // Mixing multiplies by 397 and XORs each field in turn. Example: offsetX 1 and offsetY 2
        // give (1*397 ^ 2)*397 = 399*397 = 158403. Most fields are cut to their low byte first, so
        // values that differ only above that byte share a hash, which Equals then separates.
        int num = ((int)(byte)this.offsetX * 397 ^ (int)(byte)this.offsetY) * 397;
        int num1 = (((((((((num ^ (int)(byte)this.min) * 397 ^ (int)(byte)this.max) * 397 ^ (int)this.spacing) * 397 ^ (int)(byte)this.alignment) * 397 ^ (int)(byte)this.direction) * 397 ^ (int)this.weight) * 397 ^ (int)(byte)this.decoration) * 397 ^ (int)(byte)this.kind) * 397 ^ (int)(byte)this.padding) * 397 ^ (int)(byte)this.mode;
        return num1;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        if (!(obj is CharacterStyle))
        {
            return false;
        }
        bool flag = this.Equals((CharacterStyle)obj);
        return flag;
    }

    public bool Equals(CharacterStyle other)
    {
        // Equality needs all twelve fields to match, the same set the hash mixes, so equal styles
        // always hash alike.
        if (this.offsetX == other.offsetX && this.offsetY == other.offsetY && this.min == other.min && this.max == other.max && this.spacing == other.spacing && this.alignment == other.alignment && this.direction == other.direction && this.weight == other.weight && this.decoration == other.decoration && this.kind == other.kind && this.padding == other.padding && this.mode == other.mode)
        {
            return true;
        }
        return false;
    }
}

internal sealed partial class TreeWriter
{
    /// <summary>
    /// Never assigned in the shown members; Write walks from it, so it must already be set when
    /// Create returns.
    /// </summary>
    private ILayer root;
    private IFormatApplier applier;

    /// <summary>
    /// The caller's visitor becomes the applier that receives every Remove, Apply and final Clear
    /// call during Write.
    /// </summary>
    public static TreeWriter Create(teltavan depiction, IFormatApplier visitor)
    {
        TreeWriter writer = new TreeWriter(depiction);
        writer.applier = visitor;
        return writer;
    }

    /// <summary>
    /// Writes the whole tree from the root, which is passed as the last element, then clears the
    /// applier once traversal finishes, so one writer runs one write per set-up.
    /// </summary>
    public void Write()
    {
        this.WriteElement(this.root, true);
        this.applier.Clear();
    }

    /// <summary>
    /// Depth-first, post-order walk: the element's format info is removed before its children are
    /// visited and applied only after all of them, so children are always applied before their
    /// parent.
    /// </summary>
    private void WriteElement(ILayer element, bool isLast)
    {
        IFormatInfo startTagForElement = xbs.fznf(element);
        this.applier.Remove(startTagForElement);
        foreach (ILayer child in element.GetLayout())
        {
            // IndexOf returns the first match, so the flag is true only for the child whose first
            // occurrence sits at the final index. GetLayout is called afresh and scanned for every
            // child, so cost grows with the square of the child count.
            bool flag = element.GetLayout().IndexOf(child) == element.GetLayout().Count - 1;
            this.WriteElement(child, flag);
        }
        this.applier.Apply(startTagForElement, isLast);
        this.applier.__neb3995b570364a2f8d5dbbbe(startTagForElement);
    }
}

/// <summary>
/// Scale starts at 1 and offset at 0 until a setter changes them.
/// </summary>
internal sealed class Adjustment : lrz
{
    private double scale = 1;

    private double offset;

    public double Scale()
    {
        return this.scale;
    }

    public void Scale(double value) => this.scale = value;

    public double Offset()
    {
        return this.offset;
    }

    public void Offset(double value) => this.offset = value;
}

internal sealed class ObjectResolver : cvw
{
    /// <summary>
    /// The resolver reads the builder and root from this document and asks it to free memory once
    /// any object was replaced.
    /// </summary>
    private readonly DraneZo.Document document;

    /// <summary>
    /// Built by BuildIndex from the builder's state info: each key is an xRef.evuy() value and
    /// holds every xRef.evvb() value seen with it, duplicates included.
    /// </summary>
    private readonly Dictionary<int, List<int>> generations;

    private readonly IContentBuilder builder;

    /// <summary>
    /// Holds the identifier of each replacement returned from ResolveObject; a non-empty list is
    /// what triggers FreeMemory in ResolveAll.
    /// </summary>
    private readonly List<int> replacedObjects;

    public ObjectResolver(DraneZo.Document doc)
    {
        this.document = doc;
        this.generations = new Dictionary<int, List<int>>();
        this.builder = this.document.hdhp.__nbe019491bfbedcc007f28a97().Scope();
        this.replacedObjects = new List<int>();
    }

    /// <summary>
    /// The index must be built before bakd walks the document, because ResolveObject reads it
    /// during that walk.
    /// </summary>
    public void ResolveAll()
    {
        this.BuildIndex();
        this.bakd(this.document.hdhp.__n745946dca2f2aedf05615b03().__nb93ade15ab100807761220d3().__n68d8ef7d0acfcc2525db7fa9());
        if (this.replacedObjects.Count > 0)
        {
            this.document.FreeMemory();
        }
    }

    private void BuildIndex()
    {
        foreach (ContentRef xRef in this.builder.GetStateInfo())
        {
            List<int> value;
            if (!this.generations.TryGetValue(xRef.evuy(), out value))
            {
                this.generations[xRef.evuy()] = new List<int>()
                {
                    xRef.evvb()
                };
            }
            else
            {
                value.Add(xRef.evvb());
            }
        }
    }

    /// <summary>
    /// Accepts every object and key, so every queued object reaches ResolveObject.
    /// </summary>
    protected override bool CanResolve(INameValueMap queuedObject, string terminalKey) => true;

    /// <summary>
    /// Example: with index {5: [0]}, an object (5, 0) is returned unchanged; an object (5, 2) is
    /// replaced by the builder's object (5, 0); an object (7, 0), which has no entry, is looked up
    /// as (7, 0) with no record kept.
    /// </summary>
    protected override IFontInfo2 ResolveObject(IFontInfo2 objectToFix)
    {
        List<int> value;
        if (!this.generations.TryGetValue(objectToFix.__necf11d093adab5fa6f371a4f(), out value) || value == null || value.Count == 0)
        {
            IFontInfo2 resolved = this.builder.__n9f449657936c4ea6370ff1ac(objectToFix.__necf11d093adab5fa6f371a4f(), objectToFix.__n1f310b24729317e88014aef3());
            return resolved;
        }
        foreach (int current in value)
        {
            if (current == objectToFix.__n1f310b24729317e88014aef3())
            {
                return objectToFix;
            }
        }
        // Several candidates and none matching leaves no single value to choose, so the input is
        // rejected rather than guessed.
        if (value.Count > 1)
        {
            throw new DraneZo.InvalidPdfFileFormatException(string.Format(StringTable3.fnyf(-1480135430), objectToFix.__necf11d093adab5fa6f371a4f()));
        }
        IFontInfo2 replacement = this.builder.__n9f449657936c4ea6370ff1ac(objectToFix.__necf11d093adab5fa6f371a4f(), value[0]);
        if (replacement != null)
        {
            // Only a non-null replacement is recorded; a null result is still returned to the
            // caller.
            this.replacedObjects.Add(replacement.__necf11d093adab5fa6f371a4f());
        }
        return replacement;
    }

    /// <summary>
    /// Besides the base test, two items count as equivalent when both carry a non-null object and
    /// those objects have different __n1f310b24729317e88014aef3 values; equal values fall through
    /// to false.
    /// </summary>
    protected override bool IsEquivalent(INode2 newItem, INode2 oldItem)
    {
        if (base.IsEquivalent(newItem, oldItem))
        {
            return true;
        }
        IFontInfo2 obj = newItem.__nc43f2a06896cc0d3742d953e();
        IFontInfo2 other = oldItem.__nc43f2a06896cc0d3742d953e();
        if (obj != null && other != null && obj.__n1f310b24729317e88014aef3() != other.__n1f310b24729317e88014aef3())
        {
            return true;
        }
        return false;
    }
}

internal static class ResourceLoader3
{
    /// <summary>
    /// Created once under the lock in GetInstance and shared by every invoker made afterwards.
    /// </summary>
    private static bf state;

    /// <summary>
    /// ThreadStatic gives each thread its own copy, so the stream is built separately on the first
    /// call from each thread.
    /// </summary>
    [ThreadStatic]
    private static Stream resourceStream;

    public static string GetResourceKey() => StringTable3.fnyf(-1479915019);

    /// <summary>
    /// Lazily builds the stream from the named manifest resource, the one-element array and the
    /// key, then reuses it for later calls on the same thread.
    /// </summary>
    public static Stream GetResourceStream()
    {
        if (ResourceLoader3.resourceStream == null)
        {
            Stream manifestResourceStream = typeof(ResourceLoader3).Assembly.GetManifestResourceStream("7b77eb4b5b9347d2c4da438c6dc17907");
            byte[] numArray = new byte[] { 0 };
            string str = ResourceLoader3.GetResourceKey();
            ResourceLoader3.resourceStream = jn.aeey(manifestResourceStream, numArray, str);
        }
        return ResourceLoader3.resourceStream;
    }

    internal static void Register(ResourceInvoker invoker)
    {
        object[] objArray = new object[] { invoker };
        pwa.caempx().aeto(ResourceLoader3.GetResourceStream(), "#EOh'MMm:H", objArray);
    }

    /// <summary>
    /// Synchronized, so only one thread can see state as null; Register therefore runs only for the
    /// invoker made alongside the first state, and later calls get new invokers over the same
    /// state.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public static ResourceInvoker GetInstance()
    {
        bool flag = false;
        if (ResourceLoader3.state == null)
        {
            ResourceLoader3.state = new bf();
            flag = true;
        }
        ResourceInvoker invoker = new ResourceInvoker(ResourceLoader3.state);
        if (flag)
        {
            ResourceLoader3.Register(invoker);
        }
        return invoker;
    }
}

internal sealed class ContentWriter : nfs
{
    private readonly string version;

    public ContentWriter(string versionString) => this.version = versionString;

    /// <summary>
    /// Emits one opening call, three name/value pairs and a closing call; the third value joins a
    /// fixed prefix to the version passed at construction.
    /// </summary>
    public override void __nacec1307245b85c15764c9b4(kpu writer)
    {
        writer.cynw(StringTable3.fnyf(-1479757369));
        writer.cyoa();
        writer.cyoc(StringTable3.fnyf(-1479757362), StringTable3.fnyf(-1479757318));
        writer.cyoc(StringTable3.fnyf(-1479757336), StringTable3.fnyf(-1479757412));
        writer.cyoc(StringTable3.fnyf(-1479757429), string.Concat(StringTable3.fnyf(-1479911190), this.version));
        writer.cyob();
    }

    /// <summary>
    /// Each factory differs only in the fixed version string it hands to the constructor.
    /// </summary>
    public static ContentWriter CreatePrimary() => new ContentWriter(StringTable3.fnyf(-1479757390));

    public static ContentWriter CreateSecondary() => new ContentWriter(StringTable3.fnyf(-1479757405));

    public static ContentWriter CreateTertiary() => new ContentWriter(StringTable3.fnyf(-1479757744));

    public static ContentWriter CreateQuaternary() => new ContentWriter(StringTable3.fnyf(-1479757760));

    public static ContentWriter CreateQuinary() => new ContentWriter(StringTable3.fnyf(-1479757711));
}

internal sealed class FontAdapter : FontDescriptor2
{
    /// <summary>
    /// Not a point size: it combines the family name's hash, the float's hash and the style value
    /// into one number, which Size returns.
    /// </summary>
    private int size;
    private static isp fontResolver = new isp();

    private System.Drawing.Drawing2D.GraphicsPath[][] glyphPaths;

    private int[] glyphCodes;

    private BrushPaint brush;

    private float[][] glyphWidths;

    private System.Drawing.Font font;

    /// <summary>
    /// The font is created at size 1 in points. If the family the system hands back has a different
    /// name, a resolved fallback family replaces it. Any exception is swallowed, leaving font null.
    /// </summary>
    internal FontAdapter(BrushPaint fd)
    {
        this.brush = fd;
        int num = fd.dfpd().GetHashCode();
        float num2 = fd.dfpe();
        this.size = num + num2.GetHashCode() + (int)fd.dfoy();
        try
        {
            this.font = new System.Drawing.Font(fd.dfpd(), 1f, fd.dfoy(), System.Drawing.GraphicsUnit.Point);
            if (!this.font.FontFamily.Name.Equals(fd.dfpd()))
            {
                this.LoadFallbackFont(fd);
            }
        }
        catch (Exception)
        {
        }
    }

    public override int Weight() => 0;

    public override int Size()
    {
        return this.size;
    }

    public override string Name()
    {
        if (this.brush != null)
        {
            return this.brush.dfpd();
        }
        // Reached only when no brush is set; then the name comes from the font, or null if none
        // was created.
        return this.font == null ? null : this.font.Name;
    }

    public override string FamilyName() => null;

    public override string[] __n61849bfcec882cebf797eb44() => null;

    public override Dictionary<string, IScalarSource2> Fonts() => null;

    internal override BrushPaint Brush()
    {
        return this.brush;
    }

    internal override void __n1ca95baea7d2e3909a0a90a7(BrushPaint value)
    {
        this.brush = value;
    }

    public override System.Drawing.Font Font()
    {
        return this.font;
    }

    public override System.Drawing.Drawing2D.Matrix __n0b1ceae02aba70f617872de3() => null;

    public override float FontSize() => this.brush.dfpe();

    public override System.Drawing.FontStyle Style()
    {
        return this.brush.dfoy();
    }

    public float[][] GlyphWidths()
    {
        return this.glyphWidths;
    }

    public void GlyphWidths(float[][] value)
    {
        this.glyphWidths = value;
    }

    public int[] GlyphCodes()
    {
        return this.glyphCodes;
    }

    public void GlyphCodes(int[] value)
    {
        this.glyphCodes = value;
    }

    public System.Drawing.Drawing2D.GraphicsPath[][] GlyphPaths()
    {
        return this.glyphPaths;
    }

    public void GlyphPaths(System.Drawing.Drawing2D.GraphicsPath[][] value)
    {
        this.glyphPaths = value;
    }

    /// <summary>
    /// The new adapter's own font is disposed and replaced by this adapter's font, so both hold one
    /// Font object and disposing either affects the other.
    /// </summary>
    public override FontDescriptor2 Derive(float size)
    {
        FontAdapter adapter = new FontAdapter(new BrushPaint(size, this.brush.dfoy(), this.brush.dfox()));
        adapter.font?.Dispose();
        adapter.font = this.font;
        return adapter;
    }

    /// <summary>
    /// The style and size overloads build through the folder settings lookup by family name, so
    /// each result gets a freshly created font instead of sharing this one.
    /// </summary>
    public override FontDescriptor2 Derive(System.Drawing.FontStyle style) => new FontAdapter(FontFolderSettings.ejjw().fjmc(this.brush.dfpd(), this.brush.dfpe(), style));

    public override FontDescriptor2 Derive(float size, System.Drawing.FontStyle style) => new FontAdapter(FontFolderSettings.ejjw().fjmc(this.brush.dfpd(), size, style));

    /// <summary>
    /// The matrix is ignored; the result matches the parameterless Derive, keeping size and style.
    /// </summary>
    public override FontDescriptor2 Derive(System.Drawing.Drawing2D.Matrix matrix) => this.Derive();

    public override float GetCharWidth(char c)
    {
        return this.brush.dfpq(c);
    }

    public override System.Drawing.Drawing2D.GraphicsPath GetGlyphPath(char c, float param2, float param3) => null;

    public override FontDescriptor2 Derive() => new FontAdapter(new BrushPaint(this.brush.dfpe(), this.brush.dfoy(), this.brush.dfox()));

    /// <summary>
    /// Disposes the font made first, if any, only after the fallback has been created, so font is
    /// never left pointing at a disposed object.
    /// </summary>
    private void LoadFallbackFont(BrushPaint lideringFont)
    {
        System.Drawing.FontFamily fontFamily = FontAdapter.fontResolver.cour(lideringFont);
        System.Drawing.Font fallback = new System.Drawing.Font(fontFamily, 1f, lideringFont.dfoy());
        this.font?.Dispose();
        this.font = fallback;
    }
}
