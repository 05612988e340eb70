/// <summary>
/// DOM element for the SVG offset filter primitive, exposed to scripts and COM. The constructor
/// builds one backing object per attribute: four AnimatedLength objects, two AnimatedStringValue
/// objects and two FloatTransition objects. Each public property returns the view produced by the
/// same method on its backing object. All fields are readonly, so each property always reaches the
/// object made at construction.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Tag("SVGFEOffsetElement")]
[Scriptable]
[Scope(ElementKind.FilterPrimitive)]
internal sealed class SvgFeOffsetElement : SvgElement, ISvgFilterPrimitive {
    private readonly AnimatedLength x;

    private readonly AnimatedLength y;

    private readonly AnimatedLength width;

    private readonly AnimatedLength height;

    private readonly AnimatedStringValue result;

    private readonly AnimatedStringValue in1;

    private readonly FloatTransition dx;

    private readonly FloatTransition dy;

    internal SvgFeOffsetElement(QualifiedName name, DomDocument document) : base(name, document) {
        // x and y share one second argument, and width and height share another, so each pair is
        // built with the same setting.
        this.x = new AnimatedLength(this, StringDecoder2.GetString(1580719855), StringDecoder2.GetString(1580681014));
        this.y = new AnimatedLength(this, StringDecoder2.GetString(1580719866), StringDecoder2.GetString(1580681014));
        this.width = new AnimatedLength(this, StringDecoder2.GetString(1580724628), StringDecoder2.GetString(1580700873));
        this.height = new AnimatedLength(this, StringDecoder2.GetString(1580725828), StringDecoder2.GetString(1580700873));
        // result and in1 take a single attribute argument, unlike the lengths, which take two.
        this.result = new AnimatedStringValue(this, StringDecoder2.GetString(1580435231));
        this.in1 = new AnimatedStringValue(this, StringDecoder2.GetString(1580723035));
        // dx and dy use FloatTransition rather than AnimatedLength, so they are exposed as
        // AnimatedNumber instead of LengthBinder.
        this.dx = new FloatTransition(this, StringDecoder2.GetString(1580455652));
        this.dy = new FloatTransition(this, StringDecoder2.GetString(1580455679));
    }

    public LengthBinder X {
        get {
            return this.x.__ncb307a60288bfc4318d72642();
        }
    }

    public LengthBinder Y {
        get {
            return this.y.__ncb307a60288bfc4318d72642();
        }
    }

    public LengthBinder Width {
        get {
            return this.width.__ncb307a60288bfc4318d72642();
        }
    }

    public LengthBinder Height {
        get {
            return this.height.__ncb307a60288bfc4318d72642();
        }
    }

    public SvgAnimatedString Result {
        get {
            return this.result.__ncb307a60288bfc4318d72642();
        }
    }

    [Tag("in1")]
    public SvgAnimatedString In1 {
        get {
            return this.in1.__ncb307a60288bfc4318d72642();
        }
    }

    [Tag("dx")]
    public AnimatedNumber Dx {
        get {
            return this.dx.__ncb307a60288bfc4318d72642();
        }
    }

    [Tag("dy")]
    public AnimatedNumber Dy {
        get {
            return this.dy.__ncb307a60288bfc4318d72642();
        }
    }
}
