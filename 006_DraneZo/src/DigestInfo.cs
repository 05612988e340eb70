/// <summary>
/// Holds an algorithm node and a digest byte array, read from a two-element node or given directly.
/// Encode wraps the algorithm with a Null node in an inner Sequence, then pairs that Sequence with
/// an OctetString of the digest.
/// </summary>
internal sealed class DigestInfo
{
    internal readonly Asn1Node algorithm;
    internal readonly byte[] digest;

    internal DigestInfo(Asn1Node obj)
    {
        if (obj.GetCount() < 2 || obj.GetCount() > 2)
        {
            throw new DerDecodeException(string.Format(StringTable5.Lookup(-844313675), obj.GetCount()));
        }

        algorithm = obj[0];
        digest = obj[1].GetBytes();
    }

    internal DigestInfo(Asn1Node algId, byte[] parameters)
    {
        algorithm = algId;
        digest = parameters;
    }

    internal Asn1Node Encode()
    {
        Asn1Node v = new Asn1Node(Asn1Tag.Sequence);
        v.Add(algorithm);
        v.Add(new Asn1Node(Asn1Tag.Null, new byte[0]));
        Asn1Node res = new Asn1Node(Asn1Tag.Sequence);
        res.Add(v);
        res.Add(new Asn1Node(Asn1Tag.OctetString, digest));
        return res;
    }
}
