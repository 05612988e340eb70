/*
 * Binds the root SVG element type ElementNode by registering geometry and view properties and a
 * set of invocable methods with the builder. Properties that hold a DomNode2 are read-only; they
 * are converted through ValueConverter.cill with bybm() and yield null when the node is absent.
 * CurrentScale and ZoomAndPan are read-write scalars wrapped with fazb. Method handlers call an
 * element method and then discard the result, wrap a scalar, or convert a returned node in the
 * same way as the properties. The four handlers that read args use args[0] only.
 */
using System;

internal sealed class SvgSvgElementBinding : BindingBase<ElementNode>
{
    public override string TagName()
    {
        return StringTable.xmn(-74643004);
    }

    public override string NamespaceUri()
    {
        return StringTable.xmn(-74616705);
    }

    protected override void BuildAttributes(BindingContext<ElementNode>.PropertyBuilder builder)
    {
        // X, Y and Width use the named getters below, each returning null for an absent node.
        builder.fazh(StringTable.xmn(-74897088), ValueKind.ReadOnly, GetX, null);
        builder.fazh(StringTable.xmn(-74897035), ValueKind.ReadOnly, GetY, null);
        builder.fazh(StringTable.xmn(-74902733), ValueKind.ReadOnly, GetWidth, null);
        // Height uses an inline lambda with the same null check and conversion as the named node
        // getters.
        builder.fazh(StringTable.xmn(-74903229), ValueKind.ReadOnly, item =>
        {
            DomNode2 node = item.Height;
            if (node == null)
            {
                return null;
            }
            return ValueConverter.cill(node, bybm()).cilj();
        }, null);
        // CurrentScale and ZoomAndPan are the only properties here registered with a setter.
        builder.fazh(StringTable.xmn(-74642968), ValueKind.ReadWrite, GetCurrentScale, SetCurrentScale);
        builder.fazh(StringTable.xmn(-74643169), ValueKind.ReadOnly, GetCurrentTranslate, null);
        builder.fazh(StringTable.xmn(-74639155), ValueKind.ReadOnly, GetViewBox, null);
        builder.fazh(StringTable.xmn(-74620477), ValueKind.ReadOnly, item =>
        {
            DomNode2 node = item.PreserveAspectRatio;
            if (node == null)
            {
                return null;
            }
            return ValueConverter.cill(node, bybm()).cilj();
        }, null);
        builder.fazh(StringTable.xmn(-74643194), ValueKind.ReadWrite, GetZoomAndPan, SetZoomAndPan);
        // The pause and unpause handlers return nothing and ignore args.
        builder.fazg(StringTable.xmn(-74643145), InvokePause);
        builder.fazg(StringTable.xmn(-74643111), InvokeUnpause);

        // Of the animation-state handlers, the paused query and the time getter return scalars via
        // fazb, while the time setter reads one float from args.
        builder.fazg(StringTable.xmn(-74643135), InvokeAnimationsPaused);
        builder.fazg(StringTable.xmn(-74643096), InvokeGetCurrentTime);
        builder.fazg(StringTable.xmn(-74643299), InvokeSetCurrentTime);

        // These node-returning handlers call the element without passing anything from args, so
        // any arguments the caller supplies are ignored.
        builder.fazg(StringTable.xmn(-74643322), InvokeGetElementById);
        builder.fazg(StringTable.xmn(-74643288), InvokeGetIntersectionList);
        builder.fazg(StringTable.xmn(-74643246), InvokeGetEnclosureList);
        builder.fazg(StringTable.xmn(-74643257), InvokeCheckIntersection);
        builder.fazg(StringTable.xmn(-74643224), InvokeCheckEnclosure);

        // DeselectAll is registered with a handler that returns a converted node, or null when
        // bftp yields none.
        builder.fazg(StringTable.xmn(-74643438), InvokeDeselectAll);
        builder.fazg(StringTable.xmn(-74643450), InvokeGetStyle);
        builder.fazg(StringTable.xmn(-74643409), InvokeGetPresentationAttribute);

        // Both factory handlers take their single string argument from args[0].
        builder.fazg(StringTable.xmn(-74623251), InvokeCreateAngle);
        builder.fazg(StringTable.xmn(-74623328), InvokeCreateLength);
    }

    private BindingValue GetX(ElementNode element)
    {
        DomNode2 node = element.X;
        if (node == null)
        {
            return null;
        }
        return ValueConverter.cill(node, bybm()).cilj();
    }
    private BindingValue GetY(ElementNode element)
    {
        DomNode2 node = element.Y;
        if (node == null)
        {
            return null;
        }
        return ValueConverter.cill(node, bybm()).cilj();
    }

    private BindingValue GetWidth(ElementNode element)
    {
        DomNode2 node = element.Width;
        if (node == null)
        {
            return null;
        }
        return ValueConverter.cill(node, bybm()).cilj();
    }

    private BindingValue GetHeight(ElementNode element)
    {
        DomNode2 node = element.Height;
        if (node == null)
        {
            return null;
        }
        return ValueConverter.cill(node, bybm()).cilj();
    }

    private BindingValue GetCurrentScale(ElementNode element)
    {
        return fazb(element.CurrentScale);
    }

    /// <summary>
    /// Convert.ChangeType to float accepts numbers and numeric strings, so 2 becomes 2f and "1.5"
    /// becomes 1.5f under the current culture; anything else throws.
    /// </summary>
    private void SetCurrentScale(ElementNode element, BindingValue value)
    {
        element.CurrentScale = (float)Convert.ChangeType(value.abdk(), typeof(float));
    }

