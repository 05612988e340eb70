/*
 * Maps four decoded names to fixed numbers for an eed target. Create returns 3, 2, 1 or 4
 * according to which name matches, and 0.0 for any other name, so it never throws.
 * RegisterFunctions sets four names with flag value 1.
 */
using System;
using System.Text;

internal sealed class NumericConstantEvaluator : RegistryComponent
{
	private static readonly Type componentType;

	[System.Runtime.CompilerServices.SpecialName]
	public override Type ComponentType()
	{
		return componentType;
	}

	protected override Operand Create(string name, Operand target, Operand[] operands)
	{
		// Target and operands are ignored, so only the name decides the result.
		if (!(name == StringDecoder2.GetString(1581203603)))
		{
			if (!(name == StringDecoder2.GetString(1581203618)))
			{
				if (name == StringDecoder2.GetString(1581204301))
				{
					return this.ResolveDouble(1.0);
				}
				if (name == StringDecoder2.GetString(1581204319))
				{
					return this.ResolveDouble(4.0);
				}
				// Unknown names fall back to 0 rather than raising an error.
				return this.ResolveDouble(0.0);
			}
			else
			{
				Operand result = this.ResolveDouble(2.0);
				return result;
			}
		}
		else
		{
			Operand result2 = this.ResolveDouble(3.0);
			return result2;
		}
	}

	static NumericConstantEvaluator()
	{
		NumericConstantEvaluator.componentType = typeof(eed);
	}

	public override void RegisterFunctions()
	{
		this.Set(StringDecoder2.GetString(1580579277), (AccessFlags)1);


		this.Set(StringDecoder2.GetString(1580664456), (AccessFlags)1);


		this.Set(StringDecoder2.GetString(1581203598), (AccessFlags)1);


		this.Set(StringDecoder2.GetString(1581203612), (AccessFlags)1);

	}
}
