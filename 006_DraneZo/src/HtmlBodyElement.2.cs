/// <summary>
/// Exposes six string attributes of the body element as DOM-named properties. Each getter reads
/// through cfjo, passing string.Empty as its second argument, and each setter writes through cfjq,
/// keyed by a field of eyv.ezi. The constructor hands owner and state to the base, then calls
/// NodeKindResolver.cgcv with this element.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomInterface]
[DomName("HTMLBodyElement")]
[Exposure((ExposureLevel) 1)]
internal sealed class HtmlBodyElement : ElementBase2 {
    /// <summary>
    /// The base constructor runs first, so cgcv receives an element whose base state is already
    /// set.
    /// </summary>
    internal HtmlBodyElement(zwr owner, GraphicsStateValue state) : base(owner, state) {
        NodeKindResolver.cgcv(this, lct.czrq);
    }

    [DomName("aLink")]
    public string ALink {
        get {
            // Getter and setter share the key bpvy; each property below repeats this pattern with
            // its own key.
            return cfjo(eyv.ezi.bpvy, string.Empty);
        }
        set {
            cfjq(eyv.ezi.bpvy, value);
        }
    }

    [DomName("background")]
    public string Background {
        get {
            return cfjo(eyv.ezi.bpvz, string.Empty);
        }
        set {
            cfjq(eyv.ezi.bpvz, value);
        }
    }

    [DomName("bgColor")]
    public string BgColor {
        get {
            return cfjo(eyv.ezi.bpwa, string.Empty);
        }
        set {
            cfjq(eyv.ezi.bpwa, value);
        }
    }

    [DomName("link")]
    public string Link {
        get {
            return cfjo(eyv.ezi.bpwb, string.Empty);
        }
        set {
            cfjq(eyv.ezi.bpwb, value);
        }
    }

    [DomName("text")]
    public string Text {
        get {
            return cfjo(eyv.ezi.bpwc, string.Empty);
        }
        set {
            cfjq(eyv.ezi.bpwc, value);
        }
    }

    [DomName("vLink")]
    public string VLink {
        get {
            return cfjo(eyv.ezi.bpwd, string.Empty);
        }
        // Last of six keys, which run bpvy through bpwd in declaration order.
        set {
            cfjq(eyv.ezi.bpwd, value);
        }
    }
}
