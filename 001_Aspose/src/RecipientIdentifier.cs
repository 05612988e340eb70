/*
 * Holds one of three alternatives: an IssuerSerialNumber, a KeyIdentifier or an Asn1Collection.
 * Each is set by its own constructor, which rejects null. FromAny maps tag 0, 1 or 2 of a parsed
 * expression to the matching alternative, and Open writes the set alternative back under the same
 * tag number.
 */
using System;

internal sealed class RecipientIdentifier : WritableContent, IAsn1Choice
{
	public RecipientIdentifier(IssuerSerialNumber nameOption)
	{
		if (nameOption == null)
		{
			throw new ArgumentNullException(StringTable.Get(-301986742));
		}
		this.nameOption = nameOption;
	}

	public RecipientIdentifier(KeyIdentifier certOption)
	{
		if (certOption == null)
		{
			throw new ArgumentNullException(StringTable.Get(-301986745));
		}
		this.certOption = certOption;
	}

	private RecipientIdentifier(Asn1Collection otherOption)
	{
		if (otherOption == null)
		{
			throw new ArgumentNullException(StringTable.Get(-301986372));
		}
		this.otherOption = otherOption;
	}

	public static RecipientIdentifier FromAny(WritableContent element)
	{
		if (element == null)
		{
			throw new ArgumentNullException(StringTable.Get(-301986391));
		}
		RecipientIdentifier identifier = element as RecipientIdentifier;
		if (identifier != null)
		{
			return identifier;
		}
		// A non-null element that is neither a RecipientIdentifier nor an expression with tag 0, 1
		// or 2 yields null rather than an exception.
		CellRangeExpression expression = CellRangeExpression.FromSourceStrict(element);
		if (expression != null)
		{
			if (expression.MatchesColumn(0))
			{
				return new RecipientIdentifier(IssuerSerialNumber.FromExpression(expression, false));
			}
			if (expression.MatchesColumn(1))
			{
				return new RecipientIdentifier(KeyIdentifier.FromExpression(expression, false));
			}
			if (expression.MatchesColumn(2))
			{
				return new RecipientIdentifier(Asn1Collection.FromStreamOptional(expression, false));
			}
		}
		return null;
	}

	public IssuerSerialNumber GetNameOption()
	{
		return this.nameOption;
	}

	public KeyIdentifier GetCertOption()
	{
		return this.certOption;
	}

	public override BinaryObject Open()
	{
		// Exactly one field is non-null, so the order of the checks only finds that one field. The
		// false flag matches the false passed to the parsers in FromAny.
		if (this.nameOption != null)
		{
			return new TaggedObject(false, 0, this.nameOption);
		}
		if (this.certOption != null)
		{
			return new TaggedObject(false, 1, this.certOption);
		}
		return new TaggedObject(false, 2, this.otherOption);
	}

	private readonly IssuerSerialNumber nameOption;

	private readonly KeyIdentifier certOption;

	private readonly Asn1Collection otherOption;
}