    private BindingValue GetCurrentTranslate(ElementNode element)
    {
        DomNode2 node = element.CurrentTranslate;
        if (node == null)
        {
            return null;
        }
        return ValueConverter.cill(node, bybm()).cilj();
    }

    private BindingValue GetViewBox(ElementNode element)
    {
        DomNode2 node = element.ViewBox;
        if (node == null)
        {
            return null;
        }
        return ValueConverter.cill(node, bybm()).cilj();
    }

    private BindingValue GetPreserveAspectRatio(ElementNode element)
    {
        DomNode2 node = element.PreserveAspectRatio;
        if (node == null)
        {
            return null;
        }
        return ValueConverter.cill(node, bybm()).cilj();
    }

    private BindingValue GetZoomAndPan(ElementNode element)
    {
        return fazb(element.ZoomAndPan);
    }

    /// <summary>
    /// The conversion to ushort checks range, so 2 becomes 2 while -1 or 70000 throws
    /// OverflowException.
    /// </summary>
    private void SetZoomAndPan(ElementNode element, BindingValue value)
    {
        element.ZoomAndPan = (ushort)Convert.ChangeType(value.abdk(), typeof(ushort));
    }

    private void InvokePause(ElementNode element, BindingValue[] args)
    {
        element.bfta();
    }

    private void InvokeUnpause(ElementNode element, BindingValue[] args)
    {
        element.bftb();
    }

    /// <summary>
    /// The paused query and the current-time query both wrap the element's result with fazb and
    /// ignore args.
    /// </summary>
    private BindingValue InvokeAnimationsPaused(ElementNode element, BindingValue[] args)
    {
        var comp = element.bftc();
        return fazb(comp);
    }

    private BindingValue InvokeGetCurrentTime(ElementNode element, BindingValue[] args)
    {
        var comp = element.bftd();
        return fazb(comp);
    }

    private void InvokeSetCurrentTime(ElementNode element, BindingValue[] args)
    {
        // args[0] is converted to float before bfte is called, so an empty args array throws
        // IndexOutOfRangeException before the element is touched.
        var comp = (float)Convert.ChangeType(args[0].abcg(), typeof(float));
        element.bfte(comp);
    }

    private BindingValue InvokeGetElementById(ElementNode element, BindingValue[] args)
    {
        // bftk receives no argument from args, and a null result is returned as null rather than
        // converted.
        DomNode2 node = element.bftk();
        if (node == null)
        {
            return null;
        }
        return ValueConverter.cill(node, bybm()).cilj();
    }

    private BindingValue InvokeGetIntersectionList(ElementNode element, BindingValue[] args)
    {
        DomNode2 node = element.bftl();
        if (node == null)
        {
            return null;
        }
        return ValueConverter.cill(node, bybm()).cilj();
    }

    private BindingValue InvokeGetEnclosureList(ElementNode element, BindingValue[] args)
    {
        DomNode2 node = element.bftm();
        if (node == null)
        {
            return null;
        }
        return ValueConverter.cill(node, bybm()).cilj();
    }

    private BindingValue InvokeCheckIntersection(ElementNode element, BindingValue[] args)
    {
        DomNode2 node = element.bftn();
        if (node == null)
        {
            return null;
        }
        return ValueConverter.cill(node, bybm()).cilj();
    }

    private BindingValue InvokeCheckEnclosure(ElementNode element, BindingValue[] args)
    {
        DomNode2 node = element.bfto();
        if (node == null)
        {
            return null;
        }
        return ValueConverter.cill(node, bybm()).cilj();
    }

    private BindingValue InvokeDeselectAll(ElementNode element, BindingValue[] args)
    {
        DomNode2 node = element.bftp();
        if (node == null)
        {
            return null;
        }
        return ValueConverter.cill(node, bybm()).cilj();
    }

    private BindingValue InvokeGetStyle(ElementNode element, BindingValue[] args)
    {
        DomNode2 node = element.bftq();
        if (node == null)
        {
            return null;
        }
        return ValueConverter.cill(node, bybm()).cilj();
    }

    private BindingValue InvokeGetPresentationAttribute(ElementNode element, BindingValue[] args)
    {
        // The direct cast requires args[0].abcg() to return a PathTransform; a value of another
        // type throws InvalidCastException.
        var comp = (PathTransform)args[0].abcg();
        DomNode2 node = element.bftr(comp);
        if (node == null)
        {
            return null;
        }
        return ValueConverter.cill(node, bybm()).cilj();
    }

    private BindingValue InvokeCreateAngle(ElementNode element, BindingValue[] args)
    {
        // args[0].abcg() must be a string or null; a non-string throws InvalidCastException before
        // bfts runs.
        var comp = (string)args[0].abcg();
        DomNode2 node = element.bfts(comp);
        if (node == null)
        {
            return null;
        }
        return ValueConverter.cill(node, bybm()).cilj();
    }

    private BindingValue InvokeCreateLength(ElementNode element, BindingValue[] args)
    {
        // The string rule is the same as for the angle handler, but the element's apvu method
        // builds the node.
        var comp = (string)args[0].abcg();
        DomNode2 node = element.apvu(comp);
        if (node == null)
        {
            return null;
        }
        return ValueConverter.cill(node, bybm()).cilj();
    }
}
