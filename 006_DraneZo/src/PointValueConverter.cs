/// <summary>
/// Serializes and restores PositionedLabel annotations. ConfigureResponse writes the label, order
/// and location through the serializer's session under three decoded keys. CreateMessage reads the
/// same three keys back into a new PositionedLabel, and CanHandle accepts only PositionedLabel
/// instances.
/// </summary>
internal sealed class PointValueConverter : HttpMessageHandler {
    [System.Runtime.CompilerServices.SpecialName]
    protected override string Name() {
        return StringDecoder2.GetString(1580887571);
    }

    public override bool CanHandle(Node5 annotationBase) =>
        annotationBase is PositionedLabel;

    protected override void ConfigureResponse(Node5 annotationBase, StreamHandler serializer)
    {
        // annotation is null for any other Node5, so the calls below need a PositionedLabel.
        PositionedLabel annotation = annotationBase as PositionedLabel;
        serializer.GetSession().bbjz(StringDecoder2.GetString(1580725593), annotation.GetLabel());
        serializer.GetSession().bbjz(StringDecoder2.GetString(1580486998), annotation.GetOrder());
        serializer.GetSession().bbjw(StringDecoder2.GetString(1580887066), annotation.GetLocation());
    }

    protected override Node5 CreateMessage(ScopedValueReader serializer) {
        string label;
        int pdfObjectNumber;
        System.Drawing.PointF annotationSize;
        // Reads text, then point, then int, and stops at the first Try call that returns false,
        // making the whole result null; the constructor takes the values as location, order and
        // label.
        if (!serializer.TryGetText(StringDecoder2.GetString(1580725593), out label) || !serializer.TryGetScopedPoint(StringDecoder2.GetString(1580887066), out annotationSize) || !serializer.TryGetInt(StringDecoder2.GetString(1580486998), out pdfObjectNumber)){
            return null;
        }

        return new PositionedLabel(annotationSize, pdfObjectNumber, label);
    }
}
