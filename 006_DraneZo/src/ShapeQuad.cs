/*
 * Groups four ASN.1 nodes and converts between them and a four-element sequence. The first element
 * is a TaggedNode and the rest are plain Asn1Nodes.
 */
using System.Runtime.CompilerServices;
using System.Security;

internal sealed class ShapeQuad
{
	private readonly TaggedNode first;

	private readonly Asn1Node second;

	private readonly Asn1Node third;

	private readonly Asn1Node fourth;

	public ShapeQuad(TaggedNode leftX, Asn1Node leftY, Asn1Node rightX, Asn1Node rightY)
	{
		first = leftX;
		second = leftY;
		third = rightX;
		fourth = rightY;
	}

	/// <summary>
	/// Rejects any input whose ebgd() is not 4, then wraps elements 0 to 3 in order.
	/// </summary>
	public ShapeQuad(Asn1Node array)
	{
		if (array.ebgd() != 4L)
		{
			throw new ArgumentShapeException(StringTable5.Lookup(-844316038));
		}
		first = new TaggedNode(array[0]);
		second = new Asn1Node(array[1]);
		third = new Asn1Node(array[2]);
		fourth = new Asn1Node(array[3]);
	}

	public TaggedNode GetFirst()
	{
		return first;
	}

	public Asn1Node GetSecond()
	{
		return second;
	}

	public Asn1Node GetThird()
	{
		return third;
	}

	public Asn1Node GetFourth()
	{
		return fourth;
	}

	/// <summary>
	/// Appends the nodes in constructor order, so the result has the element order that the array
	/// constructor reads back.
	/// </summary>
	public Asn1Node ToPou()
	{
		Asn1Node sequence = new Asn1Node(Asn1Tag.Sequence);
		sequence.ebhb(first);
		sequence.ebhb(second);
		sequence.ebhb(third);
		sequence.ebhb(fourth);
		return sequence;
	}
}
