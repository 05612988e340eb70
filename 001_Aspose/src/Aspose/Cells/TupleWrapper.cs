/*
 * Pairs a required BodyBlock with a required ObjectIdentifier and serializes them through Open as
 * a DerSequence, first then second. The factories pass an existing wrapper through, FromObject
 * maps null to null, and all other input is built from Asn1Collection.
 */
using System;

namespace Aspose.Cells
{
	internal sealed partial class TupleWrapper : WritableContent
	{
		private readonly BodyBlock first;

		private readonly ObjectIdentifier second;

		public TupleWrapper(BodyBlock first, ObjectIdentifier second)
		{
			// Both parts are checked here, so Open never receives a null member.
			this.first = first ?? throw new ArgumentNullException(StringTable.Get(-301984259));
			this.second = second ?? throw new ArgumentNullException(StringTable.Get(-301984278));
		}

		public static TupleWrapper FromObject(object value)
		{
			if (value == null)
			{
				return null;
			}
			TupleWrapper wrapper = value as TupleWrapper;
			if (wrapper != null)
			{
				return wrapper;
			}
			return new TupleWrapper(Asn1Collection.FromObject(value));
		}

		public static TupleWrapper FromSource(CellRangeExpression source, bool explicitTag)
		{
			return new TupleWrapper(Asn1Collection.FromStream(source, explicitTag));
		}

		public static TupleWrapper FromSourceStrict(CellRangeExpression source, bool explicitTag)
		{
			return new TupleWrapper(Asn1Collection.FromStreamOptional(source, explicitTag));
		}

		public BodyBlock GetFirst()
		{
			return first;
		}

		public ObjectIdentifier GetSecond()
		{
			return second;
		}

		public override BinaryObject Open()
		{
			return new DerSequence(first, second);
		}
	}
}
