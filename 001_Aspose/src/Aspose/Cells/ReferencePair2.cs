/*
 * Pairs a required RecipientEntry with a required BodyBlock and encodes them, in that order, as a
 * two-element DER sequence. FromObject returns null for null and returns an existing instance
 * unchanged; otherwise it builds one from an Asn1Collection. FromReference and FromRange read that
 * collection from a CellRangeExpression, the latter through FromStreamOptional.
 */
using System;

namespace Aspose.Cells
{
	internal sealed partial class ReferencePair2 : WritableContent
	{
		private readonly RecipientEntry first;

		private readonly BodyBlock second;

		public ReferencePair2(RecipientEntry c, BodyBlock e)
		{
			first = (c ?? throw new ArgumentNullException(StringTable.xjd(-301989886)));
			second = (e ?? throw new ArgumentNullException(StringTable.xjd(-301989761)));
		}

		public static ReferencePair2 FromObject(object c)
		{
			if (c == null)
			{
				return null;
			}
			ReferencePair2 pair = c as ReferencePair2;
			if (pair != null)
			{
				return pair;
			}
			return new ReferencePair2(Asn1Collection.FromObject(c));
		}

		public static ReferencePair2 FromReference(CellRangeExpression c, bool e)
		{
			return new ReferencePair2(Asn1Collection.FromStream(c, e));
		}

		public static ReferencePair2 FromRange(CellRangeExpression c, bool e)
		{
			return new ReferencePair2(Asn1Collection.FromStreamOptional(c, e));
		}

		public RecipientEntry GetFirst()
		{
			return first;
		}

		public BodyBlock GetSecond()
		{
			return second;
		}

		public override BinaryObject Open()
		{
			return new DerSequence(first, second);
		}
	}
}
