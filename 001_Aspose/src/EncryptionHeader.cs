/*
 * Holds a primary and a secondary renderer block behind get/set pairs and builds an attribute
 * table from an object identifier, two function wrappers and a parameter byte array. The second
 * constructor passes a random source to the base collection.
 */
using System.Collections.Generic;

internal class EncryptionHeader : RecordCollectionBase
{
	internal ITemplateRenderer PrimaryBlock;

	internal ITemplateRenderer SecondaryBlock;

	public EncryptionHeader()
	{
	}

	public EncryptionHeader(RandomSource3 random)
		: base(random)
	{
	}

	public ITemplateRenderer GetPrimary()
	{
		return PrimaryBlock;
	}

	public void SetPrimary(ITemplateRenderer value)
	{
		PrimaryBlock = value;
	}

	public ITemplateRenderer GetSecondary()
	{
		return SecondaryBlock;
	}

	public void SetSecondary(ITemplateRenderer value)
	{
		SecondaryBlock = value;
	}

	internal IDictionary<AttributeId, object> BuildHeaderTable(ObjectIdentifier identifier, FunctionWrapper primaryFunction, FunctionWrapper secondaryFunction, byte[] parameters)
	{
		// The parameters array is cloned, so later changes to the caller's array do not reach the
		// table, and a null array throws here.
		return new Dictionary<AttributeId, object>
		{
			[AttributeId.ObjectId] = identifier,
			[AttributeId.PrimaryFunction] = primaryFunction,
			[AttributeId.Parameters] = parameters.Clone(),
			[AttributeId.SecondaryFunction] = secondaryFunction
		};
	}
}
