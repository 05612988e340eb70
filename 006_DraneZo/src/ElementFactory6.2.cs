/// <summary>
/// Wraps a document object in the ItemEntry subtype that matches the kind it reports from
/// GetContext. Create picks the wrapper by switch and casts the object to the type that wrapper
/// takes. CreateLinked builds the same wrapper and then passes it a second object through ezlu.
/// Kinds with no case give null.
/// </summary>
internal sealed class ElementFactory6 {
    /// <summary>
    /// Throws NullReferenceException for a kind Create doesn't handle, because ezlu is called on
    /// the null result.
    /// </summary>
    public static ItemEntry CreateLinked(IDocumentObject feature, IDocumentObject configuration) {
        IDocumentObject name = feature;
        var f = Create(name);
        f.ezlu(configuration);
        return f;
    }
    public static ItemEntry Create(IDocumentObject feature) {
        // Each cast assumes the object's reported kind matches its runtime type. An object
        // reporting a kind whose type it doesn't implement throws InvalidCastException.
        switch (feature.GetContext()) {
            case ElementKind10.xgrgz:
                return new tyi((ncn)feature);
            case ElementKind10.xgmrz:
                return new mdt((IRingBase)feature);
            case ElementKind10.xgrrz:
                return new eal((qfy)feature);
            case ElementKind10.xgjr:
                return new ffk((acc)feature);
            case ElementKind10.xfdrz:
                return new udc((ILayoutInfo)feature);
            case ElementKind10.xgqlz:
                return new wno((IStreamFilter)feature);
            case ElementKind10.xgdrz:
                return new jqb((ekm)feature);
            case ElementKind10.xgtrz:
                return new qng((phg)feature);
            case ElementKind10.xgkgz:
                return new AasnForwarder((IFlagHolder)feature);
            case ElementKind10.xgudz:
                return new ovo((mlm)feature);
            case ElementKind10.xgydz:
                return new ForwardingElement((IPlaybackStream)feature);
            case ElementKind10.xgpeb:
                return new uzp((IBindable)feature);
            case ElementKind10.xgocc:
                return new stv((IShadingStops)feature);
            case ElementKind10.xgldc:
                return new tmn((lih)feature);
            case ElementKind10.xgxec:
                return new qb((IRingBuffer)feature);
            case ElementKind10.xgbfc:
                return new xqx((IBufferSink2)feature);
            case ElementKind10.xgacc:
                return new tts((IBufferStream)feature);
            case ElementKind10.xhgfc:
                return new jpz((zyh)feature);
            case ElementKind10.xhhfc:
                return new jeh((IVisibilityState)feature);
            case ElementKind10.xhifc:
                return new ugh((IFormControl)feature);
            case ElementKind10.xhffc:
                return new iky((cek)feature);
            case ElementKind10.xhbec:
                return new agk((ITextLayout)feature);
            case ElementKind10.xgnfc:
                return new bgt((reh)feature);
            // Unlisted kinds yield null rather than an exception, so callers of Create have to
            // test the result.
            default:
                return null;
        }
    }
}
