/*
 * Splits a parsed ASN.1 element into a leading header child and an optional label list and body,
 * and can rebuild a sequence from those parts. GetBinding reads the header's integer content as a
 * BindingResult.
 */
#nullable disable

internal sealed class NodeArguments
{
    private readonly AsnElement header;

    internal readonly ValidatedList Label;

    internal readonly AsnElement Body;

    internal NodeArguments(AsnElement element)
    {
        header = element[0];
        Label = null;
        Body = null;
        // With three or more children, child 1 is the label and child 2 the body. With exactly
        // two, a bit string becomes the body and anything else the label. With one, both stay
        // null.
        if (element.GetChildCount() > 2)
        {
            Label = new ValidatedList(element[1]);
            Body = element[2];
        }
        else if (element.GetChildCount() > 1)
        {
            AsnElement child = element[1];
            if (child.GetTagType() == Asn1Tag.BitString)
            {
                Body = child;
            }
            else
            {
                Label = new ValidatedList(child);
            }
        }
    }

    internal BindingResult GetBinding()
    {
        return 
            (BindingResult)header.ReadIntegerContent();
    }

    internal AsnElement Build()
    {
        AsnElement result = new AsnElement(Asn1Tag.Sequence, header.GetEncodedBytes());
        if (Label != null)
        {
            result.AddChild(Label.items);
        }
        if (Body != null)
        {
            result.AddChild(Body);
        }
        return result;
    }
}
