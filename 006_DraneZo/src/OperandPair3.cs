/// <summary>
/// Keeps two ASN.1 nodes as a pair, either from the first child of a node, which must report 2 from
/// ebgd() and supplies its first two children, or from two given nodes, neither of which may be
/// null.
/// </summary>
internal sealed class OperandPair3
{
	private readonly Asn1Node first;

	private readonly Asn1Node second;

	public OperandPair3(Asn1Node node)
	{
		Asn1Node element = node[0];
		if (element.ebgd() != 2L)
		{
			throw new ArgumentShapeException(StringTable5.Lookup(-844313959));
		}
		first = element[0];
		second = element[1];
	}

	public OperandPair3(Asn1Node firstNode, Asn1Node secondNode)
	{
		if (firstNode == null)
		{
			throw new ArgumentShapeException(StringTable5.Lookup(-844313769));
		}
		if (secondNode == null)
		{
			throw new ArgumentShapeException(StringTable5.Lookup(-844313731));
		}
		first = firstNode;
		second = secondNode;
	}

	public Asn1Node GetFirst()
	{
		return first;
	}

	public Asn1Node GetSecond()
	{
		return second;
	}
}
