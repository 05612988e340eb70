/// <summary>
/// Exposes the table-column DOM attributes as properties. align, ch, chOff, vAlign and width are
/// strings read through cvck with an empty-string default and written through cvcm, each keyed by
/// its ElementNames.zou entry. span is write-only and passes an int.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[DomName("HTMLTableColElement")]
[ComVisible(CompatibilityLevel.Standard)]
internal sealed class TableColumnElement : LinkElement {
    [DomName("align")]
    public string Align {
        get { return cvck(ElementNames.zou.glox, string.Empty); }
        set { cvcm(ElementNames.zou.glox, value); }
    }

    [DomName("ch")]
    public string Ch {
        get { return cvck(ElementNames.zou.glrj, string.Empty); }
        set { cvcm(ElementNames.zou.glrj, value); }
    }

    [DomName("chOff")]
    public string ChOff {
        get { return cvck(ElementNames.zou.glrk, string.Empty); }
        set { cvcm(ElementNames.zou.glrk, value); }
    }

    [DomName("span")]
    public int Span {
        set { cvcm(ElementNames.zou.glse, value); }
    }

    [DomName("vAlign")]
    public string VAlign {
        get { return cvck(ElementNames.zou.glrq, string.Empty); }
        set { cvcm(ElementNames.zou.glrq, value); }
    }

    [DomName("width")]
    public string Width {
        get { return cvck(ElementNames.zou.gloo, string.Empty); }
        set { cvcm(ElementNames.zou.gloo, value); }
    }
}
