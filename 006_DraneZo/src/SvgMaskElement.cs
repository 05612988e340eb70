/*
 * Exposes a script-visible mask element whose attributes are read through handler objects, each
 * created on first access and then cached in a field. Each getter builds its handler with this
 * element and fixed attribute names, then returns the handler's typed value, so later reads reuse
 * the same handler instead of making new ones.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGMaskElement")]
[Scope(ElementKind.Window)]
internal sealed class SvgMaskElement : SvgElement, ISvgConditional, IElementLink {
    private StringListHandler requiredFeatures;
    private StringListHandler requiredExtensions;
    private StringListHandler systemLanguage;
    private NameIndexTable maskUnits;
    private NameIndexTable maskContentUnits;
    private AnimatedLength x;
    private AnimatedLength y;
    private AnimatedLength width;
    private AnimatedLength height;

    public SvgStringList RequiredFeatures {
        get {
            // The three conditional lists follow one pattern. Only SystemLanguage passes
            // ListDelimiter.Tokens, so its list is split differently from the other two.
            if (requiredFeatures == null)
                requiredFeatures = new StringListHandler((SvgElement)this, StringDecoder2.GetString(1580386483));

            return requiredFeatures.GetTypedValue();
        }
    }

    public SvgStringList RequiredExtensions {
        get {
            if (requiredExtensions == null)
                requiredExtensions = new StringListHandler((SvgElement)this, StringDecoder2.GetString(1580387160));

            return requiredExtensions.GetTypedValue();
        }
    }

    public SvgStringList SystemLanguage {
        get {
            if (systemLanguage == null)
                systemLanguage = new StringListHandler((SvgElement)this, StringDecoder2.GetString(1580387171), StringListHandler.ListDelimiter.Tokens);

            return systemLanguage.GetTypedValue();
        }
    }

    [Tag("maskUnits")]
    public BlendMode5 MaskUnits {
        get {
            // Both unit properties use a NameIndexTable built from two fixed strings, which maps
            // the attribute to a BlendMode5 value.
            if (maskUnits == null)
                maskUnits = new NameIndexTable(this, StringDecoder2.GetString(1580391317), StringDecoder2.GetString(1580337004));

            return maskUnits.GetTypedValue();
        }
    }

    [Tag("maskContentUnits")]
    public BlendMode5 MaskContentUnits {
        get {
            if (maskContentUnits == null)
                maskContentUnits = new NameIndexTable(this, StringDecoder2.GetString(1580391333), StringDecoder2.GetString(1580336174));

            return maskContentUnits.GetTypedValue();
        }
    }

    [Tag("x")]
    public LengthBinder X {
        get {
            // X and Y pass the same second string, and Width and Height share another one, so
            // within each pair only the first string differs.
            if (x == null)
                x = new AnimatedLength((SvgElement)this, StringDecoder2.GetString(1580719855), StringDecoder2.GetString(1580335302));

            return x.GetTypedValue();
        }
    }

    [Tag("y")]
    public LengthBinder Y {
        get {
            if (y == null)
                y = new AnimatedLength((SvgElement)this, StringDecoder2.GetString(1580719866), StringDecoder2.GetString(1580335302));

            return y.GetTypedValue();
        }
    }

    [Tag("width")]
    public LengthBinder Width {
        get {
            if (width == null)
                width = new AnimatedLength((SvgElement)this, StringDecoder2.GetString(1580724628), StringDecoder2.GetString(1580335323));

            return width.GetTypedValue();
        }
    }

    [Tag("height")]
    public LengthBinder Height {
        get {
            // The handler is created on the first read, so an element that never reads height
            // never allocates one.
            if (height == null)
                height = new AnimatedLength((SvgElement)this, StringDecoder2.GetString(1580725828), StringDecoder2.GetString(1580335323));

            return height.GetTypedValue();
        }
    }
}
