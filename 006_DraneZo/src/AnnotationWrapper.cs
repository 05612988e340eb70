/// <summary>
/// Wraps a stream dictionary that the constructor builds from three entries: a name, the number 2,
/// and the caller's source map, each under a decoded key. ResolveElement reads GetResources3() and
/// steps into the nested map under that source key when present. It then picks a concrete element
/// class from the map's integer kind entry and caches the result in element, so later calls return
/// the same object. GetParent returns the dictionary under another decoded key, or null when that
/// key is absent.
/// </summary>
internal sealed class AnnotationWrapper : DocumentNodeBase {
    private IDocumentDictionary element;
    public AnnotationWrapper(DocumentContext context, INamedValueMap source) : base(context) {
        INamedValueMap dictionary = PdfObjectFactory.CreateStreamDictionary(context, default(System.Nullable<bool>));
        dictionary.SetChild(StringDecoder2.GetString(1580725613), (IStreamObject)PdfObjectFactory.CreateName(StringDecoder2.GetString(1580292658)));
        dictionary.SetChild(StringDecoder2.GetString(1580231879), (IStreamObject)PdfObjectFactory.CreateNumber(2));
        dictionary.SetChild(StringDecoder2.GetString(1580231889), (IStreamObject)source);
        SetValue(dictionary);
    }
    public IDocumentDictionary ResolveElement() {
        if (element == null) {
            // The kind is read from the nested source map when the key exists, and from the
            // resources map itself otherwise, so both wrapped and unwrapped dictionaries resolve.
            INamedValueMap dictionary = GetResources3().ContainsKey(StringDecoder2.GetString(1580231889)) ? GetResources3().GetChild(StringDecoder2.GetString(1580231889)).AsDictionary() : GetResources3();
            // The last four kinds need a PdfStream; `as` gives null for a map that is not a
            // stream, and that null is what the element constructor receives.
            switch ((ShadingType2)dictionary.GetChild(StringDecoder2.GetString(1580231911)).GetSm().IntValue()) {
            case ShadingType2.FunctionBased:
                element = new RangeSelector(dictionary);
                break;
            case ShadingType2.Axial:
                element = new DomainRangeSpec(dictionary);
                break;
            case ShadingType2.Radial:
                element = new DomainRangeFunction(dictionary);
                break;
            case ShadingType2.FreeFormGouraud:
                element = new CidFontDescriptor(dictionary as PdfStream);
                break;
            case ShadingType2.LatticeFormGouraud:
                element = new Operation2(dictionary as PdfStream);
                break;
            case ShadingType2.CoonsPatch:
                element = new LinkWidget(dictionary as PdfStream);
                break;
            case ShadingType2.TensorProductPatch:
                element = new MeshPatternData(dictionary as PdfStream);
                break;
            // Any value outside the seven listed kinds throws, and element stays null, so the next
            // call tries the lookup again.
            default:
                throw new System.ArgumentOutOfRangeException();
            }
        }
        return element;
    }
    public INamedValueMap GetParent() {
        if (GetResources3().ContainsKey(StringDecoder2.GetString(1580250524))) {
            return GetResources3().GetChild(StringDecoder2.GetString(1580250524)).AsDictionary();
        }
        return null;
    }
}
