/*
 * Wraps optional tag entries and required operand entries as two DER sequences. Open encodes them
 * together as one DER sequence, with the tags added optionally under tag number 1. The static
 * factories turn objects or streams into builders.
 */
using System;

#pragma warning disable 1591

internal sealed partial class GroupBuilder : WritableContent
{
	public GroupBuilder(Asn1Tag[] tags, CellOperandPair[] operands)
	{
		// Operands are required. A null or empty tag array leaves tagSequence null rather than
		// holding an empty sequence.
		if (operands == null)
		{
			throw new ArgumentNullException(StringTable.Get(-301975757));
		}
		WritableContent[] array;
		if (tags != null && tags.Length != 0)
		{
			array = tags;
			tagSequence = new DerSequence(array);
		}
		array = operands;
		operandSequence = new DerSequence(array);
	}

	public static GroupBuilder FromObject(object obj)
	{
		GroupBuilder result;
		// Null maps to null, and an existing builder is returned as is, so no new builder is made
		// for it.
		if (obj == null)
		{
			result = null;
		}
		else
		{
			GroupBuilder builder = obj as GroupBuilder;
			if (builder != null)
			{
				result = builder;
			}
			else
			{
				result = new GroupBuilder(Asn1Collection.FromObject(obj));
			}
		}
		return result;
	}

	public static GroupBuilder FromCertificate(CellRangeExpression expression, bool isExplicit)
	{
		return new GroupBuilder(Asn1Collection.FromStream(expression, isExplicit));
	}

	public static GroupBuilder FromCrl(CellRangeExpression expression, bool isExplicit)
	{
		return new GroupBuilder(Asn1Collection.FromStreamOptional(expression, isExplicit));
	}

	public override BinaryObject Open()
	{
		Asn1Vector vector = new Asn1Vector(2);
		vector.AddOptional(true, 1, tagSequence);
		vector.AddOptional(operandSequence);
		return new DerSequence(vector);
	}

	private readonly Asn1Collection tagSequence;

	private readonly Asn1Collection operandSequence;
}
#pragma warning restore 1591
