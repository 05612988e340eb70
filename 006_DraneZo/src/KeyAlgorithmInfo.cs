/// <summary>
/// Splits an ASN.1 node into key material (child 0) and an optional parameter holder and public-key
/// bit string. With three or more children, child 1 becomes Parameters and child 2 becomes
/// PublicKeyBits. With exactly two, child 1 goes to PublicKeyBits if it is tagged BitString and to
/// Parameters otherwise. ToSequence rebuilds a Sequence from the key material's content bytes plus
/// whichever parts are present.
/// </summary>
internal sealed class KeyAlgorithmInfo
{
    private readonly Asn1Node keyMaterial;

    internal readonly ParameterHolder Parameters;

    internal readonly Asn1Node PublicKeyBits;

    internal KeyAlgorithmInfo(Asn1Node node)
    {
        keyMaterial = node[0];
        Parameters = null;
        PublicKeyBits = null;
        if (node.GetCount() > 2L)
        {
            Parameters = new ParameterHolder(node[1]);
            PublicKeyBits = node[2];
            return;
        }

        if (node.GetCount() > 1L)
        {
            Asn1Node second = node[1];
            if (second.GetTag() == Asn1Tag.BitString)
            {
                PublicKeyBits = second;
                return;
            }

            Parameters = new ParameterHolder(second);
        }
    }

    internal IntegerValue2 GetKeyMaterial()
    {
        return ((IntegerValue2) keyMaterial.ToValue());
    }

    internal Asn1Node ToSequence()
    {
        Asn1Node sequence = new Asn1Node(Asn1Tag.Sequence, keyMaterial.GetContentBytes());
        if (Parameters != null)
        {
            sequence.AddChild(Parameters.Node);
        }

        if (PublicKeyBits != null)
        {
            sequence.AddChild(PublicKeyBits);
        }

        return sequence;
    }
}
