/*
 * Wraps an ASN.1 node whose children must all carry the dictionary tag; the constructor throws
 * DerDecodeException otherwise, and the indexer and Length read straight through to the node.
 */
using System.Runtime.CompilerServices;

internal sealed class ParameterHolder
{
	[IndexerName("Node")]
	internal Asn1Node this[int index]
	{
		get
		{
			return this.rawData[index];
		}
	}

	internal long Length()
	{
		return this.rawData.ebgd();
	}

	internal ParameterHolder(Asn1Node node)
	{
		for (int i = 0; i < node.ebgd(); i++)
		{
			if (node[i].ebgg() != Asn1Tag.DICTIONARY)
			{
				throw new DerDecodeException(StringTable5.Lookup(-844313601));
			}
		}
		this.rawData = node;
	}

	internal readonly Asn1Node rawData;
}
