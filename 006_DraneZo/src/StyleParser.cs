/// <summary>
/// Reads attributes from an AttributeReader into a node or a renderer, sending each attribute name
/// to one of four factories: color, element, path and length. Each factory is created with a
/// default implementation on first use unless a setter supplied one, so callers can swap a factory
/// before parsing. Both read loops run until ReadNextAttribute returns false and skip the value of
/// any name they do not handle, which keeps the reader on the next attribute.
/// </summary>
internal sealed class StyleParser {
    private IXmlNodeFactory elementFactory;
    private IMarkSource pathFactory;
    private ITableReader lengthFactory;
    private IFactory colorFactory;

    public void ReadStyleAttributes(AttributeReader reader, CompositeNode2 node) {
        // One name sets the node's settings through the color factory's full read, and six names
        // set its owner through the element factory. A later matching attribute overwrites an
        // earlier one.
        while (reader.ReadNextAttribute(StringDecoder2.DecodeString(1580862471))) {
            string name = reader.GetAttributeName();
            if (name == StringDecoder2.DecodeString(1580274906)) {
                node.SetSettings(GetColorFactory().ReadFull(reader));
            } else if (name == StringDecoder2.DecodeString(1580274837)
                || name == StringDecoder2.DecodeString(1580863462)
                || name == StringDecoder2.DecodeString(1580863384)
                || name == StringDecoder2.DecodeString(1580863479)
                || name == StringDecoder2.DecodeString(1580863365)
                || name == StringDecoder2.DecodeString(1580863401)) {
                node.SetOwner(GetElementFactory().CreateNode(reader));
            } else {
                reader.SkipValue();
            }
        }
    }

    public void ReadPresentationAttributes(AttributeReader reader, RendererBase2 renderer) {
        // Handles more names than ReadStyleAttributes. The same color name uses ReadBasic instead
        // of ReadFull, the same six names set the owner, two further names set the layout from the
        // path factory, and one sets the palette from the length factory.
        while (reader.ReadNextAttribute(StringDecoder2.DecodeString(1580274858))) {
            string name = reader.GetAttributeName();
            if (name == StringDecoder2.DecodeString(1580861482)
                || name == StringDecoder2.DecodeString(1580274927)) {
                renderer.SetLayout(GetPathFactory().GetMark(reader));
            } else if (name == StringDecoder2.DecodeString(1580274906)) {
                renderer.SetRenderState(GetColorFactory().ReadBasic(reader));
            } else if (name == StringDecoder2.DecodeString(1580863384)
                || name == StringDecoder2.DecodeString(1580274837)
                || name == StringDecoder2.DecodeString(1580863462)
                || name == StringDecoder2.DecodeString(1580863479)
                || name == StringDecoder2.DecodeString(1580863365)
                || name == StringDecoder2.DecodeString(1580863401)) {
                renderer.SetOwner(GetElementFactory().CreateNode(reader));
            } else if (name == StringDecoder2.DecodeString(1580631209)) {
                renderer.SetPalette(GetLengthFactory().ParseDocument(reader));
            } else {
                reader.SkipValue();
            }
        }
    }

    /// <summary>
    /// Passing null to the setter makes the next get create a fresh default; the other three
    /// factory getters work the same way.
    /// </summary>
    internal IMarkSource GetPathFactory() {
        if (pathFactory == null) {
            pathFactory = new ConfigReader();
        }
        return pathFactory;
    }

    internal void SetPathFactory(IMarkSource value) {
        pathFactory = value;
    }

    public IXmlNodeFactory GetElementFactory() {
        if (elementFactory == null) {
            elementFactory = new ElementDeserializer();
        }
        return elementFactory;
    }

    public void SetElementFactory(IXmlNodeFactory value) {
        elementFactory = value;
    }

    public IFactory GetColorFactory() {
        if (colorFactory == null) {
            colorFactory = new StyleReader();
        }
        return colorFactory;
    }

    public void SetColorFactory(IFactory value) {
        colorFactory = value;
    }

    public ITableReader GetLengthFactory() {
        if (lengthFactory == null) {
            lengthFactory = new ElementParser();
        }
        return lengthFactory;
    }

    public void SetLengthFactory(ITableReader value) {
        lengthFactory = value;
    }
}
