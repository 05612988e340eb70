/*
 * Script-visible SVGPatternElement whose DOM properties are built lazily. Each getter creates its
 * backing handler on first read, bound to this element and usually one or two catalog keys, and
 * stores it in a field. Every read then returns the object from that handler's
 * __ncb307a60288bfc4318d72642 call. Later reads reuse the stored handler, so each property keeps
 * exactly one handler per element.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGPatternElement")]
[Scope(ElementKind.Svg)]
internal sealed class SvgPatternElement2 : SvgElement, IHyperlinkElement, ISvgConditional, ISvgStylable, IElementLink
{
    /// <summary>
    /// Backing handlers, one per property; each is null until its getter first runs and is never
    /// reassigned afterwards in this class.
    /// </summary>
    private AnimatedStringValue href;

    private StringListHandler requiredFeatures;

    private StringListHandler requiredExtensions;

    private StringListHandler systemLanguage;

    private RectAnimator viewBox;

    private AspectRatioParser preserveAspectRatio;

    private NameIndexTable patternUnits;

    private NameIndexTable patternContentUnits;

    private TransformAttribute patternTransform;

    private AnimatedLength x;

    private AnimatedLength y;

    private AnimatedLength width;

    private AnimatedLength height;

    public SvgAnimatedString Href
    {
        get
        {
            if (href == null)
            {
                // Unlike the list and length handlers, which take a single key, Href's handler
                // takes two catalog keys with null between them.
                href = new AnimatedStringValue(this, Config2.CatalogKeys.aihf, null, Config2.CatalogKeys.aihl);
            }

            SvgAnimatedString ihtml_Animated_String = href.__ncb307a60288bfc4318d72642();
            return ihtml_Animated_String;
        }
    }

    public SvgStringList RequiredFeatures
    {
        get
        {
            if (requiredFeatures == null)
            {
                requiredFeatures = new StringListHandler(this, Config2.CatalogKeys.aibd);
            }

            SvgStringList ihtml_List = requiredFeatures.__ncb307a60288bfc4318d72642();
            return ihtml_List;
        }
    }

    public SvgStringList RequiredExtensions
    {
        get
        {
            if (requiredExtensions == null)
            {
                requiredExtensions = new StringListHandler(this, Config2.CatalogKeys.aibe);
            }

            SvgStringList ihtml_List = requiredExtensions.__ncb307a60288bfc4318d72642();
            return ihtml_List;
        }
    }

    public SvgStringList SystemLanguage
    {
        get
        {
            if (systemLanguage == null)
            {
                // Differs from the other two string lists only by the ListDelimiter argument
                // passed to its handler.
                systemLanguage = new StringListHandler(this, Config2.CatalogKeys.aibf, StringListHandler.ListDelimiter.aibi);
            }

            SvgStringList ihtml_List = systemLanguage.__ncb307a60288bfc4318d72642();
            return ihtml_List;
        }
    }

    public MappingState ViewBox
    {
        get
        {
            if (viewBox == null)
            {
                viewBox = new RectAnimator(this, Config2.CatalogKeys.aibp);
            }

            MappingState ihtml_Animated_Rect = viewBox.__ncb307a60288bfc4318d72642();
            return ihtml_Animated_Rect;
        }
    }

    public AnimatedPreserveAspectRatio PreserveAspectRatio
    {
        get
        {
            if (preserveAspectRatio == null)
            {
                // The aspect-ratio handler is given only the element, with no catalog key.
                preserveAspectRatio = new AspectRatioParser(this);
            }

            AnimatedPreserveAspectRatio ihtml_Animated_Preserve_AspectRatio = preserveAspectRatio.__ncb307a60288bfc4318d72642();
            return ihtml_Animated_Preserve_AspectRatio;
        }
    }

    [Tag("patternUnits")]
    public BlendMode5 PatternUnits
    {
        get
        {
            if (patternUnits == null)
            {
                // Each unit property has its own NameIndexTable with two keys, so reading one
                // never creates the other.
                patternUnits = new NameIndexTable(this, Config2.CatalogKeys.aido, Config2.CatalogKeys.aihj);
            }

            BlendMode5 ihtml_Animated_Enumeration = patternUnits.__ncb307a60288bfc4318d72642();
            return ihtml_Animated_Enumeration;
        }
    }

    [Tag("patternContentUnits")]
    public BlendMode5 PatternContentUnits
    {
        get
        {
            if (patternContentUnits == null)
            {
                patternContentUnits = new NameIndexTable(this, Config2.CatalogKeys.aidp, Config2.CatalogKeys.aihe);
            }

            BlendMode5 ihtml_Animated_Enumeration = patternContentUnits.__ncb307a60288bfc4318d72642();
            return ihtml_Animated_Enumeration;
        }
    }

    [Tag("patternTransform")]
    public CombinedMap PatternTransform
    {
        get
        {
            if (patternTransform == null)
            {
                patternTransform = new TransformAttribute(this, Config2.CatalogKeys.aidt);
            }

            CombinedMap result = patternTransform.__ncb307a60288bfc4318d72642();
            return result;
        }
    }

    [Tag("x")]
    public LengthBinder X
    {
        get
        {
            if (x == null)
            {
                // x, y, width and height each get a separate AnimatedLength under its own key,
                // created independently on first read.
                x = new AnimatedLength(this, Config2.CatalogKeys.aiup);
            }

            LengthBinder result = x.__ncb307a60288bfc4318d72642();
            return result;
        }
    }

    [Tag("y")]
    public LengthBinder Y
    {
        get
        {
            if (y == null)
            {
                y = new AnimatedLength(this, Config2.CatalogKeys.aiuq);
            }

            LengthBinder result = y.__ncb307a60288bfc4318d72642();
            return result;
        }
    }

    [Tag("width")]
    public LengthBinder Width
    {
        get
        {
            if (width == null)
            {
                width = new AnimatedLength(this, Config2.CatalogKeys.aiva);
            }

            LengthBinder result = width.__ncb307a60288bfc4318d72642();
            return result;
        }
    }

    [Tag("height")]
    public LengthBinder Height
    {
        get
        {
            if (height == null)
            {
                height = new AnimatedLength(this, Config2.CatalogKeys.aivb);
            }

            LengthBinder result = height.__ncb307a60288bfc4318d72642();
            return result;
        }
    }
}
