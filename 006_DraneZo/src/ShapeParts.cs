/// <summary>
/// Holds four ASN.1 parts, the first as a TaggedOperand, built either from the four parts or by
/// parsing an element with four children. Serialize writes them back into a Sequence in the same
/// order that the parsing constructor reads positions 0 to 3, so the parts keep their places.
/// </summary>
internal sealed class ShapeParts {
    private readonly TaggedOperand anchor;
    private readonly AsnElement secondPart;
    private readonly AsnElement thirdPart;
    private readonly AsnElement fourthPart;
    public ShapeParts(TaggedOperand usageApplication, AsnElement categories, AsnElement events, AsnElement zoomRange) {
        this.anchor = usageApplication;
        this.secondPart = categories;
        this.thirdPart = events;
        this.fourthPart = zoomRange;
    }
    public ShapeParts(AsnElement ocProperties) {
        // Any child count other than four throws ArgumentMissingException before any field is set.
        if (ocProperties.GetChildCount() != 4) {
            throw new ArgumentMissingException(StringDecoder2.GetString(1581075840));
        }
        this.anchor = new TaggedOperand(ocProperties[0]);
        this.secondPart = new AsnElement(ocProperties[1]);
        this.thirdPart = new AsnElement(ocProperties[2]);
        this.fourthPart = new AsnElement(ocProperties[3]);
    }
    public TaggedOperand GetAnchor() {
        return this.anchor;
    }
    public AsnElement GetSecondPart() {
        return this.secondPart;
    }
    public AsnElement GetThirdPart() {
        return this.thirdPart;
    }
    public AsnElement GetFourthPart() {
        return this.fourthPart;
    }
    public AsnElement Serialize() {
        AsnElement result = new AsnElement(Asn1Tag.Sequence);
        result.AddChild(this.anchor);
        result.AddChild(this.secondPart);
        result.AddChild(this.thirdPart);
        result.AddChild(this.fourthPart);
        return result;
    }
}
