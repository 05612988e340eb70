/// <summary>
/// Exposes the attributes of a convolve-matrix filter primitive element, matching the SVG
/// feConvolveMatrix attribute set, as typed animated values. The constructor creates one backing
/// object per attribute, or per attribute pair, and passes this element to each. Every public
/// property only returns a value taken from its backing object, so no value is computed or stored
/// in this class. The attribute pairs orderX/orderY and kernelUnitLengthX/kernelUnitLengthY each
/// share one backing object, read through FirstItem and SecondItem.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("SVGFEConvolveMatrixElement")]
[Scope(ElementKind.FilterPrimitive)]
internal sealed class ConvolveMatrixElement : SvgElement, ISvgFilterPrimitive {
    /// <summary>
    /// The subregion lengths x, y, width and height, and the strings result and in1, each have
    /// their own backing object, whose typed value the matching property returns.
    /// </summary>
    private readonly AnimatedLength x;
    private readonly AnimatedLength y;
    private readonly AnimatedLength width;
    private readonly AnimatedLength height;
    private readonly AnimatedStringValue result;
    private readonly AnimatedStringValue in1;
    /// <summary>
    /// One object backs both orderX and orderY: OrderX reads its FirstItem and OrderY its
    /// SecondItem, so both come from a single source.
    /// </summary>
    private readonly PassThroughSource order;
    private readonly StateBuilder kernelMatrix;
    private readonly FloatTransition divisor;
    private readonly FloatTransition bias;
    private readonly ValueCreatorSnapshot targetX;
    private readonly ValueCreatorSnapshot targetY;
    private readonly KeywordValueMap edgeMode;
    /// <summary>
    /// Like order, one object serves both kernelUnitLengthX and kernelUnitLengthY through FirstItem
    /// and SecondItem.
    /// </summary>
    private readonly pmr kernelUnitLength;
    private readonly BoolAnimatedValue preserveAlpha;

    internal ConvolveMatrixElement(QualifiedName name, DomDocument document) : base(name, document) {
        // x and y are created with the same second argument, as are width and height, while each
        // gets its own first argument.
        x = new AnimatedLength(this, StringDecoder2.GetString(1580719855), StringDecoder2.GetString(1580681014));
        y = new AnimatedLength(this, StringDecoder2.GetString(1580719866), StringDecoder2.GetString(1580681014));
        width = new AnimatedLength(this, StringDecoder2.GetString(1580724628), StringDecoder2.GetString(1580700873));
        height = new AnimatedLength(this, StringDecoder2.GetString(1580725828), StringDecoder2.GetString(1580700873));
        result = new AnimatedStringValue(this, StringDecoder2.GetString(1580435231));
        in1 = new AnimatedStringValue(this, StringDecoder2.GetString(1580723035));
        // order and edgeMode receive only the element; unlike the other backing objects, no
        // attribute string is passed to them.
        order = new PassThroughSource(this);
        kernelMatrix = new StateBuilder(this, StringDecoder2.GetString(1580389153));
        divisor = new FloatTransition(this, StringDecoder2.GetString(1580389170), StringDecoder2.GetString(1580726572));
        bias = new FloatTransition(this, StringDecoder2.GetString(1580389312), StringDecoder2.GetString(1580706923));
        targetX = new ValueCreatorSnapshot(this, StringDecoder2.GetString(1580389333));
        targetY = new ValueCreatorSnapshot(this, StringDecoder2.GetString(1580389355));
        edgeMode = new KeywordValueMap(this);
        // The double cast through object compiles for any context type, but it throws
        // InvalidCastException during element construction if the document's context is not a
        // DocumentSession2.
        kernelUnitLength = new pmr(this, (DocumentSession2)(object)document.Context);
        preserveAlpha = new BoolAnimatedValue(this, StringDecoder2.GetString(1580389310), StringDecoder2.GetString(1580717535));
    }

    public LengthBinder XCoordinate {
        get {
            return x.GetTypedValue();
        }
    }

    public LengthBinder YCoordinate {
        get {
            return y.GetTypedValue();
        }
    }

    public LengthBinder Width {
        get {
            return width.GetTypedValue();
        }
    }

    public LengthBinder Height {
        get {
            return height.GetTypedValue();
        }
    }

    public SvgAnimatedString Result {
        get {
            return result.GetTypedValue();
        }
    }

    [Tag("in1")]
    public SvgAnimatedString In1 {
        get {
            return in1.GetTypedValue();
        }
    }

    [Tag("orderX")]
    public AnimatedInteger OrderX {
        get {
            return order.FirstItem();
        }
    }

    [Tag("orderY")]
    public AnimatedInteger OrderY {
        get {
            return order.SecondItem();
        }
    }

    [Tag("kernelMatrix")]
    public AnimatedNumberList3 KernelMatrix {
        get {
            return kernelMatrix.GetTypedValue();
        }
    }

    [Tag("divisor")]
    public AnimatedNumber Divisor {
        get {
            return divisor.GetTypedValue();
        }
    }

    [Tag("bias")]
    public AnimatedNumber Bias {
        get {
            return bias.GetTypedValue();
        }
    }

    [Tag("targetX")]
    public AnimatedInteger TargetX {
        get {
            return targetX.GetTypedValue();
        }
    }

    [Tag("targetY")]
    public AnimatedInteger TargetY {
        get {
            return targetY.GetTypedValue();
        }
    }

    [Tag("edgeMode")]
    public BlendMode5 EdgeMode {
        get {
            return edgeMode.GetTypedValue();
        }
    }

    [Tag("kernelUnitLengthX")]
    public AnimatedNumber KernelUnitLengthX {
        get {
            return kernelUnitLength.FirstItem();
        }
    }

    [Tag("kernelUnitLengthY")]
    public AnimatedNumber KernelUnitLengthY {
        get {
            return kernelUnitLength.SecondItem();
        }
    }

    [Tag("preserveAlpha")]
    public BoolPredicate PreserveAlpha {
        get {
            return preserveAlpha.GetTypedValue();
        }
    }
}
