/*
 * Holds two integers as FieldElement values and encodes them as a two-element sequence through
 * EncodingWriter. The values are built either by reading two elements in turn from a BlockSource
 * or from two BigIntegers.
 */
using Org.BouncyCastle.Math;

namespace Aspose.Cells
{
	///<exclude/>
	internal sealed class DerIntegerPair : Asn1Encodable, IDerEncodable
	{
		private readonly FieldElement first;
		private readonly FieldElement second;
		public DerIntegerPair(BlockSource seq)
		{
				// Reads first and then second, so the order in the source decides which value is
				// which.
				first = new FieldElement(seq);
				second = new FieldElement(seq);
		}
		public DerIntegerPair(BigInteger r, BigInteger s)
		{
				first = new FieldElement(r);
				second = new FieldElement(s);
		}
		public BigInteger GetFirstValue()
		{
			return first.zfn();
		}
		public BigInteger GetSecondValue()
		{
			return second.zfn();
		}
		public string Oid()
		{
			return StringTable.xjd(-301777524);
		}
		public override byte[] GetEncoded()
		{
			return EncodingWriter.bbjg(this);
		}
		public override void EncodeTo(EncodingWriter asn1OutputStream)
		{
			asn1OutputStream.bbjj(new Asn1Encodable[] { first, second });
		}
	}
}
